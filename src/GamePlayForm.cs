/*
 * Runs the in-game HUD. On Awake it announces OnGameEnter and wires buttons that open and close
 * the selection page. Other buttons hide this whole form for a zoom view and bring it back. Reset
 * and replay events both restore the HUD through Initial, pressing start hides the select-page
 * button, and a valid selection closes the selection page. Every subscription made in Awake is
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayForm : MonoBehaviour
{
	private void Awake()
	{
		UFEventCenter.BroadCast(UFGameEvent.OnGameEnter);
		this.openSelectButton.onClick.AddListener(delegate()
		{
			this.selectPage.SetActive(true);
			UFEventCenter.BroadCast(UFGameEvent.OnEnterSelectPage);
		});
		this.closeSelectButton.onClick.AddListener(delegate()
		{
			this.selectPage.SetActive(false);
		});
		this.zoomButton.onClick.AddListener(delegate()
		{
			base.gameObject.SetActive(false);
		});
		// For this to fire while the form is hidden, zoomDoneButton has to lie outside this
		// object's hierarchy, since deactivating an object also deactivates its children.
		this.zoomDoneButton.onClick.AddListener(delegate()
		{
			base.gameObject.SetActive(true);
		});
		base.gameObject.SetActive(true);
		UFEventCenter.AddListener(UFGameEvent.OnGameReplay, new UFEventCenter.UFEventDeliver(this.GameStateHandler_Replay));
		UFEventCenter.AddListener(UFGameEvent.OnGameReset, new UFEventCenter.UFEventDeliver(this.GameStateHandler_Reset));
		UFEventCenter.AddListener(UFGameEvent.OnStartPressed, new UFEventCenter.UFEventDeliver(this.GameStateHandler_StartPressed));
		UFEventCenter.AddListener(UFGameEvent.OnGameStart, new UFEventCenter.UFEventDeliver(this.GameStateHandler_GameStart));
		UFEventCenter.AddListener(UFGameEvent.OnSelectValid, new UFEventCenter.UFEventDeliver(this.OnSelectValid));
	}

	
	/// <summary>
	/// Restores the form and its start, zoom and select-page buttons, undoing what the zoom button
	/// and StartPressed hid.
	/// </summary>
	private void Initial()
	{
		base.gameObject.SetActive(true);
		this.startButton.gameObject.SetActive(true);
		this.zoomButton.gameObject.SetActive(true);
		this.openSelectButton.gameObject.SetActive(true);
	}

	
	private void OnSelectValid()
	{
		this.selectPage.SetActive(false);
	}

	private void GameStateHandler_Reset()
	{
		this.Initial();
	}

	private void GameStateHandler_Replay()
	{
		this.Initial();
	}

	private void GameStateHandler_StartPressed()
	{
		// Only the select-page button is hidden; start and zoom stay as they are.
		this.openSelectButton.gameObject.SetActive(false);
	}

	private void GameStateHandler_GameStart()
	{
	}

	
	private void Start()
	{
	}

	private void OnDestroy()
	{
		UFEventCenter.RemoveListener(UFGameEvent.OnGameReplay, new UFEventCenter.UFEventDeliver(this.GameStateHandler_Replay));
		UFEventCenter.RemoveListener(UFGameEvent.OnGameReset, new UFEventCenter.UFEventDeliver(this.GameStateHandler_Reset));
		UFEventCenter.RemoveListener(UFGameEvent.OnGameStart, new UFEventCenter.UFEventDeliver(this.GameStateHandler_GameStart));
		UFEventCenter.RemoveListener(UFGameEvent.OnStartPressed, new UFEventCenter.UFEventDeliver(this.GameStateHandler_StartPressed));
		UFEventCenter.RemoveListener(UFGameEvent.OnSelectValid, new UFEventCenter.UFEventDeliver(this.OnSelectValid));
	}

	
	public GameObject selectPage;

	
	public Button zoomButton;

	
	public Button zoomDoneButton;

	
	public Button startButton;

	
	public Button openSelectButton;

	
	public Button closeSelectButton;
}
