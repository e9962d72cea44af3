/*
 * Turns touch, tilt and keyboard input into shared static driving values each frame. V is throttle
 * and H is steering, both in -1 to 1. Spac is held each frame while its button or key is down,
 * svet toggles on a press, and povor holds 0 to 3. OnGUI lays out and draws the on-screen buttons,
 * and Update hit-tests touches against those same rects. Before the first OnGUI call the rects are
 * empty, so touches match nothing until then.
 */
using UnityEngine;

public class control : MonoBehaviour {

	/// <summary>
	/// These are static, so there is one copy shared by all instances, read as control.H and so on.
	/// H and V are reset at the start of every Update.
	/// </summary>
	public static float H, V;
	public static bool Spac, svet = true;
	
	public Texture2D W;
	public Texture2D A; 
	public Texture2D S;
	public Texture2D D;
	public Texture2D SPA;
	public Texture2D SVET;
	public Texture2D CAM;
	public Texture2D POVORL;
	public Texture2D POVORR;
	public Texture2D POVORA;
	private Rect _w, _a, _s, _d, _spa,_svet,_cam,_povorl,_povorr, _povora,a_w,a_s; // квадратики для касания
	/// <summary>
	/// 0 means no signal. Pressing the button for 1, 2 or 3 selects that value, and pressing the
	/// same one again clears it to 0.
	/// </summary>
	public static int povor;
	/// <summary>
	/// Last screen width used for the layout. A different width triggers a fresh layout.
	/// </summary>
	public float wight;

	public Vector3 lowPassValue = Vector3.zero;
	/// <summary>
	/// Fraction of each new accelerometer reading blended in per frame. 0 freezes the value and 1
	/// gives no smoothing.
	/// </summary>
	public float LowPassFilterFactor ;
	private bool butA, butD;

	void Start(){
		lowPassValue = Input.acceleration;
	}
	void OnGUI(){
		if (Screen.width != wight) {// при првом запуске или при изменении контекста инициализирует расположение контролов
			int rc;
			// Integer division makes the button size step with the screen height. A height of 1080
			// gives 1080/100 = 10, then 250 pixels.
			rc = Screen.height / 100 * 25;
			_w = new Rect (Screen.width - rc, Screen.height - rc, rc, rc);
			_a = new Rect (0, Screen.height - rc, rc, rc);
			_s = new Rect (Screen.width - 2 * rc, Screen.height - rc, rc, rc);
			_d = new Rect (rc, Screen.height - rc, rc, rc);
			_spa = new Rect (Screen.width - rc, Screen.height - 2 * rc, rc, rc);
			_svet = new Rect (0, Screen.height - 3 * rc, rc, rc);
			_cam = new Rect (0, Screen.height - 4 * rc, rc, rc);
			_povorl = new Rect (0, Screen.height - rc*5/3, rc*2/3, rc*2/3);
			_povora = new Rect ( rc*2/3, Screen.height - rc*5/3, rc*2/3, rc*2/3);
			_povorr = new Rect ( rc*4/3, Screen.height - rc*5/3, rc*2/3, rc*2/3);
			a_w = new Rect (Screen.width - rc, Screen.height - rc, rc, rc);
			a_s = new Rect ( 0, Screen.height - rc, rc, rc);
			wight = Screen.width;
		}
		// Buttons are drawn only while menupause.onoff is 0 and loadskr.loading is false. Touch
		// handling in Update does not check these.
		if ((menupause.onoff == 0) && (!loadskr.loading)) {
			// When rulen is 0, all the buttons are drawn. Otherwise only throttle, brake and the
			// extra buttons are drawn, because tilt does the steering.
			if (menuoptions.rulen == 0) {
				GUI.DrawTexture (_w, W);
				GUI.DrawTexture (_a, A);
				GUI.DrawTexture (_s, S);
				GUI.DrawTexture (_d, D);
				GUI.DrawTexture (_spa, SPA);
				GUI.DrawTexture (_svet, SVET);
				GUI.DrawTexture (_cam, CAM);
				GUI.DrawTexture (_povorl, POVORL);
				GUI.DrawTexture (_povorr, POVORR);
				GUI.DrawTexture (_povora, POVORA);
			} else {
				GUI.DrawTexture (a_w, W);
				GUI.DrawTexture (a_s, S);
				GUI.DrawTexture (_spa, SPA);
				GUI.DrawTexture (_svet, SVET);
				GUI.DrawTexture (_cam, CAM);
				GUI.DrawTexture (_povorl, POVORL);
				GUI.DrawTexture (_povorr, POVORR);
				GUI.DrawTexture (_povora, POVORA);
			}
		}
	}
	void Update () {//проверяет касание или WASD
		H = 0;
		V = 0;
		Spac = false; 
		butA = false;
		butD = false;
		if (menuoptions.rulen == 1) {// по гироскопу	
			// Tilt steering is scaled as |x|^1.3*1.5 and capped at 1, then given the sign of x
			// back. For example, x = -0.5 gives 0.406*1.5 = 0.609, so H = -0.609.
			lowPassValue = Vector3.Lerp (lowPassValue, Input.acceleration, LowPassFilterFactor);
			H = Mathf.Pow (Mathf.Abs (lowPassValue.x), 1.3f) * 1.5f;//экспонента
			if (H > 1) {
				H = 1;
			}
			if (H < -1) {
				H = -1;
			}
			if (lowPassValue.x < 0) {
				H = -H;
			}
		}
		// Touch y counts from the bottom of the screen while GUI rects count from the top, so y is
		// flipped before testing.
		Touch[] touchArr = Input.touches;
		for (int i = 0; i<Input.touchCount; i++) {
			Vector3 fingerpos = touchArr[i].position;
			fingerpos.y=Screen.height - fingerpos.y;
			if (menuoptions.rulen == 0) {
				// Holds add up across fingers. W and S pressed together cancel to 0, and the sum
				// is clamped at the end.
				if (_w.Contains (fingerpos)) {
					V = V + 1;
				}
				if (_a.Contains (fingerpos)) {
					butA=true;
				}
				if (_s.Contains (fingerpos)) {
					V = V - 1;
				}
				if (_d.Contains (fingerpos)) {
					butD=true;
				}
				if (_spa.Contains (fingerpos)) {
					Spac = true;
				}
				// Toggles react only on the Began phase, so holding a finger down flips them once.
				if (_svet.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
					svet = !svet;
				}
				if (_cam.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
					GetComponent<CamCar> ().zadcam +=1;
				}
				if (_povorl.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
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
			} else { // для настроек с гироскопом
				if (a_w.Contains (fingerpos)) {
					V = V + 1;
				}
				if (a_s.Contains (fingerpos)) {
					V = V - 1;
				}
				if (_spa.Contains (fingerpos)) {
					Spac = true;
				}
				if (_svet.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
					svet = !svet;
				}
				if (_cam.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
					GetComponent<CamCar> ().zadcam +=1;
				}
				if (_povorl.Contains (fingerpos) && touchArr[i].phase == TouchPhase.Began) {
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
		}
		if (Input.GetKey (KeyCode.W)) {
			V = V + 1;
		}
		if (Input.GetKey (KeyCode.S)) {
			V = V - 1;
		}
		if (Input.GetKey (KeyCode.D) || butD) {
			// Steering keys add on top of tilt. For example, tilt 0.6 plus D gives 1.6, which is
			// then clamped to 1.
			if(H<1){
				H+=1;
			}
		}
		if (Input.GetKey (KeyCode.A) || butA) {
			if(H>-1){
				H-=1;
			}
		}
		if (H > 1) {
			H = 1;
		}
		if (H < -1) {
			H = -1;
		}
		if (Input.GetKey (KeyCode.Space)) {
			Spac = true;
		}
		if (Input.GetKeyDown (KeyCode.L)) {
			svet = !svet;
		}
		if (Input.GetKeyDown (KeyCode.C)) {
			GetComponent<CamCar> ().zadcam +=1;
		}
		if (Input.GetKeyDown (KeyCode.Q)) {
			if (povor != 1) {
				povor = 1;
			} else {
				povor = 0;		
			}
		}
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
		if (V > 1f) {
			V = 1f;
		}
		if (V < -1f) {
			V = -1f;
		}
	}
}                     
