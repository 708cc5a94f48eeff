// Stand-ins for the AdMob plug-in (admob), the Vungle network and the GoogleMobileAds.Api namespace:
// an ad loads, becomes ready, shows in the log, then reports finished / closed.
using System;
using UnityEngine;

namespace admob
{
	public delegate void AdmobEventHandler(string eventName, string msg);
	public class AdmobEvent
	{
		public const string onAdLoaded = "onAdLoaded";
		public const string onAdOpened = "onAdOpened";
		public const string onAdClosed = "onAdClosed";
	}
	public class AdSize { public static AdSize Banner = new AdSize(); }
	public class AdPosition { public const int TOP_CENTER = 0; }

	public class Admob
	{
		static Admob instance;
		bool interReady;
		public event AdmobEventHandler bannerEventHandler;
		public event AdmobEventHandler interstitialEventHandler;
		public static Admob Instance() { return instance ?? (instance = new Admob()); }
		public void initAdmob(string bannerID, string fullID) { Debug.Log("Admob init " + bannerID + " " + fullID); }
		/// <summary>
		/// Loading finishes inside this call and onAdLoaded fires before it returns; the real
		/// plug-in loads over the network and reports later.
		/// </summary>
		public void loadInterstitial()
		{
			interReady = true;
			interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
		}
		public bool isInterstitialReady() { return interReady; }
		public void showInterstitial()
		{
			if (!interReady) return;
			interReady = false;
			Debug.Log("Admob interstitial shown");
			interstitialEventHandler?.Invoke(AdmobEvent.onAdOpened, "");
			interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
		}
		public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
		{
			Debug.Log("Admob banner shown " + instanceName);
			bannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, instanceName);
		}
		public void removeBanner(string instanceName) { Debug.Log("Admob banner removed " + instanceName); }
	}
}

/// <summary>The Vungle network: placements load, play in the log, then report finished.</summary>
public static class Vungle
{
	static readonly System.Collections.Generic.HashSet<string> loaded = new System.Collections.Generic.HashSet<string>();
	public static event Action<string, bool> onAdFinishedEvent;
	public static void init(string appId, params string[] placements)
	{
		Debug.Log("Vungle init " + appId);
		foreach (string p in placements) loadAd(p);
	}
	public static void loadAd(string placementId) { loaded.Add(placementId); }
	public static bool isAdvertAvailable(string placementId) { return loaded.Contains(placementId); }
	/// <summary>
	/// Here the ad ends inside playAd, always as completed; a real Vungle ad plays first and
	/// reports later whether it was finished.
	/// </summary>
	public static void playAd(string placementId)
	{
		if (!loaded.Remove(placementId)) return;
		Debug.Log("Vungle ad shown " + placementId);
		onAdFinishedEvent?.Invoke(placementId, true);
	}
}

namespace GoogleMobileAds.Api
{
	/// <summary>Placeholder so the namespace exists; nothing uses it.</summary>
	public class MobileAds { }
}
