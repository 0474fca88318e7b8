/*
 * Adds the inspector-set coin amount to the player's balance, refreshing the menu text before
 * saving.
 */
using UnityEngine;

public class IAPBuy : MonoBehaviour
{
    public int coin;
    public void BuyCompleted()
    {
        int coin_cur = PlayerState.ins.GetCoin();

        coin_cur += coin;

        MainMenuManager.ins.SetCoinText(coin_cur);
        PlayerState.ins.SetCoin(coin_cur);
    }
}
