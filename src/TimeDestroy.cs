/*
 * Counts the time field down every frame and destroys this object once it drops below zero.
 */
using UnityEngine;

public class TimeDestroy : MonoBehaviour {
	
	public float time = 10;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		time -= Time.deltaTime;
		if (time < 0) {
			Destroy( this.gameObject );
		}
	}
}
