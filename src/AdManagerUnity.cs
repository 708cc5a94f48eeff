/*
 * Stores the most recently awakened instance in a static field; a coroutine freezes game time by
 * zeroing Time.timeScale, then waits one frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
public class AdManagerUnity : MonoBehaviour {

	public static AdManagerUnity ads;

	[SerializeField] private string gameID = string.Empty;
	
	void Awake() {
		ads = this;
	}

	public void ShowAd(string zone = "") {
	}
	
	IEnumerator WaitForAd() {
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;
		yield return null;
	}
}
