/*
 * Holds a map's camera framing data and restores its respawnable objects on each game reset. Awake
 * makes a hidden clone of every entry in respawnObjs, and the reset handler destroys the live
 * objects, shows the clones in their slots, then clones again for the next reset.
 */
using UnityEngine;

public class MapConfigScript : MonoBehaviour
{
    public static MapConfigScript Instance;
    public Transform _Center;
    public float sizeCam;
    public float delayTime;
    public GameObject[] respawnObjs;
    public GameObject[] respawnObjsCopy;

    private void Awake()
    {
        Instance = this;
        UFEventCenter.AddListener(UFGameEvent.OnGameReset, new UFEventCenter.UFEventDeliver(OnGameResetHandler));
        if (_Center == null)
        {
            _Center = transform.Find("Center");
        }
        // Zero counts as unset in the inspector, so the camera size falls back to 35.
        if (sizeCam == 0)
        {
            sizeCam = 35;
        }

        GenRespawnObjCopy();
    }

    private void OnDestroy()
    {
        UFEventCenter.RemoveListener(UFGameEvent.OnGameReset, new UFEventCenter.UFEventDeliver(OnGameResetHandler));
    }

    void Start()
    {
        transform.position = Vector3.zero;
    }

    private void OnGameResetHandler()
    {
        DestroyOld();
        GenRespawnObjCopy();
    }

    private void GenRespawnObjCopy()
    {
        // Each clone captures its source's state at copy time, keeping the same parent and scale
        // and dropping the "(Clone)" name suffix.
        respawnObjsCopy = new GameObject[respawnObjs.Length];
        for (int i = 0; i < respawnObjs.Length; i++)
        {
            respawnObjsCopy[i] = Instantiate(respawnObjs[i], respawnObjs[i].transform.position, respawnObjs[i].transform.rotation);
            respawnObjsCopy[i].gameObject.SetActive(false);
            respawnObjsCopy[i].transform.SetParent(respawnObjs[i].transform.parent);
            respawnObjsCopy[i].transform.localScale = respawnObjs[i].transform.localScale;
            respawnObjsCopy[i].name = respawnObjsCopy[i].name.Replace("(Clone)", string.Empty);
        }
    }

    private void DestroyOld()
    {
        // This loop assumes respawnObjsCopy has the same length as respawnObjs, which
        // GenRespawnObjCopy must have produced first.
        for (int i = 0; i < respawnObjs.Length; i++)
        {
            Destroy(respawnObjs[i]);
            respawnObjsCopy[i].SetActive(true);
            respawnObjs[i] = respawnObjsCopy[i];
        }
    }
}
