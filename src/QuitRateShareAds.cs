/*
 * Button handlers that quit the application or open the URLRate link.
 */
using UnityEngine;

public class QuitRateShareAds : MonoBehaviour {

    public string URLRate;

    public void QuitGame()
    {
        Application.Quit();
    }

    public void RateGame()
    {
        Application.OpenURL(URLRate);
    }
}
