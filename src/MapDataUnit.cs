/*
 * A serializable entry for one map, holding its icon, price, key and oldIndex, all set together by
 * the constructor.
 */
using UnityEngine;

[System.Serializable]
public class MapDataUnit
{
    public Sprite icon;
    public int price;
    public string mapKey;
    public int oldIndex;
    public MapDataUnit(Sprite _icon, int _price, string _mapKey, int _oldIndex)
    {
        icon = _icon;
        price = _price;
        mapKey = _mapKey;
        oldIndex = _oldIndex;
    }
}
