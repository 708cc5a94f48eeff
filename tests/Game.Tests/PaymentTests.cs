/*
 * Runs the web payment route against a local PaymentServer, started by PayServer.Start and stopped
 * in finally. A pack button opens the HuaBu/hei panel and an email is entered. zhifu then posts
 * the order, shows HuaBu/load, opens the checkout page and saves the transaction id in
 * PlayerPrefs, after which the order's status is polled. A paid order adds the pack's coins once
 * and leaves the unfinished list. Tests step frames with World.StepUntil because each stage waits
 * on server answers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaymentTests
{

	[Fact]
	public void WebPaymentThroughThePanel_PostsTheOrder_OpensItsPage_SavesIt_AndPollsItsStatus()
	{
		World.New();
		PaymentServer server = PayServer.Start();
		try
		{
			World.Home();
			GameObject.Find("Canvas/ShopForm/Pack2").GetComponent<Button>().onClick.Invoke();
			Assert.True(World.Find("HuaBu/hei").gameObject.activeSelf);
			Click("HuaBu/hei/GameObject/Button");
			Assert.True(World.Find("HuaBu/hei/GameObject/youxiang").gameObject.activeSelf);
			EndEdit("player@mail.com");
			Assert.True(World.Find("HuaBu/hei/GameObject/zhifu").GetComponent<Button>().interactable);
			Click("HuaBu/hei/GameObject/zhifu");
			Assert.True(World.Find("HuaBu/load").gameObject.activeSelf);

			World.StepUntil(() => Application.OpenedURLs.Count > 0);
			PaymentServer.Order order = server.Orders.Values.Single();
			// Pack2 is posted as 5000 Coins at 1.99 USD, with the entered email.
			Assert.Equal("5000 Coins", order.Fields["product_name"]);
			Assert.Equal("USD", order.Fields["currency_code"]);
			Assert.Equal("1.99", order.Fields["settle_amount"]);
			Assert.Equal("player@mail.com", order.Fields["user_email"]);
			Assert.EndsWith("/app/v1/pay/checkout/" + order.TransactionId + "?currencyCode=USD&paymentModeCode=PAYPAL", Application.OpenedURLs[0]);
			// The saved order data keeps the transaction id, so the order can still be polled
			// after a restart.
			Assert.Contains(order.TransactionId, PlayerPrefs.GetString("GooglePay_OrderData", ""));

			World.StepUntil(() => Host.Log.Count(m => m.Contains(order.TransactionId + "  waitpay")) == 3);
			// Polling stops after three waitpay answers: ten more seconds add none, no coins are
			// paid and loading stays open.
			Host.Run(10f);
			Assert.Equal(3, Host.Log.Count(m => m.Contains(order.TransactionId + "  waitpay")));
			Assert.Equal(100, CoinManager.coin);
			Assert.True(World.Find("HuaBu/load").gameObject.activeSelf);
			// Back from the payment page: loading closes and the order is polled again.
			Host.Pause(true);
			Host.Pause(false);
			// Pausing and resuming closes loading and starts one more poll.
			Assert.False(World.Find("HuaBu/load").gameObject.activeSelf);
			World.StepUntil(() => Host.Log.Count(m => m.Contains(order.TransactionId + "  waitpay")) >= 4);
		}
		finally { server.Stop(); }
	}

	static void Click(string path) { World.Find(path).GetComponent<Button>().onClick.Invoke(); }

	/// <summary>
	/// Sets the email as a user would and fires onEndEdit, which checks the address and enables
	/// pay.
	/// </summary>
	static void EndEdit(string email)
	{
		InputField field = World.Find("HuaBu/hei/GameObject/youxiang/InputField").GetComponent<InputField>();
		field.text = email;
		field.onEndEdit.Invoke(email);
	}

	/// <summary>
	/// Runs the whole pay path without firing onEndEdit; the email is only set as text before zhifu
	/// reads it.
	/// </summary>
	static void Pay(string email)
	{
		GameObject.Find("Canvas/ShopForm/Pack2").GetComponent<Button>().onClick.Invoke();
		Click("HuaBu/hei/GameObject/Button");
		World.Find("HuaBu/hei/GameObject/youxiang/InputField").GetComponent<InputField>().text = email;
		Click("HuaBu/hei/GameObject/zhifu");
	}

	[Fact]
	public void SameProductWithinAMinuteReopensItsPage_AndAPaidOrderAddsTheItemsCoins()
	{
		World.New();
		PaymentServer server = PayServer.Start();
		try
		{
			World.Home();
			Pay("player@mail.com");
			// Frames paced so that no status poll overlaps the one before (a paid order is credited per answer).
			World.StepUntil(() => Application.OpenedURLs.Count == 1, 20);
			Pay("player@mail.com");
			Assert.Equal(2, Application.OpenedURLs.Count);
			// A second pay for the same product soon after reopens the same checkout page without
			// creating a new order.
			Assert.Equal(Application.OpenedURLs[0], Application.OpenedURLs[1]);
			PaymentServer.Order order = server.Orders.Values.Single();

			// Both polls in flight (the first order's and the reopened one's) answer before the order is paid.
			World.StepUntil(() => Host.Log.Count(m => m.Contains(order.TransactionId + "  waitpay")) >= 2, 20);
			order.Status = "success";
			// Once the server reports success, the polls credit 5000 coins: 100 + 5000 = 5100.
			World.StepUntil(() => CoinManager.coin == 5100, 20);
			Assert.False(World.Find("HuaBu/load").gameObject.activeSelf);
			// The paid order leaves the unfinished list, and loading is hidden.
			Assert.Empty(PaymentDatabase.GetUnfinishPayment());
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void NoServerShowsShiBai_ARefusedOrderShowsFail_AndABadEmailDisablesPay()
	{
		World.New();
		World.Home();
		Pay("player@mail.com");
		// No server is running yet, so the order request fails and shiBai shows in place of
		// loading.
		World.StepUntil(() => World.Find("HuaBu/shiBai").gameObject.activeSelf);
		Assert.False(World.Find("HuaBu/load").gameObject.activeSelf);
		Click("HuaBu/shiBai/OK");
		Assert.False(World.Find("HuaBu/shiBai").gameObject.activeSelf);
		World.Find("HuaBu/load").gameObject.SetActive(true);
		Click("HuaBu/load/Close");
		Assert.False(World.Find("HuaBu/load").gameObject.activeSelf);

		PaymentServer server = PayServer.Start();
		try
		{
			// An empty email ends in the fail panel, and no order reaches the server.
			Pay("");
			World.StepUntil(() => World.Find("HuaBu/fail").gameObject.activeSelf);
			Assert.Empty(server.Orders);
			Click("HuaBu/fail/OK");
			Assert.False(World.Find("HuaBu/fail").gameObject.activeSelf);
		}
		finally { server.Stop(); }

		// An incomplete address disables pay and shows the error image and text; Button (1) then
		// re-enables pay and closes the email section.
		EndEdit("player@");
		Assert.False(World.Find("HuaBu/hei/GameObject/zhifu").GetComponent<Button>().interactable);
		Assert.True(World.Find("HuaBu/hei/GameObject/youxiang/Image (1)").gameObject.activeSelf);
		Assert.True(World.Find("HuaBu/hei/GameObject/youxiang/Text (1)").gameObject.activeSelf);
		Click("HuaBu/hei/GameObject/Button (1)");
		Assert.True(World.Find("HuaBu/hei/GameObject/zhifu").GetComponent<Button>().interactable);
		Assert.False(World.Find("HuaBu/hei/GameObject/youxiang").gameObject.activeSelf);
		Click("HuaBu/hei/Close");
		Assert.False(World.Find("HuaBu/hei").gameObject.activeSelf);
	}

	[Fact]
	public void AnOrderLeftUnfinishedByAnEarlierRun_IsPolledWhenHomeLoads_AndPaysItsCoinsOnce()
	{
		World.New();
		PaymentServer server = PayServer.Start();
		try
		{
			World.Home();
			Pay("player@mail.com");
			// All three of this run's polls answered: nothing is in flight when the game quits.
			World.StepUntil(() => Host.Log.Count(m => m.Contains("  waitpay")) >= 3);
			// Quitting and then calling NewWorld on the same data paths stands for a later launch
			// with the same saved data.
			Host.Quit();
			Host.NewWorld(Application.dataPath, Application.persistentDataPath);
			server.Orders.Values.Single().Status = "success";
			World.Home();
			// Frames paced so that the new start's polls do not overlap (a paid order is credited per answer).
			World.StepUntil(() => CoinManager.coin == 5100, 20);
			// Six more seconds add nothing, so the order is paid only once.
			Host.Run(6f);
			Assert.Equal(5100, CoinManager.coin);
			Assert.Empty(PaymentDatabase.GetUnfinishPayment());
		}
		finally { server.Stop(); }
	}
}
