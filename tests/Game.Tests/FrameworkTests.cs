/*
 * Exercises the shared framework pieces: the event center's listener lists for zero, one and two
 * arguments, the scene-or-create singleton lookup, and localized text that follows the system
 * language. Each test starts from World.New, so listeners and singletons made in another test do
 * not carry over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrameworkTests
{
	/// <summary>
	/// Records every callback as a string, so one list shows which listener ran, with what
	/// arguments, and in what order.
	/// </summary>
	class Listener
	{
		public List<string> got = new List<string>();
		public void Zero() { got.Add("zero"); }
		public void One(string s) { got.Add("one " + s); }
		public void Two(GooglePaymentResultType r, string s) { got.Add("two " + r + " " + s); }
	}

	[Fact]
	public void EventsReachListenersUntilRemoved_AndSingletonsFindOrCreateTheOne()
	{
		World.New();
		Listener l = new Listener();
		UFEventCenter.AddListener(UFGameEvent.OnGameStart, l.Zero);
		UFEventCenter.AddListener<string>(UFGameEvent.OnVehicleSelect, l.One);
		UFEventCenter.AddListener<GooglePaymentResultType, string>(UFGameEvent.Pay_OnPaymentFinish, l.Two);
		UFEventCenter.BroadCast(UFGameEvent.OnGameStart);
		UFEventCenter.BroadCast(UFGameEvent.OnVehicleSelect, "JEEP SUVS");
		UFEventCenter.BroadCast(UFGameEvent.Pay_OnPaymentFinish, GooglePaymentResultType.waitpay, "id1");
		// OnGameEnd has no listener, so broadcasting it adds nothing and must not throw; the list
		// still holds exactly the three earlier calls.
		UFEventCenter.BroadCast(UFGameEvent.OnGameEnd);
		Assert.Equal(new[] { "zero", "one JEEP SUVS", "two waitpay id1" }, l.got);

		// A new delegate to the same method removes the listener.
		UFEventCenter.RemoveListener(UFGameEvent.OnGameStart, new UFEventCenter.UFEventDeliver(l.Zero));
		UFEventCenter.RemoveListener<string>(UFGameEvent.OnVehicleSelect, new UFEventCenter.UFEventDeliver<string>(l.One));
		UFEventCenter.RemoveListener<GooglePaymentResultType, string>(UFGameEvent.Pay_OnPaymentFinish, l.Two);
		UFEventCenter.BroadCast(UFGameEvent.OnGameStart);
		UFEventCenter.BroadCast(UFGameEvent.OnVehicleSelect, "x");
		UFEventCenter.BroadCast(UFGameEvent.Pay_OnPaymentFinish, GooglePaymentResultType.waitpay, "x");
		// Nothing new is recorded, so all three removals took effect and the count stays at the
		// three earlier entries.
		Assert.Equal(3, l.got.Count);

		// The live scene object is found; without one, a GameObject named after the type is made once.
		AudioManager inScene = World.Add<AudioManager>("Audio");
		Assert.Same(inScene, UFSingleton<AudioManager>.Instance);
		ScreenShotAndSave made = UFSingleton<ScreenShotAndSave>.Instance;
		Assert.Equal("ScreenShotAndSave", made.gameObject.name);
		Assert.Same(made, UFSingleton<ScreenShotAndSave>.Instance);
		// Both singleton bases must hand back the same DGParamManager object.
		Assert.Same(Singleton<DGParamManager>.Instance, UFSingleton<DGParamManager>.Instance);
	}

	[Fact]
	public void LocalizedTextFollowsTheSystemLanguage_FallsBackToEnglish_AndLogsMissingKeys()
	{
		World.New();
		Host.SetLanguage(SystemLanguage.French);
		Text title = null, tip = null, missing = null;
		Host.AddScene("Home", () =>
		{
			World.Add<UFLocalization>("Localization").localization = Resources.Load<TextAsset>("Configs/LocalizationConfig");
			title = World.Text("Title");
			title.gameObject.AddComponent<LocalizationText>().key = "title";
			tip = World.Text("Tip");
			tip.gameObject.AddComponent<LocalizationText>().key = "tip";
			missing = World.Text("Missing");
			missing.text = "authored";
			missing.gameObject.AddComponent<LocalizationText>().key = "no_such_key";
		});
		// Loading the scene runs its builder, and one Step lets each LocalizationText component
		// apply its key.
		Host.LoadScene(0);
		Host.Step();

		Assert.Equal("Balade Pantin", title.text);
		// The tip entry spans two lines, joined by the environment's newline.
		Assert.Equal("Tap to start" + System.Environment.NewLine + "Hold to ride", tip.text);
		// A key absent from the config clears the authored text to empty and writes an error
		// naming that key.
		Assert.Equal("", missing.text);
		Assert.Contains(Host.Log, m => m.StartsWith("Error:") && m.Contains("no_such_key"));
		Assert.True(UFSingleton<UFLocalization>.Instance.curLanguage == "fr" && !UFSingleton<UFLocalization>.Instance.IsChinese());
	}
}
