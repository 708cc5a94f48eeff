/*
 * Holds per-vehicle posture lists set in the Inspector and saves which postures are unlocked in
 * PlayerPrefs. Awake gives any posture priced at 0 a price of 500.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class PostureUnitData {
    public string postureName;
    public Sprite postureIcon;
    public int coins;
}
[Serializable]
public class PostureData {
    public string vehicleName;
    public List<PostureUnitData> data = new List<PostureUnitData>();
}

public class PostureManager : UFSingleton<PostureManager> {

    public List<PostureData> postures;

    static readonly string POSTURE_SAVE_STRING = "Posture_";

    void Awake() {
        for (int i = 0; i < postures.Count; i++) {
            for (int j = 0; j < postures[i].data.Count; j++) {
                if (postures[i].data[j].coins == 0) {
                    postures[i].data[j].coins = 500;
                }
            }
        }
    }

    /// <summary>
    /// Returns the data list of the last entry with that vehicle name, or null when none matches.
    /// </summary>
    public List<PostureUnitData> GetPostureByVehicle(string vehicleName) {
        List<PostureUnitData> list = null;
        foreach (var p in postures) {
            if (p.vehicleName == vehicleName) {
                list = p.data;
            }
        }
        return list;
    }

    /// <summary>
    /// Check unlock state
    /// </summary>
    public bool GetPostureLockState(string vehicleName, int type) {
        // Keys join the prefix, vehicle name and index: vehicle "Car" with index 2 gives
        // "Posture_Car2"; an empty name is stored as "None".
        if (vehicleName == string.Empty) {
            vehicleName = "None";
        }
        return PlayerPrefs.GetInt(POSTURE_SAVE_STRING + vehicleName + type, 0) == 1;
    }

    public void UnlockPosture(string vehicleName, int type) {
        if (vehicleName == string.Empty) {
            vehicleName = "None";
        }
        // SMBinding is told only on the first unlock; later calls rewrite the same 1.
        if (PlayerPrefs.GetInt(POSTURE_SAVE_STRING + vehicleName + type, 0) == 0) {
            UFSingleton<SMBinding>.Instance.OnUnlockPosture();
        }
        PlayerPrefs.SetInt(POSTURE_SAVE_STRING + vehicleName + type, 1);
    }
}
