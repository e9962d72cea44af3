/*
 * Draws the full-screen loading image for languages.lang 0 or 1, then loads scene 1; other
 * language values draw nothing.
 */
using UnityEngine;

public class start : MonoBehaviour {
	public Texture2D loadENG;
	public Texture2D loadRUS;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnGUI () {
		if (languages.lang == 0) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadENG);
		}
		if (languages.lang == 1) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadRUS);
		}
		
		Application.LoadLevel(1);
	}
}
