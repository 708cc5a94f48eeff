using UnityEngine;

/// <summary>
/// It holds no behaviour, because Start and Update are empty.
/// </summary>
public class Obstacle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
