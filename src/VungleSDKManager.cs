/*
 * Drives Vungle ads through Vungle's one static finish event. Initial subscribes OnAdFinished and
 * loads both placements. Each Play call stores its callback, and OnAdFinished picks the callback
 * by the id of the placement that finished.
 */
using System;
using UnityEngine;

public class VungleSDKManager : MonoBehaviour
{
	public const int ADS_INTERTSTIAL = 1;

	private const string VIDEO_PLACEMENT = "REWARDED-0000000";

	private const string INTER_PLACEMENT = "INTERSTITIAL-0000000";

	private Action<bool> videoCallback;

	private Action interCallback;

	public void Initial()
	{
		SDKController.SDKLog("初始化", "Vungle");
		// Removing first keeps a second Initial from subscribing twice, which would run each
		// callback twice.
		Vungle.onAdFinishedEvent -= this.OnAdFinished;
		Vungle.onAdFinishedEvent += this.OnAdFinished;
		Vungle.init(SDKData.VUNGLE_APP_ID, VIDEO_PLACEMENT, INTER_PLACEMENT);
	}

	/// <summary>
	/// Type 0 is the rewarded video, ADS_INTERTSTIAL the interstitial.
	/// </summary>
	public bool AdsVideoIsAvailable(int type)
	{
		// Any other number, such as 0 or 2, checks the video placement.
		return Vungle.isAdvertAvailable(type == ADS_INTERTSTIAL ? INTER_PLACEMENT : VIDEO_PLACEMENT);
	}

	public void PlayVideoAds(Action<bool> callback)
	{
		this.videoCallback = callback;
		Vungle.playAd(VIDEO_PLACEMENT);
	}

	public void LoadInterAd()
	{
		Vungle.loadAd(INTER_PLACEMENT);
	}

	public void PlayInterAd(Action callback)
	{
		this.interCallback = callback;
		Vungle.playAd(INTER_PLACEMENT);
	}

	private void OnAdFinished(string placementId, bool completed)
	{
		if (placementId == VIDEO_PLACEMENT && this.videoCallback != null)
		{
			this.videoCallback(completed);
		}
		else if (placementId == INTER_PLACEMENT && this.interCallback != null)
		{
			this.interCallback();
		}
	}

	private void OnDestroy()
	{
		// The event is static and would otherwise keep calling this destroyed object.
		Vungle.onAdFinishedEvent -= this.OnAdFinished;
	}
}
