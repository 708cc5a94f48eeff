/*
 * One entry in a posture shop list. UpdateData fills in vehicle, name, icon and price and shows
 * the item locked or unlocked from PostureManager's saved state, and OnEnable checks that state
 * again whenever the item appears. The unlock button spends coins and saves the unlock; the select
 * button, only in the Main scene, passes the index to the player and vehicle managers and
 * broadcasts the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PostureItem : MonoBehaviour {
    public string postureName;
    public string vehicleName;
    public int coins;
    public int index;
    /// <summary>
    /// Each of these properties searches the children on every access, so the paths must exist
    /// whenever they're used.
    /// </summary>
    GameObject block { get { return transform.Find("Content/Block").gameObject; } }
    GameObject avatar { get { return transform.Find("Content/Avatar").gameObject; } }
    Text coinsText { get { return transform.Find("Content/Block/txtCoin").GetComponent<Text>(); } }
    Text postureNameText { get { return transform.Find("Content/PostureName").GetComponent<Text>(); } }
    Button unlockButton { get { return transform.Find("Content/Block").GetComponent<Button>(); } }
    Button selectButton { get { return transform.Find("Content/SelectButton").GetComponent<Button>(); } }

    private void Awake() {
        unlockButton.onClick.AddListener(() => {

            // The unlock is saved under SMBinding's selected vehicle while the lock state is read
            // under vehicleName, so both must name the same vehicle for the item to show as
            // unlocked.
            if (CoinManager.CheckBuy(coins)) {
                // Unlock Posture
                CoinManager.coin -= coins;
                CoinManager.UpCoin();

                // UI 
                this.SetItemState(true);

                // Store data
                UFSingleton<PostureManager>.Instance.UnlockPosture(UFSingleton<SMBinding>.Instance.selectedVehicle, this.index);

                if (GUIManager.Instance != null) {
                    GUIManager.Instance.UpdateTextCoin();
                }
            }
        });

        selectButton.onClick.AddListener(() => {
            if (Application.loadedLevelName == "Main") {
                PlayerControlManager.Instance.SetPostureIndex(index);
                VehiclesManager.Instance.SetNextPosture(index);
                UFEventCenter.BroadCast(UFGameEvent.OnPostureSelect, index);
                Debug.Log("Select:" + index);
                UFEventCenter.BroadCast(UFGameEvent.OnSelectValid);
                UFSingleton<SMBinding>.Instance.SetConfrimSelectVehicle();
            }
        });
    }

    /// <summary>
    /// index isn't set here; it must be set beforehand, since it is part of the saved key.
    /// </summary>
    public void UpdateData(string _vehicleName, string _postureName, Sprite postureSprite, int _coins) {
        vehicleName = _vehicleName;
        postureName = _postureName;
        avatar.GetComponent<Image>().sprite = postureSprite;
        coins = _coins;
        coinsText.text = _coins.ToString();

        // check state
        if (UFSingleton<PostureManager>.Instance.GetPostureLockState(vehicleName, index)) { // Unlock
            this.SetItemState(true);
        } else {
            this.SetItemState(false);
        }
    }

    void OnEnable() {
        // Check unlock state

        if (UFSingleton<PostureManager>.Instance.GetPostureLockState(vehicleName, index)) { // Unlock
            this.SetItemState(true);
        } else {
            this.SetItemState(false);
        }
    }

    /// <summary>
    /// True means unlocked: the block, which is also the unlock button, the coin text and the
    /// posture name are hidden; false shows them.
    /// </summary>
    void SetItemState(bool active) {
        block.SetActive(!active);
        unlockButton.gameObject.SetActive(!active);
        coinsText.gameObject.SetActive(!active);
        postureNameText.gameObject.SetActive(!active);
    }
}
