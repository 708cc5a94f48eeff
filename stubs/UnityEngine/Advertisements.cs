// Stand-in for the Unity Ads network (UnityEngine.Advertisements): after Initialize each placement
// is ready; Show logs the ad and reports it finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId) { isInitialized = true; Debug.Log("UnityAds initialized " + gameId); }
		public static bool IsReady(string placementId) { return isInitialized; }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("UnityAds show " + placementId);
			options.resultCallback(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
