/*
 * Drives gameplay components through the test host: map creation and reset, the play and end
 * forms, screenshots, and three trap devices. Most tests build a scene with Host.Build and advance
 * frames with Host.Step. They steer the game with UFEventCenter broadcasts such as OnGameStart,
 * OnGameReset, OnGameReplay and OnGameEnd. They then check transforms, active flags, velocities or
 * Host.Log lines. Several checks need a Step after a broadcast, because the reaction is expected
 * only on the next frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Makes a bare GameObject, parented only when a parent is given, so tests can lay out the
	/// child paths that components look up by name.
	/// </summary>
	static GameObject Node(string name, Transform parent = null) { GameObject go = new GameObject(name); if (parent != null) go.transform.SetParent(parent); return go; }
	/// <summary>
	/// Counts log lines that contain the text rather than equal it, so a line carrying extra detail
	/// still counts.
	/// </summary>
	static int Logged(string s) { return Host.Log.Count(m => m.Contains(s)); }

	[Fact]
	public void TheSelectedMapIsCreatedAtTheOrigin_TheCameraSetOverIt_AndResetRespawnsFreshCopies()
	{
		World.New();
		// The asset's root sits at (7,7,0), away from the origin, so the later check on the live
		// copy shows that its position is set on creation rather than copied.
		GameObject map = Host.Asset(() =>
		{
			GameObject root = Node("Map1");
			root.transform.position = new Vector3(7, 7, 0);
			MapConfigScript config = root.AddComponent<MapConfigScript>();
			Node("Center", root.transform).transform.localPosition = new Vector3(5, 3, 0);
			GameObject trap = Node("Trap", root.transform);
			trap.transform.localPosition = new Vector3(1, 1, 0);
			trap.transform.localScale = new Vector3(2, 2, 1);
			config.respawnObjs = new[] { trap };
			return root;
		});
		// Index 1 picks the real map; the null in slot 0 is not the one chosen.
		BadLogic.nameMap = 1;
		Camera camera = null;
		Host.Build(() =>
		{
			camera = World.Add<Camera>("Main Camera");
			camera.transform.position = new Vector3(0, 0, -10);
			MapManager manager = World.Add<MapManager>("MapManager");
			manager.Maps = new[] { null, map };
			manager.cameraEffect = camera.gameObject.AddComponent<CameraEffectBeforeGame>();
		});
		Host.Step();
		Transform live = GameObject.Find("Map1(Clone)").transform;
		Assert.Equal(Vector3.zero, live.position);
		// The Center child at local (5,3,0) becomes world (5,3,0) once the root is at the origin.
		// The camera takes that x and y and keeps its own z of -10.
		Assert.Equal(new Vector3(5, 3, -10), camera.transform.position);
		Assert.Equal(35f, camera.orthographicSize);

		// Moving the live trap stands for play changing it; reset must replace it rather than move
		// it back.
		GameObject played = live.Find("Trap").gameObject;
		played.transform.position = new Vector3(30, -4, 0);
		UFEventCenter.BroadCast(UFGameEvent.OnGameReset);
		Host.Step();
		// Engine equality makes a destroyed object compare equal to null, so this shows the played
		// trap was destroyed.
		Assert.True(played == null);
		Transform fresh = live.Find("Trap");
		Assert.True(fresh.gameObject.activeSelf);
		Assert.Equal(new Vector3(1, 1, 0), fresh.localPosition);
		Assert.Equal(new Vector3(2, 2, 1), fresh.localScale);
		// Child 1 is the fresh active Trap, and child 2 is not an active Trap.
		Assert.Equal(new[] { true, false }, new[] { live.GetChild(1), live.GetChild(2) }.Select(t => t.gameObject.activeSelf && t.name == "Trap"));
		// The asset still has only Center and Trap, so respawning works on the live copy and
		// leaves the source untouched.
		Assert.Equal(2, map.transform.childCount);
	}

	[Fact]
	public void PlayFormOpensAndClosesTheSelectPage_Zooms_AndRestoresOnResetAndReplay()
	{
		World.New();
		GamePlayForm form = null;
		// Zoom, Start and OpenSelect sit under the form, while ZoomDone stays outside it, so it
		// can still be pressed while zoom hides the form.
		Host.Build(() =>
		{
			form = World.Add<GamePlayForm>("GamePlayForm");
			form.selectPage = Node("SelectPage");
			form.selectPage.SetActive(false);
			form.zoomButton = World.Add<Button>("Zoom", form.transform);
			form.zoomDoneButton = World.Add<Button>("ZoomDone");
			form.startButton = World.Add<Button>("Start", form.transform);
			form.openSelectButton = World.Add<Button>("OpenSelect", form.transform);
			form.closeSelectButton = World.Add<Button>("CloseSelect", form.selectPage.transform);
		});
		bool entered = false;
		UFEventCenter.AddListener(UFGameEvent.OnEnterSelectPage, () => entered = true);
		form.openSelectButton.onClick.Invoke();
		Assert.True(form.selectPage.activeSelf && entered);
		form.closeSelectButton.onClick.Invoke();
		Assert.False(form.selectPage.activeSelf);
		// After reopening the page, a valid selection closes it as well, not only the close
		// button.
		form.openSelectButton.onClick.Invoke();
		UFEventCenter.BroadCast(UFGameEvent.OnSelectValid);
		Assert.False(form.selectPage.activeSelf);

		form.zoomButton.onClick.Invoke();
		Assert.False(form.gameObject.activeSelf);
		form.zoomDoneButton.onClick.Invoke();
		Assert.True(form.gameObject.activeSelf);

		// Pressing start hides the select button. Reset must then undo that, the zoom, and a Start
		// button hidden from outside.
		UFEventCenter.BroadCast(UFGameEvent.OnStartPressed);
		Assert.False(form.openSelectButton.gameObject.activeSelf);
		form.zoomButton.onClick.Invoke();
		form.startButton.gameObject.SetActive(false);
		UFEventCenter.BroadCast(UFGameEvent.OnGameReset);
		Assert.True(form.gameObject.activeSelf && form.startButton.gameObject.activeSelf && form.zoomButton.gameObject.activeSelf && form.openSelectButton.gameObject.activeSelf);
		// Replay also brings back the select button that start hid.
		UFEventCenter.BroadCast(UFGameEvent.OnStartPressed);
		UFEventCenter.BroadCast(UFGameEvent.OnGameReplay);
		Assert.True(form.openSelectButton.gameObject.activeSelf);
	}

	/// <summary>
	/// Builds the end form with a player, a mission panel and an x-ray container. The container
	/// holds Head, Arm and Leg, each with Normal and Injure children; their state is expected to
	/// follow the player's collisionInfo.
	/// </summary>
	static GameEndForm BuildEndForm(out MissionManager mission)
	{
		GameEndForm form = null;
		MissionManager m = null;
		Host.Build(() =>
		{
			World.Add<PlayerControlManager>("Player");
			m = World.Add<MissionManager>("Missions");
			m.missionPanel = Node("MissionPanel");
			m.missionPanel.SetActive(false);
			form = World.Add<GameEndForm>("GameEndForm");
			form.mission = m;
			form.screenShot = World.Add<Image>("ScreenShot", form.transform);
			// The picture starts 400 wide and 100 high; the width is kept when a shot arrives, and
			// only the height is expected to change.
			form.screenShot.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
			form.xrayCont = Node("Xray", form.transform).transform;
			foreach (string part in new[] { "Head", "Arm", "Leg" })
			{
				Transform p = Node(part, form.xrayCont).transform;
				Node("Normal", p);
				Node("Injure", p);
			}
		});
		mission = m;
		return form;
	}

	/// <summary>
	/// A part counts as injured only when Injure is shown and Normal is hidden at the same time.
	/// </summary>
	static bool Injured(GameEndForm form, string part) { return form.xrayCont.Find(part + "/Injure").gameObject.activeSelf && !form.xrayCont.Find(part + "/Normal").gameObject.activeSelf; }

	[Fact]
	public void EndFormShowsOnGameEnd_WithMissionScreenshotAndInjuredXrayParts_AndHidesOnReplay()
	{
		World.New();
		GameEndForm form = BuildEndForm(out MissionManager mission);
		Assert.False(form.xrayCont.gameObject.activeSelf);
		// One Step starts the components. The mission panel is then hidden again, so the later
		// check shows that OnGameEnd is what opens it.
		Host.Step();
		mission.missionPanel.SetActive(false);
		// Takes a screenshot without saving it; the following Step lets it complete before the
		// game ends.
		UFSingleton<ScreenShotAndSave>.Instance.ScreenShot(Vector2.zero, false);
		Host.Step();
		PlayerControlManager.Instance.collisionInfo["Head"] = 2;
		// Tail matches no x-ray child, so it must be ignored without error.
		PlayerControlManager.Instance.collisionInfo["Tail"] = 1;
		UFEventCenter.BroadCast(UFGameEvent.OnGameEnd);
		Assert.True(form.xrayCont.gameObject.activeSelf && mission.missionPanel.activeSelf);
		Assert.True(form.screenShot.gameObject.activeSelf);
		Assert.Same(UFSingleton<ScreenShotAndSave>.Instance.lastScreenShot, form.screenShot.sprite);
		// 240 keeps the proportions of the 640 by 384 shots checked in the screenshot test: 400 ×
		// 384 / 640 = 240.
		Assert.Equal(new Vector2(400, 240), form.screenShot.GetComponent<RectTransform>().sizeDelta);
		Assert.True(Injured(form, "Head"));
		Assert.False(Injured(form, "Arm") || Injured(form, "Leg"));

		UFEventCenter.BroadCast(UFGameEvent.OnGameReplay);
		Assert.False(form.xrayCont.gameObject.activeSelf || form.screenShot.gameObject.activeSelf);
		form.screenShot.sprite = null;
		// T takes a new shot, and the form picks it up on the next frame even after replay.
		Host.PressKey(KeyCode.T);
		Host.Step();
		Assert.Same(UFSingleton<ScreenShotAndSave>.Instance.lastScreenShot, form.screenShot.sprite);

		// The next round: a part hit before is normal again.
		PlayerControlManager.Instance.collisionInfo.Clear();
		PlayerControlManager.Instance.collisionInfo["Leg"] = 1;
		UFEventCenter.BroadCast(UFGameEvent.OnGameEnd);
		Assert.False(Injured(form, "Head"));
		Assert.True(Injured(form, "Leg"));
	}

	[Fact]
	public void EndFormWithoutAScreenshotHidesThePicture()
	{
		World.New();
		GameEndForm form = BuildEndForm(out MissionManager mission);
		// No screenshot was taken in this world, so the picture is hidden while the x-ray still
		// shows.
		UFEventCenter.BroadCast(UFGameEvent.OnGameEnd);
		Assert.True(form.xrayCont.gameObject.activeSelf);
		Assert.False(form.screenShot.gameObject.activeSelf);
	}

	[Fact]
	public void ScreenshotsAreAThirdOfTheScreenWide_AndSavedUnderNamesThatCountUp()
	{
		World.New();
		List<string> names = new List<string>();
		ScreenShotAndSave shots = UFSingleton<ScreenShotAndSave>.Instance;
		for (int i = 0; i < 3; i++)
		{
			// Passing true asks for the shot to be saved; each saved file's name reaches the
			// callback.
			shots.ScreenShot(Vector2.zero, true, n => names.Add(n));
			Host.Step();
		}
		shots.ScreenShot(Vector2.zero, false, n => names.Add(n));
		// The unsaved shot's callback has not run yet, which shows that shots complete on a later
		// frame.
		Assert.Empty(names.Skip(3));
		Host.Step();
		// Names count up from a plain ScreenShot.png to (1) and (2); the unsaved shot reports an
		// empty name.
		Assert.Equal(new[] { "ScreenShot.png", "ScreenShot(1).png", "ScreenShot(2).png", "" }, names);
		Assert.Equal(new Rect(0, 0, 640, 384).width, shots.lastScreenShot.rect.width);
		Assert.Equal(384, shots.texture.height);
		// Reads the second saved file back from the ScreenShots folder under streaming assets and
		// checks its first four header bytes.
		byte[] png = File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "ScreenShots", "ScreenShot(1).png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
	}

	[Fact]
	public void ArrowLauncherFiresOncePerReset_AndArrowsTiltOnHitsOtherThanThePlayer()
	{
		World.New();
		Collider2D body = null;
		Device_ArrowLauncher launcher = null;
		Host.Build(() =>
		{
			GameObject go = Node("Launcher");
			go.transform.position = new Vector3(10, 0, 0);
			Transform spawn = Node("Spawn", go.transform).transform;
			spawn.localPosition = new Vector3(0, 2, 0);
			spawn.eulerAngles = new Vector3(0, 0, 90);
			// The spawn point sits 2 above the launcher, turned 90 degrees. The spine collider is
			// tagged Body, the tag the trigger reacts to.
			Node("Trigger", go.transform).AddComponent<ArrowLauncher_Trigger>().gameObject.AddComponent<BoxCollider2D>();
			launcher = go.AddComponent<Device_ArrowLauncher>();
			body = World.Add<BoxCollider2D>("Spine");
			body.tag = "Body";
		});
		Host.Step();
		GameObject trigger = launcher.transform.Find("Trigger").gameObject;
		trigger.SendMessage("OnTriggerEnter2D", body);
		Host.Step();
		// A second entry before any reset must not fire again: one arrow per reset.
		trigger.SendMessage("OnTriggerEnter2D", body);
		Host.Step();
		Arrow[] arrows = Host.Objects.Select(o => o.GetComponent<Arrow>()).Where(a => a != null).ToArray();
		Arrow arrow = Assert.Single(arrows);
		// The spawn lands at world (10,2,0), the launcher's (10,0,0) plus the spawn's local
		// (0,2,0). The arrow flies along +x with no vertical speed.
		Assert.Equal(new Vector3(10, 2, 0), arrow.transform.position);
		Assert.True(arrow.GetComponent<Rigidbody2D>().velocity.x > 0 && Mathf.Abs(arrow.GetComponent<Rigidbody2D>().velocity.y) < 1e-3f);

		GameObject player = Node("Player");
		player.tag = "Player";
		Collider2D playerCollider = player.AddComponent<BoxCollider2D>();
		// Hitting the Player-tagged object leaves the arrow at its starting 90 degrees.
		arrow.SendMessage("OnCollisionEnter2D", new Collision2D(playerCollider));
		Assert.Equal(90f, arrow.transform.eulerAngles.z, 3);
		arrow.SendMessage("OnCollisionEnter2D", new Collision2D(World.Add<BoxCollider2D>("Wall")));
		// Maps the change from 90 degrees into the range -180 to 180, so a wrap past 360 reads as
		// a small tilt. A z of 88 gives (88 - 90 + 540) % 360 - 180 = -2.
		float tilt = (arrow.transform.eulerAngles.z - 90f + 540f) % 360f - 180f;
		Assert.InRange(tilt, -5f, 4f);

		UFEventCenter.BroadCast(UFGameEvent.OnGameReset);
		Host.Step();
		// Reset destroys the fired arrow; the following steps check that the launcher is armed
		// again.
		Assert.True(arrow == null);
		// A collider not tagged Body must not fire. The body then fires one arrow and T fires
		// another, two in all.
		trigger.SendMessage("OnTriggerEnter2D", World.Add<BoxCollider2D>("NotABody"));
		Host.Step();
		trigger.SendMessage("OnTriggerEnter2D", body);
		Host.PressKey(KeyCode.T);
		Host.Step();
		Host.Step();
		Assert.Equal(2, Host.Objects.Count(o => o.GetComponent<Arrow>() != null));
	}

	[Fact]
	public void PendulumHoldsItsBallUntilStart_RestoresItOnResetAndReplay_AndTurnsItAlongTheChain()
	{
		World.New();
		Device_Pendulum pendulum = null, loose = null;
		Host.Build(() =>
		{
			// The two pendulums differ only in initIsKinm; the loose one's ball is also expected
			// to be free after OnGameStart.
			foreach (bool kinematic in new[] { true, false })
			{
				GameObject go = Node("Pendulum");
				Node("Point", go.transform);
				Node("Ball", go.transform).AddComponent<Rigidbody2D>().transform.localPosition = new Vector3(0, -2, 0);
				Device_Pendulum p = go.AddComponent<Device_Pendulum>();
				p.initIsKinm = kinematic;
				p.mass = 3;
				if (kinematic) pendulum = p; else loose = p;
			}
		});
		Host.Step();
		Rigidbody2D ball = pendulum.transform.Find("Ball").GetComponent<Rigidbody2D>();
		Assert.True(ball.isKinematic);
		// Hanging straight below the Point, the ball's angle is 0.
		Assert.Equal(0f, ball.transform.eulerAngles.z, 1);
		UFEventCenter.BroadCast(UFGameEvent.OnGameStart);
		Assert.False(ball.isKinematic);
		Assert.False(loose.transform.Find("Ball").GetComponent<Rigidbody2D>().isKinematic);

		ball.transform.position = new Vector3(-1, -1, 0);
		ball.velocity = new Vector2(3, 1);
		Host.Step();
		// The ball turns to face along the chain. Seen from the Point at the origin, direction
		// (-1,-1) gives 315 degrees (that is, -45), and (1,-1) gives 45.
		Assert.Equal(315f, ball.transform.eulerAngles.z, 2);
		ball.transform.position = new Vector3(1, -1, 0);
		Host.Step();
		Assert.Equal(45f, ball.transform.eulerAngles.z, 2);
		UFEventCenter.BroadCast(UFGameEvent.OnGameReset);
		Assert.True(ball.isKinematic);
		// Reset puts the ball back at its start, (0,-2,0), held and with no velocity.
		Assert.Equal(new Vector3(0, -2, 0), ball.transform.position);
		Assert.Equal(Vector2.zero, ball.velocity);
		UFEventCenter.BroadCast(UFGameEvent.OnGameStart);
		ball.transform.position = Vector3.zero;
		// Replay restores the ball the same way reset does.
		UFEventCenter.BroadCast(UFGameEvent.OnGameReplay);
		Assert.True(ball.isKinematic && ball.transform.position == new Vector3(0, -2, 0));
	}

	[Fact]
	public void DancePadPushesTheBodysPlayer_AndTheSpringPlaysOnHitsAndT()
	{
		World.New();
		Device_Dance pad = null;
		SpringScript spring = null;
		Collider2D body = null;
		Host.Build(() =>
		{
			pad = World.Add<Device_Dance>("DancePad");
			GameObject player = Node("Player");
			player.AddComponent<Rigidbody2D>();
			player.AddComponent<PlayerMovement>();
			body = World.Add<BoxCollider2D>("Spine", player.transform);
			body.tag = "Body";
			spring = World.Add<SpringScript>("Spring");
			spring.anim = spring.gameObject.AddComponent<Animator>();
		});
		// The pad pushes the Rigidbody2D on the body's parent straight up.
		pad.SendMessage("OnCollisionEnter2D", new Collision2D(body));
		Rigidbody2D rb = body.transform.parent.GetComponent<Rigidbody2D>();
		Assert.True(rb.velocity.y > 0 && rb.velocity.x == 0);
		// A collider not tagged Body leaves the velocity as the first push set it, 0.02 upward.
		pad.SendMessage("OnCollisionEnter2D", new Collision2D(World.Add<BoxCollider2D>("Box")));
		Assert.Equal(0.02f, rb.velocity.y, 4);

		// The spring plays once for the body hit and once for T, giving two log lines.
		spring.SendMessage("OnCollisionEnter2D", new Collision2D(body));
		Host.PressKey(KeyCode.T);
		Host.Step();
		Assert.Equal(2, Logged("Spring SetTrigger Play"));
	}
}
