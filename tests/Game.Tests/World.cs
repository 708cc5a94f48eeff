using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine world for each test: the repository's Assets folder, an empty persistent folder,
/// and the game's per-process state as on a new install.
/// </summary>
public static class World
{
	public static readonly string Root = FindRoot();

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
		return dir;
	}

	public static void New()
	{
		string persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Host.NewWorld(Path.Combine(Root, "Assets"), persistent);
		CoinManager.coin = GameData.ORIGION_COINS;
		typeof(AdMobSDKManagerAndroid).GetField("alreadyInitial", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		return go.AddComponent<T>();
	}

	public static Text Text(string name, Transform parent = null) { return Add<Text>(name, parent); }
}
