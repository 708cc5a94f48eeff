/*
 * Runs the game from its first scene and checks its start-up: the splash logo fading while Start
 * gives way to Home, the state present once six seconds have run, and a first-launch unlock that a
 * second run of Program.Main must not repeat. Each test begins with World.New, so nothing carries
 * over between them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashFadesTheLogoFromTwoSeconds_AndLoadsHomeAtTwoAndAHalf()
	{
		World.New();
		Scenes.Register();
		Host.LoadScene(0);
		Image logo = GameObject.Find("Canvas/Logo").GetComponent<Image>();
		// The checks split the fade: fully opaque at 2 s, part-way at 2.2 s while Start is still
		// the loaded level, and fully transparent at 2.5 s with Home loaded.
		Host.Run(2f);
		Assert.Equal(1f, logo.color.a);
		Host.Run(0.2f);
		Assert.InRange(logo.color.a, 0.01f, 0.99f);
		Assert.Equal("Start", Application.loadedLevelName);
		Host.Run(0.3f);
		Assert.Equal(0f, logo.color.a);
		Assert.Equal("Home", Application.loadedLevelName);
		// Unity's == treats a destroyed object as null, so this shows the logo was destroyed along
		// with the Start scene.
		Assert.True(logo == null);
	}

	[Fact]
	public void TheExampleReachesHome_WithTheSdkLayerUp_TextsLocalized_ShopAndCoinsShown()
	{
		World.New();
		Scenes.Register();
		Host.LoadScene(0);
		Host.Run(6f);

		Assert.Equal(6, ItemsData.itemsInfo.Count);
		Assert.Equal(5000, ItemsData.itemsInfo[ItemName.Item2].currencyNumber);
		foreach (string sdk in new[] { "VungleSDKManager", "AdmobSDKManager", "UnityAdsManager", "ShareSDKManager", "UmengSDKManager", "IAPPurchasing", "RateManager" })
			Assert.NotNull(GameObject.Find(sdk));
		foreach (string sdk in new[] { "Vungle", "Admob", "UnityAds", "Umeng", "IAP", "ShareSDK" })
			Assert.Contains(Host.Log, m => m.Contains("【" + sdk + "】初始化"));
		Assert.Contains(Host.Log, m => m.Contains("parameters read: 10 at 5.5 s"));
		// By six seconds the parameters line has been logged and the controller has left verify
		// mode with an interstitial count of 3.
		Assert.True(SDKController.Instance.verifyMode == false && SDKController.Instance.interCount == 3);

		var texts = Scenes.ScreenTexts();
		Assert.Contains("Canvas/Title: Ragdoll Ride", texts);
		Assert.Contains("Pack3/Coins: +12000", texts);
		Assert.Contains("Pack3/Prices: " + 4.99.ToString("C2"), texts);
		Assert.Contains("GUIManager/CoinText: 100", texts);
		Assert.Contains("ShopForm/CoinsNum: 100", texts);
		Assert.Equal(12, texts.Count(t => t.StartsWith("Pack")));
	}

	[Fact]
	public void TheStartRunTwice_UnlocksTheFirstLaunchOnce()
	{
		World.New();
		// second is first with -again appended, so f.Replace(first, second) maps each file of the
		// first folder to its place in the copy.
		string first = Path.GetDirectoryName(Application.dataPath), second = first + "-again", cwd = Directory.GetCurrentDirectory();
		try
		{
			Directory.SetCurrentDirectory(first);
			Program.Main();
			int owned = PlayerPrefs.GetInt("Postureown", 0);
			// The second start reads the folder as the first one left it on closing.
			foreach (string f in Directory.GetFiles(first, "*", SearchOption.AllDirectories))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(f.Replace(first, second)));
				File.Copy(f, f.Replace(first, second));
			}
			Directory.SetCurrentDirectory(second);
			Program.Main();
			// A positive count shows the first run unlocked something, and the equal count shows
			// the second run, reading the copied files, added nothing.
			Assert.True(owned > 0);
			Assert.Equal(owned, PlayerPrefs.GetInt("Postureown", 0));
		}
		finally { Directory.SetCurrentDirectory(cwd); }
	}
}
