/*
 * Keeps its object alive across scene loads, set once when Start first runs.
 */
using UnityEngine;

public class ScriptsContainer : MonoBehaviour {
    private bool setDontDestroy = false;
    // Use this for initialization
    void Start () {
        if (setDontDestroy == false) {
            DontDestroyOnLoad(this.gameObject);
            setDontDestroy = true;
        } 
    }
}
