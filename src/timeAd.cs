/*
 * Counts the shared timeAdmob down by frame time every frame, never letting it go below -10.
 */
using UnityEngine;

public class timeAd : MonoBehaviour {
	public static float timeAdmob;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		timeAdmob -= Time.deltaTime;
		if (timeAdmob < -10) {
			timeAdmob = -10;
		}
	}
}
