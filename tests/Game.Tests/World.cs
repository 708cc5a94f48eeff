using System;
using System.IO;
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

	/// <summary>A fresh world on a copy of Assets; dgParams, when given, replaces the online parameters file.</summary>
	public static void New(string dgParams = null)
	{
		string persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		string source = Path.Combine(Root, "Assets"), assets = Path.Combine(persistent, "Assets");
		foreach (string f in Directory.GetFiles(Path.Combine(source, "Resources"), "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(assets, Path.GetRelativePath(source, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		if (dgParams != null) File.WriteAllText(Path.Combine(assets, "Resources/Configs/DGParams.txt"), dgParams);
		Host.NewWorld(assets, persistent);
		CoinManager.coin = GameData.ORIGION_COINS;
		BadLogic.nameMap = 0;
		LeaderboardController.checkSignIn = 0;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		return go.AddComponent<T>();
	}

	/// <summary>Steps frames until the condition holds (for 20 s at most); network answers arrive between frames, sleepMs apart.</summary>
	public static void StepUntil(Func<bool> done, int sleepMs = 1)
	{
		for (var clock = System.Diagnostics.Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < 20000;)
		{
			Host.Step();
			System.Threading.Thread.Sleep(sleepMs);
		}
		Assert.True(done());
	}

	/// <summary>The example's Home scene, loaded directly.</summary>
	public static void Home()
	{
		Scenes.Register();
		Host.LoadScene(1);
		Host.Step();
	}

	public static Transform Find(string path) { return GameObject.Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1)); }

	public static Text Text(string name, Transform parent = null) { return Add<Text>(name, parent); }
}

/// <summary>The payment server stand-in on a free local port; the game's HTTP goes through it as a proxy.</summary>
public static class PayServer
{
	public static readonly int Port = FreePort();

	static int FreePort()
	{
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:" + port);
		return port;
	}

	/// <summary>Starts the server and warms it up, so that its first answers come as fast as the later ones.</summary>
	public static PaymentServer Start()
	{
		PaymentServer server = PaymentServer.Start(Port);
		using (var client = new System.Net.Http.HttpClient())
			client.GetAsync("http://www.payments.example:8080/app/v1/pay/search?transaction_id=warm-up").Wait();
		return server;
	}
}
