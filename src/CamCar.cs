/*
 * Positions the camera around a car in one of seven modes chosen by zadcam. Modes 0 to 3 are chase
 * views handled in FixedUpdate: the camera orbits at 0, 90, 180 or 270 degrees from the car's
 * heading, damps its angle and height toward those targets, and widens its field of view with
 * speed. Modes 4 to 6 are handled in Update and snap the camera to the car's children "camcar4" to
 * "camcar6", which are looked up only when the mode changes. When menuoptions.rulen is 1, device
 * tilt is low-pass filtered and rolls the camera.
 */
using UnityEngine;

public class CamCar : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Seeding the filter with the current tilt avoids a roll jump on the first frame.
		lowPassValue = Input.acceleration;
	}
	public Transform car;
	
	public float LowPassFilterFactor;
	
	public Transform target;
	public float distance = 6.4f;
	public float height = 1.4f;
	public float rotationDamping = 3.0f;
	public float heightDamping = 2.0f;
	public float zoomRacio = 0.5f;
	public float DefaultFOV = 60.0f;
	public int zadcam;
	public int lastzadcam;
	private Vector3 rotationVector;
	public Vector3 lowPassValue = Vector3.zero;
	void FixedUpdate () {
		// Any value from 7 upward wraps back to mode 0, so incrementing zadcam cycles through the
		// views.
		if (zadcam >= 7)
		{zadcam = 0;}

		
		
		if (zadcam <4)
		{if (zadcam == 0)
			{rotationVector.y = car.eulerAngles.y;}
			if (zadcam == 1)
			{rotationVector.y = car.eulerAngles.y + 90;}
			if (zadcam == 2)
			{rotationVector.y = car.eulerAngles.y + 180;}
			if (zadcam == 3)
			{rotationVector.y = car.eulerAngles.y + 270;}
		
			float wantedAngle = rotationVector.y;
			float wantedHeight = car.position.y + height;
			
			float myAngle = transform.eulerAngles.y;
			float myHeight = transform.position.y;
			
			// LerpAngle takes the shortest way around, so going from 359 to 0 degrees does not
			// swing the camera the long way.
			myAngle = Mathf.LerpAngle(myAngle, wantedAngle, rotationDamping * Time.deltaTime);
			myHeight = Mathf.Lerp(myHeight, wantedHeight, heightDamping * Time.deltaTime);
			
			Quaternion currentRotation = Quaternion.Euler(0, myAngle, 0);
			
			transform.position = car.position;
			// Steps back distance units along the damped heading; for example, an offset of 180
			// with distance 6.4 places the camera 6.4 in front of the car, looking back at it.
			transform.position -= currentRotation * Vector3.forward * distance;
			
			transform.position = new Vector3 (transform.position.x, myHeight, transform.position.z);
			
			transform.LookAt(car);
			
			float acc = car.GetComponent<Rigidbody>().velocity.magnitude;
			
			// The field of view grows with speed: at 20 units per second with zoomRacio 0.5 and
			// DefaultFOV 60, it becomes 70.
			GetComponent<Camera>().fieldOfView = DefaultFOV + acc*zoomRacio;}
		else
		{GetComponent<Camera>().fieldOfView = DefaultFOV;}
		if (menuoptions.rulen == 1)
		{lowPassValue = Vector3.Lerp(lowPassValue,Input.acceleration,LowPassFilterFactor);
			Vector3 cam = transform.rotation.eulerAngles;
			// Tilt is doubled, clamped to ±1 and scaled by 20, so the roll never exceeds 20
			// degrees either way; an x of 0.3 gives 0.6, which is 12 degrees.
			float vsp = lowPassValue.x*2.0f;
			if (vsp > 1.0f)
			{vsp = 1.0f;}
			if (vsp < -1.0f)
			{vsp = -1.0f;}
			cam.z -= vsp*20.0f;
			transform.rotation = Quaternion.Euler(cam);
		}
	}
	void Update ()
	{
		if (zadcam == 4)
		{if (lastzadcam != zadcam)
			{target = car.FindChild("camcar4");}
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
		if (zadcam == 5)
		{if (lastzadcam != zadcam)
			{target = car.FindChild("camcar5");}
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
		if (zadcam == 6)
		{if (lastzadcam != zadcam)
			{target = car.FindChild("camcar6");}
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
		
		lastzadcam = zadcam;
	}
}
