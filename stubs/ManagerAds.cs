// Stand-in for the ads service, which is not rebuilt: a rewarded video counts as watched, and
// rating only says where the store page would open.
using System;
using UnityEngine;

public class ManagerAds : MonoBehaviour
{
    public static ManagerAds Ins;

    void Awake()
    {
        Ins = this;
    }

    public void ShowRewardedVideo(Action<bool> completed)
    {
        Debug.Log("Rewarded video shown");
        completed(true);
    }

    public void RateApp()
    {
        Debug.Log("The store page would open to rate the game");
    }
}
