using UnityEngine;

public class CoinManager
{
	public static int coin = PlayerPrefs.GetInt("COIN", GameData.ORIGION_COINS);

	/// <summary>
	/// True when the coins cover the price. Nothing is taken here.
	/// </summary>
	public static bool CheckBuy(int price)
	{
		return coin >= price;
	}

	public static void UpCoin()
	{
		PlayerPrefs.SetInt("COIN", coin);
		PlayerPrefs.Save();
	}
}
