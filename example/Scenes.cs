/*
 * Builds the two scenes the example runs and reads back what they show. Register hands the Start
 * and Home builders to Host. Each builder creates GameObjects with Node and Add and fills the
 * components' public fields directly, so the references a component reads are set as its object is
 * built. BuildHome ends with the payment canvas, whose buttons call SDKController methods through
 * listeners. After the run, ScreenTexts walks Host.Objects and turns each visible, non-empty Text
 * into one printed line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scenes as the editor holds them, built into the engine stand-in.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Start is added first and Home second, matching the scene numbers 0 and 1 in the
		// builders' summaries; Program loads scene 0.
		Host.AddScene("Start", BuildStart);
		Host.AddScene("Home", BuildHome);
	}

	/// <summary>
	/// Without a parent the object stays a root; a false active hides it and all its children from
	/// ScreenTexts, which checks activeInHierarchy.
	/// </summary>
	static GameObject Node(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Each component gets a node of its own, so Add&lt;Text&gt;("Coins", pack) gives a child
	/// object named Coins holding that Text.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	/// <summary>Scene 0: the splash with its logo.</summary>
	public static void BuildStart()
	{
		GameObject canvas = Node("Canvas");
		Prestart prestart = canvas.AddComponent<Prestart>();
		// Prestart gets its logo through this field; the Image sits on its own child object of the
		// canvas.
		prestart.logo = Add<Image>("Logo", canvas.transform);
	}

	/// <summary>Scene 1: the home screen.</summary>
	public static void BuildHome()
	{
		// The SDK object first: ShopForm reads ItemsData in its Awake.
		SDKController sdk = Add<SDKController>("SDKController");
		sdk.itemDataText = Resources.Load<TextAsset>("Configs/ItemsConfig");
		sdk.gameObject.AddComponent<DontDestroyOnLoad>();
		// GooglePaymentManager is a child of the SDK object and is handed to it through ggPay.
		sdk.ggPay = Add<GooglePaymentManager>("GooglePaymentManager", sdk.transform);
		Add<LeaderboardController>("LeaderboardController");

		Add<UFLocalization>("UFLocalization").localization = Resources.Load<TextAsset>("Configs/LocalizationConfig");

		GameObject camera = Node("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		PostureManager postures = Add<PostureManager>("PostureManager");
		foreach (string vehicle in GameData.VEHICLES_NAME_ARRAY)
		{
			PostureData data = new PostureData();
			// An empty entry of VEHICLES_NAME_ARRAY is listed as "None", so its icons are named
			// "None posture 0" to "None posture 2".
			data.vehicleName = vehicle == string.Empty ? "None" : vehicle;
			for (int i = 0; i < 3; i++)
			{
				PostureUnitData unit = new PostureUnitData();
				unit.postureName = "Posture " + i;
				// Each icon is a sprite covering the whole 1×1 texture, with its pivot in the
				// centre.
				unit.postureIcon = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
				unit.postureIcon.name = data.vehicleName + " posture " + i;
				// Only the middle posture of each vehicle has a price: index 1 costs 800 coins,
				// and indices 0 and 2 cost 0.
				unit.coins = i == 1 ? 800 : 0;
				data.data.Add(unit);
			}
			postures.postures.Add(data);
		}

		Add<SMBinding>("SMBinding");
		Add<SoundMusicManager>("SoundMusicManager").music = Add<AudioSource>("Music");

		GameObject canvas = Node("Canvas");
		Text title = Add<Text>("Title", canvas.transform);
		title.gameObject.AddComponent<LocalizationText>().key = "title";

		GUIManager gui = Add<GUIManager>("GUIManager", canvas.transform);
		gui.textCoin = Add<Text>("CoinText", gui.transform);

		GameObject reward = Node("FreeCoinReward", canvas.transform);
		FreeCoinRewardUI rewardUI = reward.AddComponent<FreeCoinRewardUI>();
		// The panel starts inactive, so its Coins text stays off ScreenTexts until ShowRewardUI
		// activates it.
		rewardUI.rewardPanel = Node("Panel", reward.transform, false);
		rewardUI.coinsText = Add<Text>("Coins", rewardUI.rewardPanel.transform);

		ShopForm shop = Add<ShopForm>("ShopForm", canvas.transform);
		shop.backButton = Add<Button>("Back", shop.transform);
		shop.coinsOpenButton = Add<Button>("Coins", shop.transform);
		shop.coinsShop = Node("CoinShop", shop.transform, false);
		shop.coinsNum = Add<Text>("CoinsNum", shop.transform);
		List<Button> packs = new List<Button>();
		// Six packs, one for each ItemName entry in the same order; each button holds child Texts
		// named Coins and Prices.
		for (int i = 0; i < 6; i++)
		{
			Button pack = Add<Button>("Pack" + i, shop.transform);
			Add<Text>("Coins", pack.transform);
			Add<Text>("Prices", pack.transform);
			packs.Add(pack);
		}
		shop.iapButtons = packs.ToArray();

		PostureForm postureForm = Add<PostureForm>("PostureForm", canvas.transform);
		postureForm.postureItemCont = Node("Container", postureForm.transform).transform;

		BuildPaymentPanel(sdk);
	}

	/// <summary>The web payment canvas: the method buttons, the e-mail box and the result panels, wired to the SDK object.</summary>
	static void BuildPaymentPanel(SDKController sdk)
	{
		Transform huaBu = Node("HuaBu").transform;
		Transform hei = Node("hei", huaBu, false).transform;
		Add<Button>("Close", hei).onClick.AddListener(sdk.guanBi);
		Transform panel = Node("GameObject", hei).transform;
		Transform mail = Node("youxiang", panel).transform;
		// onEndEdit passes the typed text, but the listener drops it and only calls shiJian.
		Add<InputField>("InputField", mail).onEndEdit.AddListener(text => sdk.shiJian());
		Node("Image (1)", mail, false);
		Node("Text (1)", mail, false);
		Add<Button>("zhifu", panel).onClick.AddListener(sdk.zhiFu);
		for (int i = 0; i < 8; i++)
		{
			// A copy is made on each pass; otherwise the lambda below would capture the loop
			// variable itself, and every button would call dianJi(8).
			int index = i;
			// The first button is named "Button" and the rest "Button (1)" to "Button (7)", eight
			// in all, each with a hidden "Image (1)" child.
			Button method = Add<Button>(i == 0 ? "Button" : "Button (" + i + ")", panel);
			method.onClick.AddListener(() => sdk.dianJi(index));
			Node("Image (1)", method.transform, false);
		}
		Add<Button>("Close", Node("load", huaBu, false).transform).onClick.AddListener(sdk.CloseLoadingPanel);
		// The load, fail and shiBai panels all start hidden under HuaBu; fail and shiBai both
		// close through sdk.shiBai.
		Add<Button>("OK", Node("fail", huaBu, false).transform).onClick.AddListener(sdk.shiBai);
		Add<Button>("OK", Node("shiBai", huaBu, false).transform).onClick.AddListener(sdk.shiBai);
	}

	/// <summary>The console stands in for the renderer: the texts on screen, top to bottom.</summary>
	public static List<string> ScreenTexts()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Host.Objects)
		{
			Text text = go.GetComponent<Text>();
			// A line needs a Text component, an object active up its whole parent chain and a
			// non-empty string, so hidden panels and unset labels print nothing.
			if (text != null && go.activeInHierarchy && text.text != string.Empty)
			{
				// Root texts print bare; any other text is prefixed with its parent's name and its
				// own. For example, a CoinText under GUIManager showing 100 prints
				// "GUIManager/CoinText: 100". Lines follow the order of Host.Objects.
				lines.Add(go.transform.parent == null ? text.text : go.transform.parent.name + "/" + go.name + ": " + text.text);
			}
		}
		return lines;
	}
}
