/*
 * At Start, sets the sibling Text to the localized string for key, unless there's no Text or key
 * is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour {
    public string key;
    // Use this for initialization
    void Start() {
        Text text = GetComponent<Text>();
        if (text != null && key != string.Empty) {
            text.text = UFSingleton<UFLocalization>.Instance.GetLocalizationText(key);
        }
    }
}
