/*
 * Exposes parameterless methods that each forward one request to the SDKController singleton. The
 * requests are rewarded video, interstitial, purchase of Item1, share, rate, rate-or-interstitial,
 * banner show and hide, and an event count.
 */
using UnityEngine;

public class TestSDK : MonoBehaviour
{
    #region Methods
    public void ShowVideo()
    {
        // Video, purchase, share and rate take a callback whose bool reports success; the other
        // requests pass none.
        Singleton<SDKController>.Instance.ShowVideoAds((success) =>
        {
            if (success)
            {
                

            }
        });
    }

    public void ShowInter()
    {
        Singleton<SDKController>.Instance.ShowInterAds();
    }

    public void PurchaseItem()
    {
        Singleton<SDKController>.Instance.PurchaseItem(ItemName.Item1, (success) =>
         {
             if (success)
             {
                

             }
         });
    }

    public void Share()
    {
        Singleton<SDKController>.Instance.Share((success) =>
         {
             if (success)
             {
                 
             }
         });
    }

    public void ShowRate()
    {
        Singleton<SDKController>.Instance.ShowRate((success) =>
        {
            if (success)
            {
             

            }
        });
    }

    public void ShowRateOrInter()
    {
        Singleton<SDKController>.Instance.ShowRateOrInterAd();
    }

    public void ShowBanner()
    {
        Singleton<SDKController>.Instance.ShowBannerAd();
    }

    public void HideBanner()
    {
        Singleton<SDKController>.Instance.HideBannerAd();
    }

    public void Uemng()
    {
        // Sends the fixed id string eventID to EventCount on the controller's _umeng member.
        Singleton<SDKController>.Instance._umeng.EventCount("eventID");
    }
    #endregion
}
