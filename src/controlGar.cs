/*
 * Draws four small buttons along the bottom-right edge and toggles svet and povor from touches on
 * them or from the L, Q, E and F keys. It works only while menuoptions.ind is 0. svet and povor
 * here are static fields of this class, not the ones in control.
 */
using UnityEngine;

public class controlGar : MonoBehaviour {

	static public bool svet;
	public Texture2D SVET;
	public Texture2D POVORL;
	public Texture2D POVORR;
	public Texture2D POVORA;
	private Rect _svet,_povorl,_povorr, _povora;
	static public int povor;
	public float wight;
	void OnGUI(){
		if (menuoptions.ind == 0&&!loadskr.loading) {
			// The rects are rebuilt only when the width changes. Each button is a quarter of rc
			// wide, so with rc = 250 they are 125-pixel squares placed from the right edge.
			if (Screen.width != wight) {
				int rc;
				rc = Screen.height / 100 * 25;
				_svet = new Rect (Screen.width - 0.5f*rc, Screen.height - 0.5f*rc, 0.5f * rc, 0.5f * rc);
				_povorl = new Rect (Screen.width - 2f * rc, Screen.height - 0.5f*rc, 0.5f * rc, 0.5f * rc);
				_povora = new Rect (Screen.width - 1.5f * rc, Screen.height - 0.5f*rc, 0.5f * rc, 0.5f * rc);
				_povorr = new Rect (Screen.width - 1f * rc, Screen.height - 0.5f*rc, 0.5f * rc, 0.5f * rc);
				wight = Screen.width;
			}
			GUI.DrawTexture (_svet, SVET);
			GUI.DrawTexture (_povorl, POVORL);
			GUI.DrawTexture (_povorr, POVORR);
			GUI.DrawTexture (_povora, POVORA);
		}
	}	
	void Update () {
		if (menuoptions.ind == 0) {
			Touch[] touchArr = Input.touches;
			// Touch y is flipped to GUI coordinates. A press toggles only on its Began frame.
			for (int i = 0; i<Input.touchCount; i++) {
				Vector3 fingerpos = touchArr[i].position;
				fingerpos.y=Screen.height - fingerpos.y;
				if (_svet.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
					svet = !svet;
				}
				if (_povorl.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
					// Choosing a different signal switches straight to it, and choosing the same
					// signal again clears it to 0.
					if (povor != 1) {
						povor = 1;
					} else {
						povor = 0;		
					}
				}
				if (_povorr.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
					if (povor != 2) {
						povor = 2;
					} else {
						povor = 0;		
					}
				}
				if (_povora.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
					if (povor != 3) {
						povor = 3;
					} else {
						povor = 0;		
					}
				}
			}
			// The keys repeat the touch toggles and also need menuoptions.ind to be 0.
			if (Input.GetKeyDown (KeyCode.L)) {
				svet = !svet;
			}
			if (Input.GetKeyDown (KeyCode.Q)) {
				if (povor != 1) {
					povor = 1;
				} else {
					povor = 0;		
				}			}
			if (Input.GetKeyDown (KeyCode.E)) {
				if (povor != 2) {
					povor = 2;
				} else {
					povor = 0;		
				}
			}
			if (Input.GetKeyDown (KeyCode.F)) {
				if (povor != 3) {
					povor = 3;
				} else {
					povor = 0;		
				}
			}
		}
	}
}   
