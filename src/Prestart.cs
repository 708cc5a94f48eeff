/*
 * Fades the logo out from 2 to 2.5 seconds, then loads scene index 1 as the fade ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Prestart : MonoBehaviour {
    public Image logo;
    void Start() {
        Invoke("StartGame", 2.5f);
        Invoke("FadeLogo", 2f);
    }

    void FadeLogo() {
        logo.DOFade(0, .5f);
    }

    void StartGame() {
        SceneManager.LoadScene(1);
    }
}
