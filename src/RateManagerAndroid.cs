/*
 * Decides when to ask for a rating and opens an Android rating dialog through a Java class. A
 * per-day counter in PlayerPrefs limits prompts, and OnRateFinished marks the app as rated, after
 * which NeedToShowRate returns false while that flag stays set.
 */
using UnityEngine;
using System;

public class RateManagerAndroid : MonoBehaviour, IRateManager {

    public event System.Action<bool> onRateEvent;

    public bool AlreadyRate {
        get {
            return PlayerPrefs.GetInt("ZSAlreadyRate", 0) == 1;
        }
        set {
            if (value == true) {
                PlayerPrefs.SetInt("ZSAlreadyRate", 1);
            } else {
                PlayerPrefs.SetInt("ZSAlreadyRate", 0);
            }

        }
    }

    public void Initial() {
    }

    public bool NeedToShowRate() {
        if (AlreadyRate) return false;

        DateTime date = DateTime.Today;
        // Each call counts as one showing, even when it returns false. The count is read before
        // the increment, so with a limit of 2 the first two calls of a day return true and the
        // third false; today's date in the key restarts the count daily.
        int showTimes = PlayerPrefs.GetInt("ShowRateTimes" + date, 0);

        OnShowRate();

        if (showTimes < SDKData.SHOW_RATE_TIME_EVERYDAY) {
            return true;
        }
        return false;
    }

    public void OnShowRate() {
        DateTime date = DateTime.Today;
        int showTimes = PlayerPrefs.GetInt("ShowRateTimes" + date, 0);
        PlayerPrefs.SetInt("ShowRateTimes" + date, showTimes + 1);
    }

    public void Rate(Action<bool> callback) {

        this.onRateEvent = callback;

        AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _activity = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jb = new AndroidJavaObject("com.zalvinia.rateus.JavaRateus");
        jb.CallStatic("app_launched", _activity);
    }

    public void OnRateFinished(string str) {
        if (onRateEvent != null) {
            this.onRateEvent(true);
        }
        AlreadyRate = true;
    }
}
