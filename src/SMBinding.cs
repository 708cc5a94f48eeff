/*
 * Scene-level singleton for coins, rewards and vehicle unlocks. Coin grants from sharing, rewarded
 * videos and the F4 key all go through AddCoins, which updates CoinManager and refreshes the GUI
 * text. Permanent unlocks live in PlayerPrefs keys named after each vehicle. A set of temporarily
 * unlockable vehicles is built in Start, and its flags are reset when the game-end event fires.
 * Analytics level start and finish calls bracket the instance's life in the Main scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityFramework;
using DG.Tweening;
using Umeng;
using Umeng.GA;
using UnityEngine.UI;

public class SMBinding : UFSingleton<SMBinding>
{
	public string selectedVehicle;
	public string confirmSelectVehicle = string.Empty;

	public Dictionary<string, bool> tempUnlockDic = new Dictionary<string, bool>();
	public List<string> lockVehicleList = new List<string>();
	public List<string> tempUnlockList = new List<string>();

	/// <summary>
	/// The literal selection None clears the confirmed vehicle to an empty string; any other value
	/// is copied.
	/// </summary>
	public void SetConfrimSelectVehicle()
	{
		if (selectedVehicle == "None")
		{
			confirmSelectVehicle = string.Empty;
		}
		else
		{
			confirmSelectVehicle = selectedVehicle;
		}
	}
	
	/// <summary>
	/// AWAKE.
	/// </summary>
	void Awake()
	{
		// On the Home scene, near-square screens, which are classed as iPad, get a larger
		// orthographic size.
		if (Application.loadedLevelName == "Home" && UFUnityTools.GetDeviceType() == IPhoneDeviceType.IPad)
		{
			Camera.main.orthographicSize = 9.5f;
		}

		CheckFirstLaunch();

		// Paired with the RemoveListener in OnDestroy, so a destroyed instance is no longer called
		// on game end.
		UFEventCenter.AddListener(UFGameEvent.OnGameEnd, GameEndHandler);
	}

	/// <summary>
	/// START
	/// </summary>
	void Start()
	{
		if (Application.loadedLevelName == "Main")
		{
			Singleton<SDKController>.Instance._umeng.StartLevel("Map_" + BadLogic.nameMap);
			Debug.Log("StartLevel" + BadLogic.nameMap);
		}
		InitTempUnlockData();
		
	}

	/// <summary>
	/// UPDATE.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.F4))
		{
			AddCoins(1000);
		}
	}

	#region SHARE UI
	/// <summary>
	/// Raises the share button click event.
	/// </summary>
	public void OnShareButtonClick_StartScene()
	{
		UFSingleton<AudioManager>.Instance.PlayAudio("screenShot");
		Singleton<SDKController>.Instance.Share((success) =>
		{
			if (success)
			{
				// The ShareReward flag makes the coin reward a one-time grant; later successful
				// shares grant nothing.
				if (PlayerPrefs.GetInt("ShareReward", 0) == 0)
				{
					AddCoins(GameData.SHARE_REWARD_COINS);
					ShowCoinsAcquireAnim(GameData.SHARE_REWARD_COINS);
					Singleton<SDKController>.Instance._umeng.BonusCount(GameData.SHARE_REWARD_COINS, BonusSource.ShareReward);
					PlayerPrefs.SetInt("ShareReward", 1);
				}
			}
		});
		
	}
	#region REWARD
	/// <summary>
	/// Raises the free coins button click event.
	/// </summary>
	public void OnFreeCoinsButtonClick()
	{
		// Each time the video callback reports success it grants 100 coins, reports them to analytics and
		// plays the reward animation.
		Singleton<SDKController>.Instance.ShowVideoAds((success) =>
		{
			if (!success)
				return;
			AddCoins(GameData.FREE_COINS_NUMBER);
			Singleton<SDKController>.Instance._umeng.BonusCount(GameData.FREE_COINS_NUMBER, BonusSource.VideoReward);
			ShowCoinsAcquireAnim(GameData.FREE_COINS_NUMBER);
		}, false);

	}


	/// <summary>
	/// Raises the free coins button click start form event.
	/// </summary>
	public void OnFreeCoinsButtonClick_StartForm()
	{
		Singleton<SDKController>.Instance.ShowVideoAds((success) =>
		{
			if (!success)
				return;
			AddCoins(GameData.FREE_COINS_NUMBER);
			Singleton<SDKController>.Instance._umeng.BonusCount(GameData.FREE_COINS_NUMBER, BonusSource.VideoReward);
			ShowCoinsAcquireAnim(GameData.FREE_COINS_NUMBER);
		}, false);
	}

	#endregion
	#endregion

	#region COIN MANAGER
	public void AddCoins(int number)
	{
		CoinManager.coin += number;
		CoinManager.UpCoin();

		// The coin text is refreshed only when a GUIManager instance exists; the coin change
		// itself still happens.
		if (GUIManager.Instance != null)
			GUIManager.Instance.UpdateTextCoin();
	}

	public void ShowCoinsAcquireAnim(int coins)
	{
		FreeCoinRewardUI ui = FindObjectOfType<FreeCoinRewardUI>();
		ui.ShowRewardUI(coins);
	}
	#endregion

	#region POSTURE UNLOCK
	private void CheckFirstLaunch()
	{
		// Only runs while FirstLaunch is 0: every vehicle name gets posture 0 unlocked, then the
		// flag blocks later runs.
		if (PlayerPrefs.GetInt("FirstLaunch", 0) == 0)
		{
			string[] vehiclesName = GameData.VEHICLES_NAME_ARRAY;
			foreach (string name in vehiclesName)
			{
				UFSingleton<PostureManager>.Instance.UnlockPosture(name, 0);
			}
			PlayerPrefs.SetInt("FirstLaunch", 1);
		}
	}

	public void OnUnlockVehicle()
	{
		int num = PlayerPrefs.GetInt("Vehicleown", 0);
		PlayerPrefs.SetInt("Vehicleown", num + 1);
		PlayerPrefs.Save();
	}

	public void OnUnlockPosture()
	{
		int num = PlayerPrefs.GetInt("Postureown", 0);
		PlayerPrefs.SetInt("Postureown", num + 1);
		PlayerPrefs.Save();
	}
	#endregion

	#region Temp Unlock

	public bool CheckTempUnlock()
	{
		// Temporary unlocks are offered only in the Main scene and only while coins are below the
		// threshold.
		if (Application.loadedLevelName != "Main")
			return false;
		if (CoinManager.coin < GameData.TEMP_UNLOCK_VEHICLE_THRESHOLD)
		{
			return true;
		}
		return false;
	}

	void GameEndHandler()
	{
		Debug.Log("游戏结束");
		ClearTempUnlockData();
	}

	public void ClearTempUnlockData()
	{
		// Keys are snapshotted first because assigning values while enumerating the live key
		// collection can invalidate the enumerator; entries stay, and only their flags become
		// false.
		string[] keys = tempUnlockDic.Keys.ToArray();
		for (int i = 0; i < tempUnlockDic.Count; ++i)
		{
			tempUnlockDic[keys[i]] = false;
		}
	}

	public void InitTempUnlockData()
	{
		Debug.LogError("InitTempUnlockData");
		lockVehicleList.Clear();
		tempUnlockList.Clear();
		foreach (var vehicle in GameData.VEHICLES_NAME_ARRAY)
		{
			if (vehicle == string.Empty) continue;
			if (!GetVehicleUnlockState(vehicle))
			{
				lockVehicleList.Add(vehicle);
			}
		}
		// This is integer division: 10 locked vehicles give a target of 3, and fewer than 3 give
		// 0.
		int totalUnlock = lockVehicleList.Count / 3;
		// Priority vehicles are always added, whether locked or not, and they count toward the
		// target.
		for (int i = 0; i < GameData.PRIORITY_VEHICLES_ARRAY.Length; i++)
		{
			string vehicle = GameData.PRIORITY_VEHICLES_ARRAY[i];
			if (!tempUnlockList.Contains(vehicle))
			{
				tempUnlockList.Add(vehicle);
			}
		}
		// Random locked vehicles fill the list up to the target; with 10 locked and 2 priority
		// entries, one random pick is added. With no locked vehicles the target is 0, so
		// Random.Range is never reached.
		while (true)
		{
			if (tempUnlockList.Count >= totalUnlock)
				break;
			string vehicle = lockVehicleList[UnityEngine.Random.Range(0, lockVehicleList.Count)];
			if (!tempUnlockList.Contains(vehicle))
			{
				tempUnlockList.Add(vehicle);
			}
		}
		foreach (var vehicle in tempUnlockList)
		{
			// Add throws on an existing key, so tempUnlockDic must not yet hold these names when
			// this runs.
			tempUnlockDic.Add(vehicle, false);
		}
	}

	public void TempUnlockVehicle(string vehicle)
	{
		tempUnlockDic[vehicle] = true;
		UFEventCenter.BroadCast(UFGameEvent.OnTempUnlockVehicle);
	}

	public bool CanBeTempUnlock(string vehicle)
	{
		// All three must hold: temp unlocks are offered now, the vehicle is not permanently
		// unlocked, and it is in the chosen list.
		if (!CheckTempUnlock())
			return false;
		if (GetVehicleUnlockState(vehicle))
			return false;
		if (tempUnlockList.Contains(vehicle))
		{
			return true;
		}
		return false;
	}

	public void BroadCastCoins()
	{
		Invoke("DelayBroadCastCoins", 0.02f);
	}

	void DelayBroadCastCoins()
	{
		UFEventCenter.BroadCast<int>(UFGameEvent.OnCoinsChange, CoinManager.coin);
	}

	public bool GetTempUnlockState(string vehicle)
	{
		if (tempUnlockDic.ContainsKey(vehicle))
		{
			return tempUnlockDic[vehicle];
		}
		return false;
	}

	public bool GetVehicleUnlockState(string vehicle)
	{
		// An empty name counts as unlocked, matching the skip in InitTempUnlockData; other names
		// need their key set to exactly 1.
		if (vehicle == string.Empty)
			return true;
		return PlayerPrefs.GetInt(vehicle + "unlocked", 0) == 1;
	}

	public bool IsMainScene()
	{
		return Application.loadedLevelName == "Main";
	}

	#endregion

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		if (Application.loadedLevelName == "Main")
		{
			Singleton<SDKController>.Instance._umeng.FinishLevel("Map_" + BadLogic.nameMap);
			Debug.Log("FinishLevel" + BadLogic.nameMap);
		}

		UFEventCenter.RemoveListener(UFGameEvent.OnGameEnd, GameEndHandler);

		PlayerPrefs.Save();
	}
}
