/*
 * Drives the end-of-game panel through events. It stays hidden until OnGameEnd. It then shows the
 * mission summary and the last screenshot, plus an x-ray diagram marking each body part recorded
 * in the player's collision info. OnGameReplay hides it again. Listeners added in Awake are
 * removed in OnDestroy with the same event and handler pairs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndForm : MonoBehaviour
{
	private void Awake()
	{
		UFEventCenter.AddListener(UFGameEvent.OnGameEnd, new UFEventCenter.UFEventDeliver(this.ShowForm));
		UFEventCenter.AddListener(UFGameEvent.OnGameReplay, new UFEventCenter.UFEventDeliver(this.CloseForm));
		// Starts hidden until ShowForm runs on OnGameEnd.
		UFUnityTools.SetChildObjectState(base.transform, false);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.T))
		{
			this.screenShot.sprite = UFSingleton<ScreenShotAndSave>.Instance.lastScreenShot;
		}
	}

	private void Start()
	{
		if (this.mission != null)
		{
			this.mission.ShowMission();
		}
	}

	private void OnDestroy()
	{
		Debug.Log("RemoveListener");
		UFEventCenter.RemoveListener(UFGameEvent.OnGameEnd, new UFEventCenter.UFEventDeliver(this.ShowForm));
		UFEventCenter.RemoveListener(UFGameEvent.OnGameReplay, new UFEventCenter.UFEventDeliver(this.CloseForm));
	}

	
	public void ShowForm()
	{
		UFUnityTools.SetChildObjectState(base.transform, true);
		this.mission.showMissionOnEndGame();
		if (UFSingleton<ScreenShotAndSave>.Instance.lastScreenShot != null)
		{
			this.screenShot.gameObject.SetActive(true);
			this.screenShot.sprite = UFSingleton<ScreenShotAndSave>.Instance.lastScreenShot;
			// Keeps the image's current width and derives height from the screenshot's aspect
			// ratio, e.g. a 1920x1080 shot gives aspect 1.78, so a 400-wide image gets height 225.
			float aspect = UFSingleton<ScreenShotAndSave>.Instance.lastScreenShot.rect.width / UFSingleton<ScreenShotAndSave>.Instance.lastScreenShot.rect.height;
			this.screenShot.GetComponent<RectTransform>().sizeDelta = new Vector2(this.screenShot.GetComponent<RectTransform>().sizeDelta.x, this.screenShot.GetComponent<RectTransform>().sizeDelta.x / aspect);
		}
		else
		{
			this.screenShot.gameObject.SetActive(false);
		}
		// Every part is reset to Normal first so injuries from an earlier round don't linger; only
		// parts named in collisionInfo's keys are then switched to Injure.
		this.ShowNormal();
		foreach (string partName in PlayerControlManager.Instance.collisionInfo.Keys)
		{
			this.ShowXrayPart(partName);
		}
	}

	private void ShowNormal()
	{
		for (int i = 0; i < this.xrayCont.childCount; i++)
		{
			this.xrayCont.GetChild(i).Find("Normal").gameObject.SetActive(true);
			this.xrayCont.GetChild(i).Find("Injure").gameObject.SetActive(false);
		}
	}

	
	/// <summary>
	/// Matches children of xrayCont by object name; a name with no matching child changes nothing.
	/// </summary>
	private void ShowXrayPart(string _name)
	{
		for (int i = 0; i < this.xrayCont.childCount; i++)
		{
			if (this.xrayCont.GetChild(i).name == _name)
			{
				this.xrayCont.GetChild(i).Find("Injure").gameObject.SetActive(true);
				this.xrayCont.GetChild(i).Find("Normal").gameObject.SetActive(false);
			}
		}
	}

	
	public void CloseForm()
	{
		UFUnityTools.SetChildObjectState(base.transform, false);
	}

	
	public MissionManager mission;

	
	public Image screenShot;

	public Transform xrayCont;
}
