/*
 * Wraps Unity Ads: Initial registers the game id, and each show method passes a result callback
 * that Unity Ads calls when the ad ends.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
	public void Initial()
	{
		SDKController.SDKLog("初始化", "UnityAds");
		Advertisement.Initialize(SDKData.UNITY_GAME_ID);
	}

	public bool IsReady(string zoneId)
	{
		return Advertisement.IsReady(zoneId);
	}

	public void ShowVideoAds(Action<bool> callback)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = (result) =>
		{
			if (callback != null)
			{
				// True only for ShowResult.Finished; a skipped or failed video gives false. A null
				// callback is allowed.
				callback(result == ShowResult.Finished);
			}
		};
		Advertisement.Show(SDKData.UNITY_VIDEO_ZONEID, options);
	}

	public void ShowInterAds(Action callback)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = (result) =>
		{
			if (callback != null)
			{
				callback();
			}
		};
		Advertisement.Show(SDKData.UNITY_INTER_ZONEID, options);
	}
}
