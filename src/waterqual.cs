/*
 * Picks the water setup from menuoptions.water at start: 0 enables a1 only, while 1 and 2 enable
 * a2 in Simple or Refractive mode; other values change nothing.
 */
using UnityEngine;
using UnityStandardAssets.Water;

public class waterqual : MonoBehaviour {
	
	public GameObject a1;
	public GameObject a2;
	// Use this for initialization
	void Start () {
		int levelwh = menuoptions.water;
		if (levelwh == 0) {
			a1.SetActive(true);
			a2.SetActive(false);
		}
		if (levelwh == 1) {
			a1.SetActive(false);
			a2.SetActive(true);
			a2.GetComponent<Water>().waterMode = Water.WaterMode.Simple;
		}
		if (levelwh == 2) {
			a1.SetActive(false);
			a2.SetActive(true);
			a2.GetComponent<Water>().waterMode = Water.WaterMode.Refractive;
		}
	}
}
