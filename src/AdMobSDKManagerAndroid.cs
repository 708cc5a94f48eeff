/*
 * Wraps an AdMob plugin object for banner and interstitial ads. Initial sets the plugin up once
 * through LoadInterAd, so `ad` is null until then and every show, close or readiness call needs
 * Initial first. Banner events keep bannerIsLoaded current, and an interstitial close runs the
 * callback stored by ShowAd_Inter, then raises onInterCloseEvent with true.
 */
using UnityEngine;

public class AdMobSDKManagerAndroid : MonoBehaviour, IAdMobSDKManager {

    public event System.Action<bool> onInterCloseEvent;

    admob.Admob ad;
    System.Action interCallback;
    /// <summary>
    /// Setup runs once per component; a recreated component sets itself up again.
    /// </summary>
    bool alreadyInitial = false;
    public bool InterAdsIsReady() {
        return ad.isInterstitialReady();
    }
    /// <summary>
    /// True only while the latest banner event was onAdLoaded; any other banner event clears it.
    /// </summary>
    bool bannerIsLoaded = false;
    public bool BannerAdsIsReady() {
        return bannerIsLoaded;
    }
    // Use this for initialization
    public void Initial() {
        SDKController.SDKLog("初始化", "Admob");
        if (alreadyInitial == false) {
            LoadInterAd();
            alreadyInitial = true;
        }
    }

    /// <summary>
    /// Gets the plugin instance, gives it both ad unit keys, subscribes both handlers and starts
    /// the first interstitial load. A second run would subscribe the handlers twice, which the
    /// alreadyInitial check in Initial prevents.
    /// </summary>
    public void LoadInterAd() {
        ad = admob.Admob.Instance();
        ad.initAdmob(SDKData.ADMOB_BANNER_KEY, SDKData.ADMOB_INTER_KEY);
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.bannerEventHandler += onBannerEvent;
        ad.loadInterstitial();
    }


    /**
	* Interstitial Ad Listener 回调
	*/
    void onInterstitialEvent(string eventName, string msg) {
        SDKController.SDKLog("插屏 " + eventName + " " + msg, "Admob");
        // Only the close event drives game flow; the other interstitial events are just logged.
        if (eventName == admob.AdmobEvent.onAdClosed) {
            if (interCallback != null) {
                interCallback();
            }
            if (onInterCloseEvent != null) {
                onInterCloseEvent(true);
            }
        }
    }


    /**
	*  Banner Ad Lisenter 回调
	*/
    void onBannerEvent(string eventName, string msg) {
        SDKController.SDKLog("Banner " + eventName + " " + msg, "Admob");

        if (eventName == admob.AdmobEvent.onAdLoaded) {

            bannerIsLoaded = true;
        } else {
            bannerIsLoaded = false;
        }
    }

    public void ShowAd_Banner() {
        SDKController.SDKLog("调用显示Banner", "Admob");
        // Placed at top centre with no offset under the name defaultBanner, the same name
        // CloseAd_Banner removes.
        ad.showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
    }

    public void ShowAd_Inter(System.Action callback = null) {
        SDKController.SDKLog("调用显示插屏", "Admob");
        interCallback = callback;
        // With no interstitial ready, it requests a load and asks to show in the same call.
        if (ad.isInterstitialReady()) {
            SDKController.SDKLog("显示插屏", "Admob");
            ad.showInterstitial();
        } else {
            SDKController.SDKLog("加载插屏", "Admob");
            ad.loadInterstitial();
            ad.showInterstitial();
        }

    }

    public void CloseAd_Banner() {
        ad.removeBanner("defaultBanner");
    }
}
