/*
 * Spawns the map prefab chosen by BadLogic.nameMap at the origin and frames the camera on it.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public GameObject[] Maps;
    private int indexMap;
    public CameraEffectBeforeGame cameraEffect;

    void Awake()
    {
        indexMap = BadLogic.nameMap;
        var map = Instantiate(Maps[indexMap]);
        map.transform.position = Vector3.zero;
        var mapConfig = map.GetComponent<MapConfigScript>();

        // The map's Awake already ran during Instantiate, so _Center and the sizeCam default are
        // set by this point.
        cameraEffect.setInfo(mapConfig._Center.position, mapConfig.sizeCam);

    }
}
