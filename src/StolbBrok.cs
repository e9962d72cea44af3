/*
 * Destroys the object assigned to light as soon as a joint on this object breaks.
 */
using UnityEngine;

public class StolbBrok : MonoBehaviour {
	
	
	public GameObject light;
	
	void OnJointBreak () {

		Destroy(light);
	}
}   
