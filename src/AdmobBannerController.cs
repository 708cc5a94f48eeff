/*
 * Keeps a single persistent instance of this ad component alive across scene loads and exposes it
 * through a static accessor. Copies created by later scenes destroy themselves in Awake. The
 * interstitial handlers match the (object, EventArgs) event signature and only print a message
 * when called.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
public class AdmobBannerController : MonoBehaviour
{

    private static AdmobBannerController instance;

    public string Admob_FullBannerID = string.Empty;

    public static AdmobBannerController Instance
    {
        get
        {
            return instance;
        }
    }

    public void Awake()
    {
        // The first instance to wake takes the slot and survives scene changes. Any later copy
        // destroys its whole GameObject, so the static reference keeps pointing at one object.
        if (instance == null)
        {
            instance = this;

            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        if (DataManager.Instance.intCheckForAds < 2)
        {
        }
    }

    public void ShowInterstitial()
    {
        
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }


}
