using UnityEngine;

public class pointNext : MonoBehaviour {
public Transform[] NextPoint;
public int[] forPovor;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
