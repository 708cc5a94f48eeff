using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
	static Transform Shop;
	static int Logged(string s) { return Host.Log.Count(m => m.Contains(s)); }

	[Fact]
	public void J4_LanguagePopupListsTheKnownLanguages_AndChoosingOneSetsIt()
	{
		World.New();
		UIPopupList popup = null;
		Host.Build(() => { popup = World.Add<UIPopupList>("Popup"); popup.gameObject.AddComponent<LanguageSelection>(); });
		Host.Step();
		Assert.Equal(new[] { "English", "Chinese", "Japanese", "Korean", "French", "German", "Italian", "Spanish" }, popup.items);
		Assert.Equal("English", popup.value);
		popup.value = "French";
		Assert.Equal("French", Localization.language);
	}

	[Fact]
	public void J5_ShopShowsPacksAndCoins_OpensCoinShop_Closes_AndAPackOpensThePaymentPanel()
	{
		World.New();
		World.Home();
		Shop = GameObject.Find("Canvas/ShopForm").transform;
		Assert.Equal("+250000", Shop.Find("Pack5/Coins").GetComponent<Text>().text);
		Assert.Equal(19.99.ToString("C2"), Shop.Find("Pack5/Prices").GetComponent<Text>().text);
		CoinManager.coin = 777;
		Host.Step();
		Assert.Equal("777", Shop.Find("CoinsNum").GetComponent<Text>().text);

		Shop.Find("Coins").GetComponent<Button>().onClick.Invoke();
		Assert.True(Shop.Find("CoinShop").gameObject.activeSelf);
		Shop.Find("Back").GetComponent<Button>().onClick.Invoke();
		Assert.False(Shop.gameObject.activeSelf);
		bool entered = false;
		UFEventCenter.AddListener(UFGameEvent.OnEnterShop, () => entered = true);
		Shop.GetComponent<ShopForm>().ShowShopForm();
		Assert.True(Shop.gameObject.activeSelf && entered);

		Shop.Find("Pack4").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(ItemName.Item4, SDKController.Instance.curItem);
		Assert.True(World.Find("HuaBu/hei").gameObject.activeSelf);
	}

	[Fact]
	public void J6_StorePurchaseIsUnpaid_UnlessATestAnswersPaid_ThenCoinsAddedAndAdsSkipped()
	{
		World.New("showIAP = 0");
		World.Home();
		Shop = GameObject.Find("Canvas/ShopForm").transform;
		Assert.Contains("com.example.crash.coins5000", Host.Log);
		Shop.Find("Pack2").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(1, Logged("IAP purchase com.example.crash.coins5000: unpaid"));
		Assert.False(World.Find("HuaBu/hei").gameObject.activeSelf);
		bool? answer = null;
		SDKController.Instance.PurchaseItem(ItemName.Item3, ok => answer = ok);
		Host.Step();
		Assert.False(answer);
		Assert.Equal(100, CoinManager.coin);

		// Paid, answered by the test itself: the web panel's store method on Item2.
		SDKController.Instance.curItem = ItemName.Item2;
		SDKController.Instance.dianJi(1);
		SDKController.Instance.zhiFu();
		IAPPurchasingAndroid iap = GameObject.Find("IAPPurchasing").GetComponent<IAPPurchasingAndroid>();
		iap.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("com.example.crash.coins5000", ProductType.Consumable))));
		Host.Step();
		Assert.Equal(5100, CoinManager.coin);
		Assert.True(iap.AlreadyPurchase);
		Host.Run(3f);
		SDKController.Instance.ShowInterAds();
		Assert.Equal(1, Logged("购买去除广告"));
	}
}
