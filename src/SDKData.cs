/*
 * Gathers the fixed keys and ids that the ad and analytics managers pass to their SDKs, a runtime
 * switch for skipping ads, and the interfaces for ad, purchase, rate and game-centre managers.
 */
using System;

public static class SDKData
{
	public const bool USE_SDK_LOG = true;

	// Placeholders: the real keys are the publisher's.
	public const string ADMOB_BANNER_KEY = "ca-app-pub-0000000000000000/0000000000";

	public const string ADMOB_INTER_KEY = "ca-app-pub-0000000000000000/0000000001";

	public const string UNITY_GAME_ID = "0000000";

	/// <summary>
	/// UnityAdsManager shows rewarded videos from this zone and interstitials from
	/// UNITY_INTER_ZONEID.
	/// </summary>
	public const string UNITY_VIDEO_ZONEID = "rewardedVideo";

	public const string UNITY_INTER_ZONEID = "video";

	public const string VUNGLE_APP_ID = "000000000000000000000000";

	public const string UMENG_APP_KEY = "000000000000000000000000";

	/// <summary>
	/// The rate prompt shows at most this many times a day.
	/// </summary>
	public const int SHOW_RATE_TIME_EVERYDAY = 3;
}

public class TestManager
{
	/// <summary>
	/// A static field, not a constant, so it can be changed while the game runs.
	/// </summary>
	public static bool SKIP_ADS = false;
}

public interface IAdMobSDKManager
{
	void Initial();

	bool InterAdsIsReady();

	void LoadInterAd();

	void ShowAd_Inter(Action callback);

	void ShowAd_Banner();

	void CloseAd_Banner();
}

public interface IPurchasing
{
	bool AlreadyPurchase { get; }

	void Initial();

	void OnPurchaseItem(string itemID, Action<bool> callBack);
}

public interface IRateManager
{
	void Initial();

	bool NeedToShowRate();

	void Rate(Action<bool> callback);
}

public interface IGameCenter
{
}
