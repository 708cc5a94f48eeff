/*
 * Shop panel that refreshes the coin balance every frame and opens a coin sub-shop. Each in-app
 * purchase button shows its coin amount and price from ItemsData and is wired to
 * SDKController.IAPgo.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopForm : MonoBehaviour
{
	private void Awake()
	{
		this.coinsOpenButton.onClick.AddListener(delegate()
		{
			this.coinsShop.SetActive(true);
		});
		this.backButton.onClick.AddListener(delegate()
		{
			this.CloseShopForm();
		});
		for (int i = 0; i < this.iapButtons.Length; i++)
		{
			// Button order must follow the ItemName enum: button i is shown and bought as item i.
			ItemName itemName = (ItemName)i;
			ItemUnit itemUnit = ItemsData.itemsInfo[itemName];
			this.iapButtons[i].transform.Find("Coins").GetComponent<Text>().text = "+" + itemUnit.currencyNumber.ToString();
			this.iapButtons[i].transform.Find("Prices").GetComponent<Text>().text = itemUnit.price.ToString("C2");
			// Copied per iteration so each click handler passes its own index.
			int index = i;
			this.iapButtons[i].onClick.AddListener(delegate()
			{
				Debug.Log("shu出" + index);
				global::Singleton<SDKController>.Instance.IAPgo(index);
			});
		}
	}

	private void Update()
	{
		this.coinsNum.text = string.Empty + CoinManager.coin;
	}

	public void ShowShopForm()
	{
		base.gameObject.SetActive(true);
		UFEventCenter.BroadCast(UFGameEvent.OnEnterShop);
	}

	public void CloseShopForm()
	{
		base.gameObject.SetActive(false);
	}

	public Button backButton;

	public Button coinsOpenButton;

	public GameObject coinsShop;

	public Button[] iapButtons;

	public Text coinsNum;
}
