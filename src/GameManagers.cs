/*
 * Holds the scene components and small static holders of game state. GUIManager,
 * PlayerControlManager and VehiclesManager publish themselves in a static Instance from Awake, so
 * Instance is null until that Awake has run and then refers to the latest one awakened.
 * DataManager reads PlayerPrefs on every property read, so nothing is cached between reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin label of a scene. Instance is null in scenes without one.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public static GUIManager Instance;

	public Text textCoin;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		this.UpdateTextCoin();
	}

	public void UpdateTextCoin()
	{
		// Shows CoinManager.coin as it is at this call, so it has to be called again after the
		// coins change; textCoin must be assigned before Start, as Scenes does.
		this.textCoin.text = CoinManager.coin.ToString();
	}
}

/// <summary>
/// Saved progress, read from PlayerPrefs.
/// </summary>
public class DataManager
{
	public static DataManager Instance = new DataManager();

	/// <summary>
	/// Each property reads PlayerPrefs anew and gives 0 when the key was never saved.
	/// </summary>
	public int intCheckForAds { get { return PlayerPrefs.GetInt("intCheckForAds", 0); } }

	public int Missions { get { return PlayerPrefs.GetInt("Missions", 0); } }

	public int Maps { get { return PlayerPrefs.GetInt("Maps", 0); } }

	/// <summary>
	/// The stored key is "Vehicleown", not the property name.
	/// </summary>
	public int Vehicle { get { return PlayerPrefs.GetInt("Vehicleown", 0); } }

	public int X2Coins { get { return PlayerPrefs.GetInt("X2Coins", 0); } }
}

public class BadLogic
{
	/// <summary>
	/// The selected map index.
	/// </summary>
	public static int nameMap;
}

public class PlayerControlManager : MonoBehaviour
{
	public static PlayerControlManager Instance;

	/// <summary>
	/// Body part name to the number of hits it took this game.
	/// </summary>
	public Dictionary<string, int> collisionInfo = new Dictionary<string, int>();

	public int postureIndex;

	private void Awake()
	{
		Instance = this;
	}

	public void SetPostureIndex(int index)
	{
		this.postureIndex = index;
	}
}

public class VehiclesManager : MonoBehaviour
{
	public static VehiclesManager Instance;

	public int nextPosture;

	private void Awake()
	{
		Instance = this;
	}

	public void SetNextPosture(int index)
	{
		this.nextPosture = index;
	}
}

public class PlayerMovement : MonoBehaviour
{
	public void AddVerticalForce()
	{
		// Needs a Rigidbody2D on the same object; the force is the eject direction scaled by
		// PLAYER_EJECT_COEF.
		GetComponent<Rigidbody2D>().AddForce(GameData.PLAYER_EJECT_DIRECTION * GameData.PLAYER_EJECT_COEF);
	}
}

public class CameraEffectBeforeGame : MonoBehaviour
{
	/// <summary>
	/// Puts the camera over the map's centre with the map's orthographic size.
	/// </summary>
	public void setInfo(Vector3 center, float size)
	{
		// Only x and y follow the centre; z is kept so the camera's depth does not change.
		transform.position = new Vector3(center.x, center.y, transform.position.z);
		GetComponent<Camera>().orthographicSize = size;
	}
}

public class MissionManager : MonoBehaviour
{
	public GameObject missionPanel;

	public void ShowMission()
	{
		this.missionPanel.SetActive(true);
	}

	public void showMissionOnEndGame()
	{
		this.ShowMission();
	}
}

public class SoundMusicManager : MonoBehaviour
{
	public AudioSource music;

	public void TapIAP()
	{
		// Through UFSingleton, an AudioManager is created when the scene has none.
		UFSingleton<AudioManager>.Instance.PlayAudio("tap");
	}

	public void TempStopSound()
	{
		this.music.mute = true;
	}

	public void RecoverSound()
	{
		this.music.mute = false;
	}
}

public class FreeCoinRewardUI : MonoBehaviour
{
	public GameObject rewardPanel;

	public Text coinsText;

	public void ShowRewardUI(int coins)
	{
		this.coinsText.text = "+" + coins;
		this.rewardPanel.SetActive(true);
	}
}

public class UIFormBase : MonoBehaviour
{
	public RectTransform rect;

	public CanvasGroup canvasGroup;

	private void Awake()
	{
		// Either field is null when the object lacks that component.
		this.rect = GetComponent<RectTransform>();
		this.canvasGroup = GetComponent<CanvasGroup>();
	}
}

public class UFUIManager : UFSingleton<UFUIManager>
{
	public Vector2 GetCanvasSize()
	{
		return GameObject.Find(UnityFramework.UI.UFUIDefine.ROOT_CANVAS_NAME).GetComponent<RectTransform>().sizeDelta;
	}
}
