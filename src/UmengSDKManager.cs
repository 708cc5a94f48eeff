/*
 * Wraps the Umeng GA calls: Initial starts GA with UMENG_APP_KEY from SDKData, and the other
 * methods hand their arguments to GA unchanged.
 */
using UnityEngine;
using Umeng.GA;

public class UmengSDKManager : MonoBehaviour
{
	public void Initial()
	{
		SDKController.SDKLog("初始化", "Umeng");
		GA.Start(SDKData.UMENG_APP_KEY);
	}

	public void StartLevel(string level)
	{
		GA.StartLevel(level);
	}

	public void FinishLevel(string level)
	{
		GA.FinishLevel(level);
	}

	public void BonusCount(int coins, BonusSource source)
	{
		GA.Bonus(coins, source);
	}

	public void EventCount(string eventId)
	{
		GA.Event(eventId);
	}
}
