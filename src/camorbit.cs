/*
 * Orbits the camera around a target, which defaults to the parent transform. While menuoptions.ind
 * is 0, touch input steers it: one finger rotates, two fingers pinch-zoom, and after 7 seconds
 * without a drag it spins slowly on its own. The raw angles x and y are eased into x2 and y2, and
 * the camera pose is built from those smoothed angles.
 */
using UnityEngine;

public class camorbit : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float MaxDist = 4.5f;
	public float MinDist = 3.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public float speedPlavn = 1f;
	/// <summary>
	/// x and y are the target yaw and pitch. x2 and y2 follow them with easing.
	/// </summary>
	float x = 0.0f;
	float y = 0.0f;
	float x2 = 0.0f;
	float y2 = 0.0f;
	/// <summary>
	/// Seconds left before the automatic spin resumes. Each drag or pinch sets it back to 7.
	/// </summary>
	public float timemovex = 0f;
	/// <summary>
	/// Finger spread from the previous two-finger frame, in pixels.
	/// </summary>
	public float magn = 0;
	void Start (){
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		// Freezing rotation stops physics from turning the camera against the angles set here.
		if (GetComponent<Rigidbody>()) {
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}	
	void Update (){
		if (target == null) {
			target = transform.parent;
		}
		if (target){
			if (menuoptions.ind == 0) {
				Touch[] touchArr = Input.touches;
				if(Input.touchCount == 0){
					// With no touches, the camera turns 5 degrees per second once the countdown
					// reaches zero.
					if(timemovex <= 0){
						timemovex = 0;
						x += 5 *Time.deltaTime;
					}
					else{
						timemovex -= Time.deltaTime;
					}
				}
				if (Input.touchCount == 1) {
					// A drag rotates the camera only if CarColor.ind is 0, or if the touch lies
					// outside CarColor's _text rect. The touch y is flipped to GUI coordinates
					// before that test.
					if (touchArr [0].phase == TouchPhase.Moved && (CarColor.ind != 0 
                                       && !transform.GetComponent<CarColor> ()._text.Contains (new Vector2 (touchArr [0].position.x, Screen.height - touchArr [0].position.y))
					                               || CarColor.ind == 0)){
						timemovex = 7;
						x += touchArr [0].deltaPosition.x * xSpeed * 0.1f;
						y -= touchArr [0].deltaPosition.y * ySpeed * 0.1f;
					} else {
						if (timemovex <= 0) {
							timemovex = 0;
							x += 5 * Time.deltaTime;
						} else {
							timemovex -= Time.deltaTime;
						}
					}
				}
				if (Input.touchCount == 2) {
					timemovex = 7;
					// On the frame a finger lands there is no valid previous spread, so only magn
					// is recorded. For example, a spread going from 200 to 250 pixels changes
					// distance by (200 - 250)*0.01 = -0.5, so the camera moves closer.
					if (touchArr [0].phase != TouchPhase.Began && touchArr [1].phase != TouchPhase.Began) {
						if ((touchArr [0].position - touchArr [1].position).magnitude != magn){
							distance += (magn - (touchArr [0].position - touchArr [1].position).magnitude) * 0.01f;
							if(distance>MaxDist){
								distance=MaxDist;
							}
							if(distance<MinDist){
								distance=MinDist;
							}
						}
						
					}
					magn = (touchArr [0].position - touchArr [1].position).magnitude;
				}	
			}
			y = ClampAngle (y, yMinLimit, yMaxLimit);
			// Each frame closes the fraction dt*speedPlavn of the gap, which eases the angles
			// toward their targets.
			x2 += (x - x2) * Time.deltaTime*speedPlavn;
			y2 += (y - y2) * Time.deltaTime*speedPlavn;
			Quaternion rotation = Quaternion.Euler (y2, x2, 0);
			Vector3 position = rotation * new Vector3 (0.0f, 0.5f, -distance) + target.position;
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.time);
			transform.position = Vector3.Lerp(transform.position, position, Time.time);
		}
	}
	/// <summary>
	/// Wraps the angle once if it goes past ±360, then clamps it to the pitch limits.
	/// </summary>
	float ClampAngle (float angle, float min, float max){
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}  
