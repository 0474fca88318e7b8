// Stand-in for Unity's UI (UnityEngine.UI), UnityEvent (UnityEngine.Events) and the event
// system (UnityEngine.EventSystems): data the scripts read and write, and Button clicks that the
// host sends through onClick.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in calls.ToList())
                call();
        }

        /// <summary>
        /// A clone's event calls the same methods on the targets that remap gives.
        /// </summary>
        internal UnityEvent Copy(Func<object, object> remap)
        {
            var copy = new UnityEvent();
            foreach (var call in calls)
                copy.calls.Add(call.Target == null ? call : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), remap(call.Target), call.Method));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour
    {
        public Image image;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Nothing is ever selected here.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        void Awake()
        {
            current = this;
        }
    }
}
