/*
 * Sets the flare brightness to size divided by the distance to the main camera, so 2 units gives
 * half of size.
 */
using UnityEngine;

public class lightsSkr : MonoBehaviour {
    LensFlare SKRlensflare;
    GameObject camer;
    public float size = 1;
    
    void Start(){
        camer = GameObject.FindGameObjectWithTag("MainCamera");
        SKRlensflare = GetComponent<LensFlare>();
        SKRlensflare.brightness = 0;
    }
	
	void Update () {
        SKRlensflare.brightness = (1 / ((transform.position - camer.transform.position).magnitude)) * size;
	}
}
