using UnityEngine;

public class remake : MonoBehaviour {

	public GameObject a;
	// Use this for initialization
	void Start () {
	for (GameObject sope = GameObject.FindGameObjectWithTag("stolb"); sope != null; sope = GameObject.FindGameObjectWithTag("stolb")){
	Instantiate(a, sope.transform.position, sope.transform.rotation);
	sope.tag = "AI";
	DestroyImmediate(sope.gameObject);
	}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
