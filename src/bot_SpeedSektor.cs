/*
 * A trigger zone that sets maxSpeed of bots tagged "AI" to inspeed when they enter and to outspeed
 * when they leave.
 */
using UnityEngine;

public class bot_SpeedSektor : MonoBehaviour {
	
	public float inspeed = 10.0f;
	public float outspeed = 20.0f;
	
	void OnTriggerEnter(Collider other) 
	{if (other.tag == "AI") {other.transform.GetComponent<bot_AI>().maxSpeed = inspeed;}
	}
	
	void OnTriggerExit(Collider other) 
	{if (other.tag == "AI") {other.transform.GetComponent<bot_AI>().maxSpeed = outspeed;}
	}
	
}
