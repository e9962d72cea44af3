/*
 * Runs a game clock in which H is the hour and S counts up to 60 per hour. From that clock it sets
 * the sun's pitch, the sun light's intensity and the skybox material's _Blend value.
 */
using UnityEngine;

public class Times : MonoBehaviour {
	public int H = 12;
	public float S;
	public GameObject sun;
	public Material skymat;
	public float  Speed = 1f; // скорость обновления угла
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// S goes up by Speed per real second, so with Speed 1 one in-game hour lasts 60 seconds.
		S += Time.deltaTime*Speed;
		if (S >= 60f) {
			S-=60;
			H++;
		}
		if (H >= 24) {
			H-=24;
		}
		sun.gameObject.SetActive (true);
		// The pitch changes only when the hour changes, because H is an integer. It goes from 5
		// degrees at hour 4 to 90 at hour 12, then toward 175 at hour 20. For example, hour 8
		// gives 5 + 4/8*85 = 47.5.
		if (H >= 4 && H < 12) {
			sun.transform.localRotation =  Quaternion.Euler(5+(H-4)/8f*85, 0, 0);
		}
		if (H >= 12 && H < 20) {
			sun.transform.localRotation =  Quaternion.Euler(90+(H-12)/8f*85, 0, 0);		
		}
		if (H >= 20 || H < 4) {
			sun.gameObject.SetActive (false);
		}
		if(H>=4&&H<5 ){
			// Over hour 4 the intensity ramps from 0 to 1, using S as the fraction of the hour.
			// Over hour 19 it falls back from 1 to 0.
			sun.GetComponent<Light>().intensity = (H+S/60-4)/1;
		}
		if(H>=19&&H<20 ){
			sun.GetComponent<Light>().intensity = 1-(H+S/60-19)/1;
		}
		if (H >= 5 && H < 19) {
			skymat.SetFloat ("_Blend", 0.0f);
		} else {
			skymat.SetFloat ("_Blend", 1.0f);
		}
		// These ramps override the plain 0 or 1 set above. For example, H = 4 and S = 30 gives 1 -
		// (4.5 - 3)/2 = 0.25.
		if (H >= 3 && H < 5) {
			skymat.SetFloat ("_Blend", 1-(H+S/60-3)/2*1);
		}
		if (H >= 19 && H < 21) {
			skymat.SetFloat ("_Blend", (H+S/60-19)/2*1);
		}
	}
}
