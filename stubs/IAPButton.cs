// Stand-in for the app store's purchase button, billing that is not rebuilt: the store answers
// unpaid, so every purchase fails, unless a test's own call has set StoreAnswersPaid.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        public static bool StoreAnswersPaid;
        public string productId;
        public UnityEvent onPurchaseComplete = new UnityEvent();
        public UnityEvent onPurchaseFailed = new UnityEvent();

        /// <summary>
        /// Called by the product's Button.
        /// </summary>
        public void Purchase()
        {
            Debug.Log("Store: purchase of " + productId + (StoreAnswersPaid ? " paid" : " refused"));
            if (StoreAnswersPaid)
                onPurchaseComplete.Invoke();
            else
                onPurchaseFailed.Invoke();
        }
    }
}
