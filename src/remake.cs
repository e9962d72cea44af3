using UnityEngine;

public class remake : MonoBehaviour {

	public GameObject a;
	// Use this for initialization
	void Start () {
	for (GameObject stolb = GameObject.FindGameObjectWithTag("stolb"); stolb != null; stolb = GameObject.FindGameObjectWithTag("stolb")){
	Instantiate(a, stolb.transform.position, stolb.transform.rotation);
	stolb.tag = "AI";
	DestroyImmediate(stolb.gameObject);
	}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
