// Stand-ins for ShareSDK (cn.sharesdk.unity3d: shares what it is given, logs it, reports success)
// and Umeng analytics (Umeng.GA: logs events, levels and bonuses).
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType { Any }
	public enum ResponseState { Success, Fail, Cancel }

	public class ShareContent
	{
		internal string text;
		public void SetText(string text) { this.text = text; }
	}

	public class ShareSDK : MonoBehaviour
	{
		public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, System.Collections.Hashtable data);
		public EventHandler shareHandler;
		int reqID;
		public int ShareContent(PlatformType platform, ShareContent content)
		{
			Debug.Log("ShareSDK share: " + content.text);
			// The handler runs at once, inside this call, with Success and null data; the real
			// ShareSDK reports the result later, once the user has acted in its share screen.
			shareHandler?.Invoke(++reqID, ResponseState.Success, platform, null);
			return reqID;
		}
	}
}

namespace Umeng.GA
{
	public enum BonusSource { ShareReward, VideoReward }

	public static class GA
	{
		public static void Start(string appKey) { Debug.Log("Umeng start " + appKey); }
		public static void StartLevel(string level) { Debug.Log("Umeng level start " + level); }
		public static void FinishLevel(string level) { Debug.Log("Umeng level finish " + level); }
		public static void Bonus(double coin, BonusSource source) { Debug.Log("Umeng bonus " + coin + " " + source); }
		public static void Event(string eventId) { Debug.Log("Umeng event " + eventId); }
	}
}
