/*
 * Paints the first material of every body part in one colour picked at random from col, then
 * removes itself.
 */
using UnityEngine;

public class random_color : MonoBehaviour {
public GameObject[] body;
	public Color[] col;
	// Use this for initialization
	void Start () {
	var col1 = col[Random.Range(0,col.Length)];
	for(int i = 0;i<body.Length;i++){
	Material tekst = body[i].GetComponent<MeshRenderer>().materials[0];
			tekst.color = col1;
			body[i].GetComponent<MeshRenderer>().materials[0] = tekst;
	}
	Destroy(this);
	}
}
