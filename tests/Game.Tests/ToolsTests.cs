/*
 * Exercises the framework's tools one area per test: frame-driven timers and their saved state,
 * resource loading with an optional cache, the object pool, bundle caching and server versions,
 * audio lookup, form animations on unscaled time, screen and UI helpers, text and math helpers,
 * debug logging, custom collision and joint limits. Every test but the text-format one starts from
 * World.New. Outcomes are read back from the objects themselves, from PlayerPrefs, or from
 * Host.Log, which Logged searches by substring.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityFramework.Tools;
using UnityFramework.UI;
using Xunit;

public class ToolsTests
{
	/// <summary>
	/// Counts log lines that contain s, so an assertion can require a message to appear exactly
	/// once rather than merely appear.
	/// </summary>
	static int Logged(string s) { return Host.Log.Count(m => m.Contains(s)); }

	[Fact]
	public void TimersRunWithTheFrames_KeepTheirLoops_AndACountdownSurvivesARestart()
	{
		World.New();
		UFTimerManager timers = UFSingleton<UFTimerManager>.Instance;
		UFTimerName looping = (UFTimerName)1, daily = (UFTimerName)2;
		List<string> got = new List<string>();
		UFTimer timer = timers.CreateTimer(looping, 1f, 2, true);
		timer.BindingTimerEvent(() => got.Add("start"), null, () => got.Add("end"), null, () => got.Add("over"));
		timer.StartTimer();
		// Creating under a name that is already in use hands back the same timer, whether the
		// second call gives a duration or an end time.
		Assert.Same(timer, timers.CreateTimer(looping, 1f, 2, true));
		Assert.Same(timer, timers.CreateTimer(looping, DateTime.Now.AddSeconds(1), 2, true));
		// Starting the looping timer stores its loop number under UFLoopTimes followed by the
		// timer's number, 1 here.
		Assert.Equal(1, PlayerPrefs.GetInt("UFLoopTimes1", 0));
		Host.Run(0.5f);
		// Half a second into the 1 s timer the progress reads 0.5; by 1.1 s the start and end
		// callbacks have each run once and timerOver is set.
		Assert.Equal(0.5f, timer.progress, 2);
		Host.Run(0.6f);
		Assert.Equal(new[] { "start", "end" }, got);
		Assert.True(timer.timerOver);
		// The over callback runs only at the second restart. The timer is gone after one more
		// frame, and a third restart just logs once.
		timers.RestartTimer(looping);
		timers.RestartTimer(looping);
		Assert.Equal("over", got.Last());
		Host.Step();
		Assert.Null(timers.GetTimer(looping));
		timers.RestartTimer(looping);
		Assert.Equal(1, Logged("指定的计时器不存在"));

		timers.CreateTimer(daily, 100f, -1, true).StartTimer();
		Host.Quit();
		Host.NewWorld(Application.dataPath, Application.persistentDataPath);
		timers = UFSingleton<UFTimerManager>.Instance;
		// 50 s run in the new world before the timer is recreated, yet the assertions below still
		// expect between 98 and 100 s left and progress near zero.
		Host.Run(50f);
		UFTimer resumed = timers.CreateTimer(daily, 100f, -1, true);
		resumed.StartTimer();
		Assert.True(resumed.isStart);
		Assert.InRange(resumed.restTime, 98f, 100f);
		Assert.InRange(resumed.progress, 0f, 0.05f);
		timers.DeleteTimer(daily);
		// Deleting the timer also removes its saved record key, UFLastRecordTime followed by the
		// timer's number.
		Assert.False(PlayerPrefs.HasKey("UFLastRecordTime2"));

		bool ended = false;
		// Made with only a name and a duration, this timer ends inside StartTimer itself: the end
		// callback has run and isStart is false without any frame passing.
		UFTimer notCounted = timers.CreateTimer((UFTimerName)3, 5f);
		notCounted.BindingTimerEvent(null, null, () => ended = true);
		notCounted.StartTimer();
		Assert.True(ended && !notCounted.isStart);

		UFTimer chain = timers.CreateTimer((UFTimerName)5, 0.1f, -1, true);
		// Timer 6 is created and started from inside timer 5's end callback, and it must be
		// running once the frames have passed.
		chain.BindingTimerEvent(null, null, () => timers.CreateTimer((UFTimerName)6, 1f, -1, true).StartTimer());
		chain.StartTimer();
		Host.Run(0.2f);
		Assert.True(timers.GetTimer((UFTimerName)6).isStart);

		UFTimer overADay = timers.CreateTimer((UFTimerName)4, 90061.5f, -1, true);
		overADay.StartTimer();
		// 90061.5 s is 90000 s, that is 25 h, plus 61 s, that is 1 min 1 s; the half second is
		// dropped and hours do not wrap at 24.
		Assert.Equal("25:01:01", overADay.restTimeInFormat);
	}

	[Fact]
	public void ResourcesLoadCopiesWithOrWithoutCache_AndThePoolGrowsByFive()
	{
		World.New();
		UFResourcesManager res = UFSingleton<UFResourcesManager>.Instance;
		// Without the cache flag the result keeps the prefab's name and its Arrow component, and
		// nothing goes into resourcesList.
		GameObject a = res.LoadResources<GameObject>("Prefabs/Arrow");
		Assert.Equal("Arrow", a.name);
		Assert.NotNull(a.GetComponent<Arrow>());
		Assert.Empty(res.resourcesList);
		// With the cache flag the caller still gets a separate object, while the loaded asset
		// itself is stored under its path.
		GameObject b = res.LoadResources<GameObject>("Prefabs/Arrow", true);
		Assert.NotSame(a, b);
		Assert.Same(Resources.Load<GameObject>("Prefabs/Arrow"), res.resourcesList["Prefabs/Arrow"]);
		res.PreloadResources<TextAsset>("Configs/DGParams");
		// Preloading a path with no asset logs once and adds no entry, as the key check after
		// ClearCache shows.
		res.PreloadResources<TextAsset>("Configs/Nothing");
		Assert.Equal(1, Logged("Resources Is Null! Path=>Configs/Nothing"));
		res.ClearCache("Prefabs/Arrow");
		Assert.Equal(new[] { "Configs/DGParams" }, res.resourcesList.Keys);
		res.ClearAllCache();
		Assert.Empty(res.resourcesList);

		UFObjectsPool pool = UFSingleton<UFObjectsPool>.Instance;
		// Two arrows are cached up front, all inactive and parented under ObjectsContainer.
		pool.AddObjectToCaches("arrow", Resources.Load<GameObject>("Prefabs/Arrow"), 2);
		PoolObjectData data = pool.allObjectsDic["arrow"];
		Assert.True(data.unusedObjects.All(o => !o.activeSelf && o.transform.parent.name == "ObjectsContainer"));
		// Asking for 3 when 2 are free grows the pool by five: 2 + 5 = 7 in all, 3 in use and 4
		// unused.
		GameObject[] used = pool.RequestObjects("arrow", 3);
		Assert.Equal(4, data.unusedObjects.Count);
		Assert.True(used.All(o => o.activeSelf && o.GetComponent<CacheObjectData>().tags == "arrow"));
		// Returning one object deactivates it and leaves 2 of the 3 in use.
		pool.ReplaceObject(used[0]);
		Assert.False(used[0].activeSelf);
		Assert.Equal(2, data.usedObjects.Count);
		pool.ResetObjects();
		// ResetObjects brings all 7 back to unused, and asking for a tag that was never cached
		// returns null.
		Assert.Equal(7, data.unusedObjects.Count);
		Assert.Null(pool.RequestObject("none"));
	}

	/// <summary>
	/// Writes one text entry into the zip at path, making its folder first; Update mode opens an
	/// existing archive or creates a new one, so repeated calls add entries to one file.
	/// </summary>
	static void Zip(string path, string entry, string text)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Update))
		using (StreamWriter w = new StreamWriter(zip.CreateEntry(entry).Open())) w.Write(text);
	}

	[Fact]
	public void TheLocalBundleIsCached_ANewerServerVersionBecomesLocal_AndDataFilesAreReadByName()
	{
		World.New();
		// The local bundle holds only levels.txt; the server bundle built next also holds a
		// version file reading version:3 and a different levels.txt.
		Zip(Path.Combine(Application.dataPath, "assets/AssetBundle/Android/ab_zombie.assetsbundle"), "assets/resources/data/levels.txt", "level data");
		string server = Path.Combine(Application.persistentDataPath, "down/ab_zombie.assetsbundle");
		Zip(server, "assets/resources/data/version/zombieab_version.txt", "version:3");
		Zip(server, "assets/resources/data/levels.txt", "server level data");
		UFAssetBundleLoader.SERVER_ASSETBUNDEL_PATH = "file://" + server;
		UFAssetBundleLoader loader = UFSingleton<UFAssetBundleLoader>.Instance;
		// Getting the loader instance is enough to set the cache flag, before any frame runs.
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyCacheAssetbundleToLocal", 0));
		Host.Run(0.2f);
		// After a few frames the local version is 3, read from the server bundle's version file;
		// the read uses 1 as its default.
		Assert.Equal(3, PlayerPrefs.GetInt("AssetBundleLocalVersion", 1));

		TextAsset got = null;
		// Levels.txt reaches the entry stored as levels.txt, and the text comes from the server
		// bundle. The missing name is logged once with the assets/resources/data/ prefix.
		loader.LoadDataFromServerAssetBundle("Levels.txt", t => got = t);
		loader.LoadDataFromServerAssetBundle("missing.txt", t => got = null);
		Host.Run(0.2f);
		Assert.Equal("server level data", got.text);
		Assert.Equal(1, Logged("文件不存在：assets/resources/data/missing.txt"));

		// No bundle anywhere: caching and the load fail, and a later load still runs.
		World.New();
		UFAssetBundleLoader.SERVER_ASSETBUNDEL_PATH = "file://" + Path.Combine(Application.persistentDataPath, "none");
		loader = UFSingleton<UFAssetBundleLoader>.Instance;
		got = null;
		loader.LoadDataFromServerAssetBundle("Levels.txt", t => got = t);
		Host.Run(0.2f);
		// With neither bundle present the flag stays 0 and the callback never sets got.
		Assert.True(got == null && PlayerPrefs.GetInt("AlreadyCacheAssetbundleToLocal", 0) == 0);
		// Once the local bundle exists, a later load on the same loader returns its text even
		// though the server path still leads nowhere.
		Zip(Path.Combine(Application.dataPath, "assets/AssetBundle/Android/ab_zombie.assetsbundle"), "assets/resources/data/levels.txt", "level data");
		loader.LoadDataFromServerAssetBundle("Levels.txt", t => got = t);
		Host.Run(0.2f);
		Assert.Equal("level data", got.text);
	}

	[Fact]
	public void AudiosAreCachedByName_AndPlayedOrReportedMissing()
	{
		World.New();
		AudioManager audio = UFSingleton<AudioManager>.Instance;
		// The cache is keyed by clip name and holds exactly these two clips; the tap clip is 0.05
		// s long.
		Assert.Equal(new[] { "screenShot", "tap" }, audio.allAudios.Keys.OrderBy(k => k));
		Assert.Equal(0.05f, audio.allAudios["tap"].length, 3);
		audio.PlayAudio("tap");
		audio.PlayAudio("boom");
		// Only the known name reaches PlayOneShot; the unknown name is logged once instead.
		Assert.Equal(1, Logged("PlayOneShot tap"));
		Assert.Equal(1, Logged("音频文件不存在:boom"));
	}

	[Fact]
	public void FormAnimationsReachTheirEndValuesUnscaled_AndCallBack()
	{
		World.New();
		UIFormBase form = null;
		Host.Build(() => { form = World.Add<CanvasGroup>("Form").gameObject.AddComponent<UIFormBase>(); });
		// With timeScale at 0, any movement below can only come from unscaled time.
		Time.timeScale = 0;
		List<string> done = new List<string>();
		// Type None runs the callback at once, with no frame in between.
		UFUIAnimation.PlayAnimation(form, UIFormAnimationType.None, () => done.Add("none"), 0);
		Assert.Equal(new[] { "none" }, done);

		UFUIAnimation.PlayAnimation(form, UIFormAnimationType.Popup, () => done.Add("popup"), 0);
		// Popup starts from zero scale. At 0.2 s the scale is past half but the callback has not
		// yet run; by 0.4 s it has.
		Assert.Equal(Vector3.zero, form.transform.localScale);
		Host.Run(0.2f);
		Assert.True(form.transform.localScale.x > 0.5f && done.Count == 1);
		Host.Run(0.2f);
		UFUIAnimation.PlayAnimation(form, UIFormAnimationType.Slide, () => done.Add("slide"), 0);
		// Slide starts 600 units up, and Fade starts at alpha 0; each has its callback in done
		// after the run that follows it.
		Assert.Equal(new Vector2(0, 600), form.rect.anchoredPosition);
		Host.Run(0.6f);
		UFUIAnimation.PlayAnimation(form, UIFormAnimationType.Fade, () => done.Add("fade"), 0);
		Assert.Equal(0f, form.canvasGroup.alpha);
		Host.Run(0.8f);
		Assert.Equal(new[] { "none", "popup", "slide", "fade" }, done);
		// After opening, all three values sit at their rest states: unit scale, zero position and
		// full alpha.
		Assert.True(form.transform.localScale == Vector3.one && form.rect.anchoredPosition == Vector2.zero && form.canvasGroup.alpha == 1f);

		// A last argument of 1 plays each animation the other way. All three finish within 0.5 s
		// and end at zero scale, 600 up and alpha 0, bringing done to 4 + 3 = 7.
		UFUIAnimation.PlayAnimation(form, UIFormAnimationType.Popup, () => done.Add("popup closed"), 1);
		UFUIAnimation.PlayAnimation(form, UIFormAnimationType.Slide, () => done.Add("slide closed"), 1);
		UFUIAnimation.PlayAnimation(form, UIFormAnimationType.Fade, () => done.Add("fade closed"), 1);
		Host.Run(0.5f);
		Assert.Equal(7, done.Count);
		Assert.True(form.transform.localScale == Vector3.zero && form.rect.anchoredPosition == new Vector2(0, 600) && form.canvasGroup.alpha == 0f);
	}

	[Fact]
	public void UiToolsFindShowHideAndDestroyChildren_AdjustToTheNotch_AndKeepObjectsAcrossLoads()
	{
		World.New();
		IPhoneDeviceType[] types = new[] { 2048, 1334, 2436 }.Select(w =>
		{
			// Each size is set just before asking, so 2048x1536, 1334x750 and 2436x1125 must give
			// iPad, iPhone and iPhoneX in that order.
			Host.SetScreen(w, w == 2048 ? 1536 : w == 1334 ? 750 : 1125);
			return UFUnityTools.GetDeviceType();
		}).ToArray();
		Assert.Equal(new[] { IPhoneDeviceType.IPad, IPhoneDeviceType.IPhone, IPhoneDeviceType.IPhoneX }, types);
		// The screen is still 2436x1125 from the last size set, so the panel is inset 90 on the
		// left and right and not at all vertically.
		RectTransform notched = World.Add<AdjustPanel>("Panel").GetComponent<RectTransform>();
		Assert.Equal(new Vector2(90, 0), notched.offsetMin);
		Assert.Equal(new Vector2(-90, 0), notched.offsetMax);
		IPhoneXAdjust up = null;
		Host.Build(() => { up = World.Add<IPhoneXAdjust>("Up"); up.direction = AdjustDirection.Up; up.GetComponent<RectTransform>().anchoredPosition = new Vector2(5, 5); });
		// An Up adjust moves y from 5 to -40, down by 45, and leaves x alone.
		Assert.Equal(new Vector2(5, -40), up.GetComponent<RectTransform>().anchoredPosition);
		Host.SetScreen(1920, 1080);
		// At 1920x1080 the panel gets no inset.
		Assert.Equal(Vector2.zero, World.Add<AdjustPanel>("Plain").GetComponent<RectTransform>().offsetMax);

		World.Add<RectTransform>("RootCanvas").sizeDelta = new Vector2(1280, 720);
		// The expected value fits scaling 1920x1080 to the 1280x720 canvas and centring: (1920,
		// 540) becomes (1280 - 640, 360 - 360) = (640, 0).
		Assert.Equal(new Vector3(640, 0, 0), UFUnityTools.ScreenToUIPosition(new Vector3(1920, 540, 0)));

		Transform root = new GameObject("Root").transform;
		Image image = UITools.CreateImage(new Vector2(10, 20), Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
		UITools.SetParent(image.transform, root);
		new GameObject("Hidden").transform.SetParent(root);
		root.Find("Hidden").gameObject.SetActive(false);
		// The search finds an inactive child by parent and child name, and returns null when the
		// parent does not exist.
		Assert.NotNull(UFUnityTools.FindHiddenGameObject("Root", "Hidden"));
		Assert.Null(UFUnityTools.FindHiddenGameObject("Nowhere", "Hidden"));
		UITools.SetChildImageState(root, false);
		UITools.SetChildImageColor(root, Color.black);
		// The image helpers disable the image and blacken it but keep the 10x20 size given to
		// CreateImage.
		Assert.True(!image.enabled && image.color.r == 0 && image.GetComponent<RectTransform>().sizeDelta == new Vector2(10, 20));
		// The object-state helper switches inactive children back on too.
		UFUnityTools.SetChildObjectState(root, true);
		Assert.True(root.Find("Hidden").gameObject.activeSelf);
		UFUnityTools.DestroyAllChildObject(root);
		// Unity destroys objects at the end of the frame, so the child count is checked only after
		// a step.
		Host.Step();
		Assert.Equal(0, root.childCount);

		string dir = Path.Combine(Application.persistentDataPath, "texts");
		UFUnityTools.GenerateTextFile("hello", dir, "a.txt");
		Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "a.txt")));
		Assert.Equal(Application.streamingAssetsPath, UFUnityTools.GetStreamingDataPath());
		Quaternion q = UFUnityTools.GetQuaternionByAxisAndAngle(new Vector3(0, 0, 1), 90);
		// A 90 degree turn about the z axis shows up as 90 in the z Euler angle.
		Assert.Equal(90f, q.eulerAngles.z, 3);

		RectTransform content = null;
		GameObject target = null;
		Host.AddScene("A", () =>
		{
			ScrollViewScript scroll = World.Add<ScrollViewScript>("Scroll");
			scroll.rectContent = content = World.Add<RectTransform>("Content");
			scroll.min = -100;
			scroll.max = 100;
			ScrollViewMap map = scroll.gameObject.AddComponent<ScrollViewMap>();
			map.rectContent = content;
			map.maxX = 50;
			target = new GameObject("Target");
			target.SetActive(false);
			World.Add<UIButtonActivate>("Button").target = target;
			World.Add<DontDestroyOnLoad>("Kept");
			World.Add<ScriptsContainer>("Scripts");
		});
		Host.AddScene("B", () => { });
		Host.LoadScene(0);
		// The content is placed beyond both limits, and after the click and one frame it reads
		// (50, 100, 3): x clamped by the map's maxX, y by the scroll's max, z untouched.
		content.localPosition = new Vector3(80, 500, 3);
		GameObject.Find("Button").SendMessage("OnClick");
		Host.Step();
		Assert.Equal(new Vector3(50, 100, 3), content.localPosition);
		Assert.True(target.activeSelf);
		// After B loads, the two objects marked to survive remain and the scroll view from A is
		// gone.
		Host.LoadScene(1);
		Assert.True(GameObject.Find("Kept") != null && GameObject.Find("Scripts") != null && GameObject.Find("Scroll") == null);
	}

	[Fact]
	public void TextFormats_NumberLists_AndIllegalCharacters()
	{
		// The culture is fixed so that the currency symbol and group separators are known.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Assert.Equal("$1,234,567", UFTextTools.GetCurrencyFormat(1234567));
		Assert.Equal("1,234", UFTextTools.GetCurrencyFormatWithoutSymbol(1234));
		// 3661 s is 1 h 1 min 1 s; 90061 s gives 25 hours, so hours are not wrapped at 24.
		Assert.Equal("01:01:01", UFTextTools.GetTimeFormat(3661));
		Assert.Equal("25:01:01", UFTextTools.GetTimeFormat(90061));
		// The trailing separator adds no element.
		Assert.Equal(new[] { 1, 2, 3 }, UFTextTools.GetIntArrayFromString("1,2,3,", ','));
		Assert.Equal(new[] { 1.5f, 2f }, UFTextTools.GetFloatArrayFromString("1.5;2", ';'));
		// Letters, digits, the hyphen and CJK characters pass; a brace or a space is reported
		// through the out parameter.
		Assert.False(UFTextTools.ContainsIllegalChar("Ab-9中文", out char ch));
		Assert.True(UFTextTools.ContainsIllegalChar("ab{", out ch) && ch == '{');
		Assert.True(UFTextTools.ContainsIllegalChar("a b", out ch) && ch == ' ');
	}

	[Fact]
	public void Rounding_Sorts_Percent_Divisors_AngleClamp_AndArrays()
	{
		World.New();
		Assert.Equal(3.14f, MathTools.RoundToPoint(3.14159f, 2));
		// A negative digit count leaves the value as it was.
		Assert.Equal(-2.567f, MathTools.RoundToPoint(-2.567f, -1));
		// Each input, a single value, repeated values and a descending run, goes through sort
		// types 1 to 3 and QuickSortNoRev, and each must match the ascending order.
		foreach (int[] input in new[] { new[] { 4 }, new[] { 3, 1, 3, 1, 3 }, new[] { 9, 7, 5, 3, 1, 0 } })
		{
			int[] expected = input.OrderBy(x => x).ToArray();
			for (int type = 1; type <= 4; type++)
			{
				int[] a = (int[])input.Clone();
				if (type == 4) MathTools.QuickSortNoRev(a); else MathTools.Sort(a, type);
				Assert.Equal(expected, a);
			}
		}
		// Fifty draws: a 100 percent chance is always true and 0 percent never.
		Assert.True(Enumerable.Range(0, 50).All(i => MathTools.GetResultByPercent(100) && !MathTools.GetResultByPercent(0)));
		// Multiples of the divisor: 17 gives 15, -17 gives -15 and -12.5 gives -10, so
		// FloatToIntByDivisor moves toward zero, while the floor version takes -3 down to -5.
		Assert.Equal(new[] { 15, -15, -10, -5 }, new[] { MathTools.FloatToIntByDivisor(17, 5), MathTools.FloatToIntByDivisor(-17, 5), MathTools.FloatToIntByDivisor(-12.5f, 5), MathTools.FloorToIntByDivisor(-3, 5) });
		// Angles come into range by whole turns: 270 - 360 = -90 and -200 + 360 = 160; 45 is
		// already inside.
		Assert.Equal(new[] { -90f, 160f, 45f }, new[] { MathTools.ClampAngleBetweenTwo(270, -180, 180), MathTools.ClampAngleBetweenTwo(-200, -180, 180), MathTools.ClampAngleBetweenTwo(45, -180, 180) });
		// GetArray(3, 4) is 4 consecutive values from 3, and the random array holds 5 through 10
		// once each.
		Assert.Equal(new[] { 3, 4, 5, 6 }, MathTools.GetArray(3, 4));
		Assert.Equal(Enumerable.Range(5, 6), MathTools.GetNoRepeatRandomArray(5, 6).OrderBy(x => x));
	}

	[Fact]
	public void DebugLogs_TaskTiming_PointInEnabledColliders_AndJointLimitsByBodyPart()
	{
		World.New();
		DebugTools.Log("a", 1);
		DebugTools.Log("Tag", "msg");
		DebugTools.CustomDebug(new[] { 1, 2 });
		DebugTools.CustomDebug(new[,] { { 1, 2 }, { 3, 4 } });
		// The log starts empty after World.New. Two values are joined by three spaces, a tag is
		// coloured cyan, and array items end in two spaces, with one newline per row of a 2D
		// array.
		Assert.Equal(new[] { "a   1   ", "<color=cyan>Tag</color> : msg", "1  2  ", "1  2  \n3  4  \n" }, Host.Log);
		UFProfiler.StartTask("load");
		Host.Run(0.5f);
		UFProfiler.EndTask("load");
		// Half a second between start and end of a task logs its name with 0.5.
		Assert.Equal(1, Logged("Profiler</color> : load - 0.5"));

		// Only the collider marked enable counts: a point inside the other one is not a hit, and
		// once the enabled one is destroyed, a step later, nothing is hit.
		CustomCollider on = World.Add<CustomCollider>("On"), off = World.Add<CustomCollider>("Off");
		on.enable = true;
		on.colliderRect = new Rect(0, 0, 10, 10);
		off.colliderRect = new Rect(20, 0, 10, 10);
		Assert.True(CustomPhysics.CheckCollision(new Vector2(5, 5)));
		Assert.False(CustomPhysics.CheckCollision(new Vector2(25, 5)));
		UnityEngine.Object.Destroy(on.gameObject);
		Host.Step();
		Assert.False(CustomPhysics.CheckCollision(new Vector2(5, 5)));

		Transform body = new GameObject("Body").transform;
		Rigidbody2D spine = World.Add<Rigidbody2D>("spine", body);
		spine.transform.eulerAngles = new Vector3(0, 0, 20);
		// Each call adds a new joint under body, at 50 degrees with jointAngle 10 and connected to
		// the spine at 20 degrees; only the part name changes, so the expected limits differ by
		// body part alone.
		float[] Limits(string part)
		{
			HingeJoint2D joint = World.Add<HingeJoint2D>(part, body);
			joint.transform.eulerAngles = new Vector3(0, 0, 50);
			joint.jointAngle = 10;
			joint.connectedBody = spine;
			return SPostureData.GetAngleLimits(joint.transform);
		}
		Assert.Equal(new[] { -105f, 45f }, Limits("leg_A"));
		Assert.Equal(new[] { 20f, 45f }, Limits("foot_B"));
		Assert.Equal(new[] { 40f, 40f }, Limits("tail"));
		// The unrecognised part gets equal limits and one log line.
		Assert.Equal(1, Logged("未识别的部位=>tail"));
		// Mirroring the body in x changes the limits: leg_B gets -175 and 35.
		body.localScale = new Vector3(-1, 1, 1);
		Assert.Equal(new[] { -175f, 35f }, Limits("leg_B"));
	}
}
