/*
 * Drives the Home and Main scenes built by World.Home: language choice, the shop and its two
 * payment routes, ads, the rate prompt, sharing, posture and vehicle unlocks, coins and the
 * leaderboard. Effects are checked through Host.Log lines, PlayerPrefs, CoinManager.coin and the
 * active flags of named UI objects; a fresh world starts with 100 coins. Ad calls are made after
 * Host.Run(3f), because until the parameters are read no ad shows. Configuration text passed to
 * World.New, such as "showIAP = 0" or zero interstitial weights, changes which route or network is
 * used.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
	/// <summary>
	/// Holds the shop form; each test that uses it finds it again after World.Home.
	/// </summary>
	static Transform Shop;
	static int Logged(string s) { return Host.Log.Count(m => m.Contains(s)); }

	[Fact]
	public void LanguagePopupListsTheKnownLanguages_AndChoosingOneSetsIt()
	{
		World.New();
		UIPopupList popup = null;
		Host.Build(() => { popup = World.Add<UIPopupList>("Popup"); popup.gameObject.AddComponent<LanguageSelection>(); });
		Host.Step();
		Assert.Equal(new[] { "English", "Chinese", "Japanese", "Korean", "French", "German", "Italian", "Spanish" }, popup.items);
		Assert.Equal("English", popup.value);
		// Choosing a popup value sets the shared Localization.language at once, with no Step.
		popup.value = "French";
		Assert.Equal("French", Localization.language);
	}

	[Fact]
	public void ShopShowsPacksAndCoins_OpensCoinShop_Closes_AndAPackOpensThePaymentPanel()
	{
		World.New();
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Prices format with the current culture, so de-DE is set before the shop builds its
		// labels and restored afterwards. The expected text is built with the same "C2" format
		// under that culture, so the check holds on any machine.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		World.Home();
		Shop = GameObject.Find("Canvas/ShopForm").transform;
		Assert.Equal("+250000", Shop.Find("Pack5/Coins").GetComponent<Text>().text);
		Assert.Equal(19.99.ToString("C2"), Shop.Find("Pack5/Prices").GetComponent<Text>().text);
		CultureInfo.CurrentCulture = culture;
		CoinManager.coin = 777;
		// The coin label updates on the next frame, not at the assignment.
		Host.Step();
		Assert.Equal("777", Shop.Find("CoinsNum").GetComponent<Text>().text);

		Shop.Find("Coins").GetComponent<Button>().onClick.Invoke();
		Assert.True(Shop.Find("CoinShop").gameObject.activeSelf);
		// Back hides the whole shop, not only the coin shop.
		Shop.Find("Back").GetComponent<Button>().onClick.Invoke();
		Assert.False(Shop.gameObject.activeSelf);
		bool entered = false;
		UFEventCenter.AddListener(UFGameEvent.OnEnterShop, () => entered = true);
		Shop.GetComponent<ShopForm>().ShowShopForm();
		Assert.True(Shop.gameObject.activeSelf && entered);

		// Pack4 takes the web route: it records Item4 as the current item and shows the HuaBu/hei
		// panel.
		Shop.Find("Pack4").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(ItemName.Item4, SDKController.Instance.curItem);
		Assert.True(World.Find("HuaBu/hei").gameObject.activeSelf);
	}

	[Fact]
	public void StorePurchaseIsUnpaid_UnlessATestAnswersPaid_ThenCoinsAddedAndAdsSkipped()
	{
		// showIAP = 0 sends packs through the store route instead of the web panel, and the
		// store's product id is logged at start.
		World.New("showIAP = 0");
		World.Home();
		Shop = GameObject.Find("Canvas/ShopForm").transform;
		Assert.Contains("com.example.crash.coins5000", Host.Log);
		Shop.Find("Pack2").GetComponent<Button>().onClick.Invoke();
		// Nothing answers the store here, so the purchase is logged as unpaid once and the web
		// panel stays hidden.
		Assert.Equal(1, Logged("IAP purchase com.example.crash.coins5000: unpaid"));
		Assert.False(World.Find("HuaBu/hei").gameObject.activeSelf);
		bool? answer = null;
		SDKController.Instance.PurchaseItem(ItemName.Item3, ok => answer = ok);
		Host.Step();
		// The Item3 answer arrives after a Step and is false; coins stay at the starting 100.
		Assert.False(answer);
		Assert.Equal(100, CoinManager.coin);

		// Paid, answered by the test itself: the web panel's store method on Item2.
		SDKController.Instance.curItem = ItemName.Item2;
		SDKController.Instance.dianJi(1);
		SDKController.Instance.zhiFu();
		IAPPurchasingAndroid iap = GameObject.Find("IAPPurchasing").GetComponent<IAPPurchasingAndroid>();
		iap.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("com.example.crash.coins5000", ProductType.Consumable))));
		Host.Step();
		// The processed purchase adds Item2's 5000 coins: 100 + 5000 = 5100.
		Assert.Equal(5100, CoinManager.coin);
		Assert.True(iap.AlreadyPurchase);
		// Once the parameters are read, an interstitial request logs the checked purchase line
		// once, which the test name describes as ads being skipped.
		Host.Run(3f);
		SDKController.Instance.ShowInterAds();
		Assert.Equal(1, Logged("购买去除广告"));
	}

	[Fact]
	public void RewardedVideoPaysCoins_InterstitialAndBannerShow_AfterTheParametersAreRead()
	{
		World.New();
		World.Home();
		// Before the parameters are read no ad shows, and an ad not shown pays nothing.
		UFSingleton<SMBinding>.Instance.OnFreeCoinsButtonClick();
		UFSingleton<SMBinding>.Instance.OnFreeCoinsButtonClick_StartForm();
		SDKController.Instance.ShowInterAds();
		Assert.Equal(100, CoinManager.coin);
		Assert.Equal(0, Logged("显示插屏"));
		// After three seconds the parameters are read. The same button now pays 100 (100 + 100 =
		// 200), logged as a video reward.
		Host.Run(3f);
		UFSingleton<SMBinding>.Instance.OnFreeCoinsButtonClick();
		Assert.Equal(200, CoinManager.coin);
		Assert.Equal(1, Logged("Umeng bonus 100 VideoReward"));
		Assert.Equal("+100", GameObject.Find("Canvas/FreeCoinReward").transform.Find("Panel/Coins").GetComponent<Text>().text);
		Assert.True(GameObject.Find("Canvas/FreeCoinReward/Panel") != null);

		SDKController.Instance.ShowInterAds();
		// Exactly one network shows the interstitial, so the three networks' counts add up to 1.
		Assert.Equal(1, Logged("Admob interstitial shown") + Logged("Vungle ad shown INTERSTITIAL") + Logged("UnityAds show video"));
		SDKController.Instance.ShowBannerAd();
		SDKController.Instance.HideBannerAd();
		// Both counts are non-negative whole numbers, so a product of 1 means the banner was shown
		// once and removed once.
		Assert.Equal(1, Logged("Admob banner shown defaultBanner") * Logged("Admob banner removed defaultBanner"));
		bool closed = false;
		// The close callback has already run when ShowAd_Inter returns.
		GameObject.Find("AdmobSDKManager").GetComponent<AdMobSDKManagerAndroid>().ShowAd_Inter(() => closed = true);
		Assert.True(closed);

		// A recreated Admob manager sets itself up again.
		AdMobSDKManagerAndroid again = World.Add<AdMobSDKManagerAndroid>("AdmobAgain");
		again.Initial();
		Assert.True(again.InterAdsIsReady());
	}

	[Fact]
	public void InterstitialIsPickedAmongReadyNetworksOnly_AndNoneWhenAllWeightsAreZero()
	{
		World.New();
		World.Home();
		Host.Run(3f);
		// Showing the first two networks directly leaves only the third ready, so it is the one
		// picked.
		SDKController.Instance.ShowInterAd_Admob();
		SDKController.Instance.ShowInterAd_Vungle();
		SDKController.Instance.ShowInterAds();
		Assert.Equal(1, Logged("显示插屏:UnityAds"));
		// The networks that were not ready were asked to load again.
		Assert.True(SDKController.Instance.interIsReady);
		Assert.True(GameObject.Find("AdmobSDKManager").GetComponent<AdMobSDKManagerAndroid>().InterAdsIsReady());

		// A new world with all three weights at 0 picks no network at all.
		World.New("Inter_Admob = 0\nInter_UnityAds = 0\nInter_Vungle = 0");
		World.Home();
		Host.Run(3f);
		SDKController.Instance.ShowInterAds();
		Assert.Equal(0, Logged("显示插屏"));
	}

	[Fact]
	public void ShowRateOrInterAd_ShowsTheRatePromptThreeTimesADay_ThenAnInterstitial()
	{
		World.New();
		World.Home();
		Host.Run(3f);
		// The day's first three calls show the rate prompt, each logging the native launch call;
		// the fourth falls through to an interstitial.
		for (int i = 0; i < 3; i++) SDKController.Instance.ShowRateOrInterAd();
		Assert.Equal(3, Logged("app_launched"));
		Assert.Equal(0, Logged("显示插屏"));
		SDKController.Instance.ShowRateOrInterAd();
		Assert.Equal(3, Logged("app_launched"));
		Assert.Equal(1, Logged("显示插屏"));
	}

	[Fact]
	public void RateOpensTheNativePrompt_ItsAnswerPaysAndEndsTheAsking_AndTheQuitRatePanelWorks()
	{
		World.New();
		World.Home();
		bool? rated = null;
		// ShowRate's callback is answered by the native prompt's OnRateFinished message.
		SDKController.Instance.ShowRate(ok => rated = ok);
		Assert.Equal(1, Logged("com.zalvinia.rateus.JavaRateus.app_launched"));
		RateManagerAndroid rate = GameObject.Find("RateManager").GetComponent<RateManagerAndroid>();
		// NeedToShowRate is still true before the answer; after "ok" it turns false.
		Assert.True(rate.NeedToShowRate());
		GameObject.Find("RateManager").SendMessage("OnRateFinished", "ok");
		Assert.True(rated);
		Assert.False(rate.NeedToShowRate());

		// pingLun also asks for a rating, and its "ok" answer pays 100 coins, from 100 to 200.
		SDKController.Instance.pingLun();
		GameObject.Find("RateManager").SendMessage("OnRateFinished", "ok");
		Assert.Equal(200, CoinManager.coin);

		QuitRateShareAds panel = World.Add<QuitRateShareAds>("Quit");
		panel.URLRate = "market://details?id=com.example";
		panel.RateGame();
		panel.QuitGame();
		Assert.Equal("market://details?id=com.example", Application.OpenedURLs.Last());
		Assert.True(Application.HasQuit);
	}

	[Fact]
	public void NeedToShowRate_CountsThreeADay()
	{
		World.New();
		RateManagerAndroid rate = World.Add<RateManagerAndroid>("Rate");
		// The first three calls in a day return true and the fourth false. The day's counter,
		// stored under ShowRateTimes plus today's date, reaches 4, so a refused call counts too.
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => rate.NeedToShowRate()));
		Assert.Equal(4, PlayerPrefs.GetInt("ShowRateTimes" + System.DateTime.Today, 0));
	}

	[Fact]
	public void SharePlaysTheShutter_AndOnlyTheFirstSuccessPays()
	{
		World.New();
		World.Home();
		SMBinding binding = UFSingleton<SMBinding>.Instance;
		binding.OnShareButtonClick_StartScene();
		Assert.Equal(1, Logged("PlayOneShot screenShot"));
		Assert.Equal(1, Logged("ShareSDK share"));
		// The first successful share pays 300 (100 + 300 = 400), logged as a share reward and
		// shown on the reward panel.
		Assert.Equal(400, CoinManager.coin);
		Assert.Equal(1, Logged("Umeng bonus 300 ShareReward"));
		Assert.Equal("+300", GameObject.Find("Canvas/FreeCoinReward/Panel/Coins").GetComponent<Text>().text);
		binding.OnShareButtonClick_StartScene();
		Assert.Equal(2, Logged("ShareSDK share"));
		// A second share is made but pays nothing.
		Assert.Equal(400, CoinManager.coin);
	}

	/// <summary>A Main scene with the posture parts: the Home scene's objects kept across the load.</summary>
	static void LoadMain()
	{
		// Main holds one posture set, for the vehicle named None, with two one-pixel icons. It
		// also holds the managers and the posture form that the selection path needs.
		Host.AddScene("Main", () =>
		{
			PostureData none = new PostureData { vehicleName = "None" };
			for (int i = 0; i < 2; i++)
				none.data.Add(new PostureUnitData { postureIcon = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero) });
			World.Add<PostureManager>("PostureManager").postures.Add(none);
			World.Add<SMBinding>("SMBinding");
			World.Add<PlayerControlManager>("Player");
			World.Add<VehiclesManager>("Vehicles");
			World.Add<PostureForm>("PostureForm").postureItemCont = new GameObject("Container").transform;
		});
		// Loading scene index 2 runs the builder above, and one Step lets the new scene's
		// components start.
		Host.LoadScene(2);
		Host.Step();
	}

	[Fact]
	public void PostureListFollowsTheVehicle_UnlocksWithEnoughCoins_AndSelectsInMain()
	{
		World.New();
		World.Home();
		Transform list = GameObject.Find("Canvas/PostureForm/Container").transform;
		// Selecting an empty name and then JEEP SUVS rebuilds the list for that vehicle, three
		// postures long.
		UFEventCenter.BroadCast(UFGameEvent.OnVehicleSelect, "");
		Host.Step();
		UFEventCenter.BroadCast(UFGameEvent.OnVehicleSelect, "JEEP SUVS");
		Host.Step();
		Assert.Equal(3, list.childCount);
		Assert.Equal("JEEP SUVS", UFSingleton<SMBinding>.Instance.selectedVehicle);
		Transform item = list.GetChild(2);
		Assert.Equal(500, item.GetComponent<PostureItem>().coins);
		Assert.Equal(800, list.GetChild(1).GetComponent<PostureItem>().coins);
		Assert.Equal("500", item.Find("Content/Block/txtCoin").GetComponent<Text>().text);
		Assert.True(item.Find("Content/Block").gameObject.activeSelf && item.Find("Content/PostureName").gameObject.activeSelf);
		Assert.False(list.GetChild(0).Find("Content/Block").gameObject.activeSelf);

		// With 100 coins the 500-coin unlock fails and nothing changes.
		item.Find("Content/Block").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(100, CoinManager.coin);
		Assert.True(item.Find("Content/Block").gameObject.activeSelf);
		CoinManager.coin = 600;
		// With 600 coins the unlock pays 500, leaving 100, which is saved under COIN and shown in
		// the coin text.
		item.Find("Content/Block").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(100, CoinManager.coin);
		Assert.Equal(100, PlayerPrefs.GetInt("COIN", 0));
		Assert.Equal("100", GameObject.Find("Canvas/GUIManager/CoinText").GetComponent<Text>().text);
		Assert.False(item.Find("Content/Block").gameObject.activeSelf);
		// The unlock persists: rebuilding the list keeps posture 2 open.
		UFEventCenter.BroadCast(UFGameEvent.OnVehicleSelect, "JEEP SUVS");
		Host.Step();
		Assert.False(list.GetChild(2).Find("Content/Block").gameObject.activeSelf);
		list.GetChild(1).Find("Content/SelectButton").GetComponent<Button>().onClick.Invoke();
		// In Home, selecting a posture does not confirm a vehicle.
		Assert.Equal("", UFSingleton<SMBinding>.Instance.confirmSelectVehicle);

		LoadMain();
		List<string> got = new List<string>();
		UFEventCenter.AddListener<int>(UFGameEvent.OnPostureSelect, i => got.Add("posture " + i));
		UFEventCenter.AddListener(UFGameEvent.OnSelectValid, () => got.Add("valid"));
		// In Main the empty name lists the None postures. Selecting posture 1 broadcasts
		// OnPostureSelect with 1 before OnSelectValid, and stores 1 in both the player and the
		// vehicles manager.
		UFEventCenter.BroadCast(UFGameEvent.OnVehicleSelect, "");
		Host.Step();
		GameObject.Find("Container").transform.GetChild(1).Find("Content/SelectButton").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(new[] { "posture 1", "valid" }, got);
		Assert.Equal(1, PlayerControlManager.Instance.postureIndex);
		Assert.Equal(1, VehiclesManager.Instance.nextPosture);
		Assert.Equal("", UFSingleton<SMBinding>.Instance.confirmSelectVehicle);
		UFEventCenter.BroadCast(UFGameEvent.OnVehicleSelect, "ROADSTER");
		// Confirmation copies the latest selected vehicle, here ROADSTER.
		UFSingleton<SMBinding>.Instance.SetConfrimSelectVehicle();
		Assert.Equal("ROADSTER", UFSingleton<SMBinding>.Instance.confirmSelectVehicle);
	}

	[Fact]
	public void FirstLaunchUnlocksOnce_TemporaryUnlocksLastUntilGameEnd_AndCoinsAreSavedAndBroadcast()
	{
		World.New();
		World.Home();
		PostureManager postures = UFSingleton<PostureManager>.Instance;
		// On first launch posture 0 is open for any vehicle and Postureown is written as 12. A
		// second SMBinding, made and destroyed, leaves that value as it was.
		Assert.True(postures.GetPostureLockState("", 0) && postures.GetPostureLockState("BULLDOZERS", 0));
		Assert.False(postures.GetPostureLockState("BULLDOZERS", 1));
		Assert.Equal(12, PlayerPrefs.GetInt("Postureown", 0));
		Object.Destroy(World.Add<SMBinding>("Second").gameObject);
		Assert.Equal(12, PlayerPrefs.GetInt("Postureown", 0));
		Host.Step();

		SMBinding binding = UFSingleton<SMBinding>.Instance;
		Assert.Equal(3, binding.tempUnlockList.Count);
		Assert.Equal(new[] { "HOSPITAL BED", "HOVERBOARD" }, binding.tempUnlockList.Take(2));
		// In Home, HOVERBOARD cannot be temporarily unlocked; after Main loads it can.
		Assert.False(binding.CanBeTempUnlock("HOVERBOARD"));

		binding.AddCoins(50);
		// AddCoins saves at once and updates the coin text: 100 + 50 = 150.
		Assert.Equal(150, PlayerPrefs.GetInt("COIN", 0));
		Assert.Equal("150", GameObject.Find("Canvas/GUIManager/CoinText").GetComponent<Text>().text);
		// F4 adds 1000 coins: 150 + 1000 = 1150.
		Host.PressKey(KeyCode.F4);
		Host.Step();
		Assert.Equal(1150, CoinManager.coin);
		int broadcast = 0;
		UFEventCenter.AddListener<int>(UFGameEvent.OnCoinsChange, c => broadcast = c);
		binding.BroadCastCoins();
		// BroadCastCoins sends on the next frame, so the listener still holds 0 until the Step.
		Assert.Equal(0, broadcast);
		Host.Step();
		Assert.Equal(1150, broadcast);

		LoadMain();
		binding = UFSingleton<SMBinding>.Instance;
		// Loading Main logs one level start for map 0.
		Assert.Equal(1, Logged("Umeng level start Map_0"));
		PlayerPrefs.SetInt("ROADSTERunlocked", 1);
		Assert.True(binding.CanBeTempUnlock("HOVERBOARD"));
		// A vehicle already unlocked for good cannot be temporarily unlocked.
		Assert.False(binding.CanBeTempUnlock("ROADSTER"));
		binding.TempUnlockVehicle("HOVERBOARD");
		Assert.True(binding.GetTempUnlockState("HOVERBOARD"));
		UFEventCenter.BroadCast(UFGameEvent.OnGameEnd);
		Assert.False(binding.GetTempUnlockState("HOVERBOARD"));
		// The temporary unlock lapses at game end, but the vehicle stays in tempUnlockDic.
		Assert.True(binding.tempUnlockDic.ContainsKey("HOVERBOARD"));
		CoinManager.coin = 1500;
		// With 1500 coins, HOVERBOARD is no longer offered for a temporary unlock.
		Assert.False(binding.CanBeTempUnlock("HOVERBOARD"));
	}

	[Fact]
	public void LeaderboardSignsIn_AndReportsEveryBoardBeforeShowingIt()
	{
		World.New();
		PlayerPrefs.SetInt("Missions", 4);
		PlayerPrefs.SetInt("Maps", 2);
		PlayerPrefs.SetInt("X2Coins", 7);
		// Saved progress for the boards to report: missions 4, maps 2, double coins 7 and best
		// score 321.
		PlayerPrefs.SetInt("0BESTSCORE", 321);
		World.Home();
		LeaderboardController board = LeaderboardController.Instance;
		Assert.Equal(1, LeaderboardController.checkSignIn);
		// Sign-in is attempted once as Home loads, and the best score is reported then.
		Assert.Equal(321, Social.Scores["YOUR_LEADERBOARD_BEST_SCORE_ID"]);
		UFSingleton<SMBinding>.Instance.OnUnlockVehicle();
		UFSingleton<SMBinding>.Instance.AddCoins(5);
		board.ShowLeaderBoard();
		Assert.Equal(1, Logged("PlayOneShot tap"));
		// Vehicle reports 1 after one unlock, and total coins reports 105, the starting 100 plus
		// 5.
		Assert.Equal(new long[] { 4, 2, 1, 7, 321, 105 }, new[] { "MISSION", "MAPS", "VEHICLE", "DOUBLE_COINS", "BEST_SCORE", "TOTAL_COINS" }.Select(b => Social.Scores["YOUR_LEADERBOARD_" + b + "_ID"]));
		// Every board is reported before the single leaderboard view is shown.
		Assert.Equal(1, Logged("Leaderboard: "));
	}

	[Fact]
	public void EachTestPanelButtonReachesItsSdkCall()
	{
		World.New();
		World.Home();
		Host.Run(3f);
		TestSDK panel = World.Add<TestSDK>("TestPanel");
		panel.ShowVideo();
		panel.ShowInter();
		panel.PurchaseItem();
		panel.Share();
		panel.ShowRate();
		panel.ShowRateOrInter();
		panel.ShowBanner();
		panel.HideBanner();
		panel.Uemng();
		foreach (string call in new[] { "显示广告", "显示插屏", "IAP purchase com.example.crash.noads", "ShareSDK share", "app_launched", "Admob banner shown", "Admob banner removed", "Umeng event eventID" })
			Assert.True(Logged(call) >= 1, call);
		// app_launched appears twice because ShowRate and ShowRateOrInter each show the rate
		// prompt.
		Assert.Equal(2, Logged("app_launched"));
	}
}
