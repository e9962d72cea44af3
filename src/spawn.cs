/*
 * Keeps one chosen car in the scene, swapping it whenever the static numbcar changes.
 */
using UnityEngine;

public class spawn : MonoBehaviour {
	public static int numbcar = 5;
	
	public GameObject spawnpoint;
	public GameObject cam;
	public GameObject[] car;
	
	GameObject clone;
	public GameObject lastcar;
	public int lastnumbcar = -1;
	
	// Use this for initialization
	void Start () {
		// Find returns the first match, so each hidden marker is renamed to point1 to step past
		// it, then the names are restored.
		GameObject obj = GameObject.Find("point");
		for(; obj != null; obj = GameObject.Find("point")) {
			obj.GetComponent<MeshRenderer>().enabled = false;
			obj.name = "point1";
		}
		
		obj = GameObject.Find("point1");
		for(; obj != null; obj = GameObject.Find("point1")) {
			obj.name = "point";
		}
	}
	
	// Update is called once per frame
	void Update () {
		// lastnumbcar starts at -1, so a car always spawns on the first frame; numbcar must be a
		// valid index into car.
		if (lastnumbcar != numbcar) {
			Destroy(lastcar);
			clone = Instantiate(car[numbcar], spawnpoint.transform.position, spawnpoint.transform.rotation) as GameObject;
			if (Application.loadedLevel == 2 || Application.loadedLevel == 3) {
				cam.transform.GetComponent<CamCar>().car = clone.transform;
			}
			lastcar = clone.gameObject;
			lastnumbcar = numbcar;
			
			CarColor.Instance.Read();
		}
	}
}
