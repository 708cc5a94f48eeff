/*
 * Fires an arrow from a Spawn child when the player enters a Trigger child, at most once per game
 * round. Awake wires the trigger callback and subscribes to game reset, which clears the launched
 * flag so the next entry fires again; OnDestroy unsubscribes.
 */
using UnityEngine;

public class Device_ArrowLauncher : MonoBehaviour {

    public ArrowLauncherDirection direction;
    public Transform spawnPos;
    public ArrowLauncher_Trigger trigger;
    private bool launched;

    // Use this for initialization
    void Awake() {
        spawnPos = transform.Find("Spawn");
        trigger = transform.Find("Trigger").GetComponent<ArrowLauncher_Trigger>();

        trigger.OnPlayerEnter = OnPlayerEnter;

        Asserts.Assert(spawnPos != null);

        UFEventCenter.AddListener(UFGameEvent.OnGameReset, GameResetHandler);
    }

    void OnDestroy() {
        UFEventCenter.RemoveListener(UFGameEvent.OnGameReset, GameResetHandler);
    }

    private void GameResetHandler() {
        launched = false;
    }

    // Update is called once per frame
    void Update() {
        // The T key fires directly and ignores the launched flag.
        if (Input.GetKeyDown(KeyCode.T)) {
            Launch();
        }
    }

    public void Launch() {
        GameObject arrow = UFSingleton<UFResourcesManager>.Instance.LoadResources<GameObject>("Prefabs/Arrow", true);

        arrow.transform.position = spawnPos.position;
        arrow.transform.rotation = spawnPos.rotation;

        // The spawn rotation is copied first, so this pushes along the spawn point's local down
        // axis.
        arrow.GetComponent<Rigidbody2D>().AddForce(-arrow.transform.up * 5000);
    }

    void OnPlayerEnter() {
        if (launched) return;
        float delay = 0f;
        Invoke("Launch", delay);
        launched = true;
    }
}
