/*
 * Drives one wheel each frame from the parent engine's values and sends its state back. Flags
 * privod, tormoz, ruchn and povorot decide whether engine torque, brake torque and steer angle
 * reach this WheelCollider, and privod wheels add to the engine's counters. The visible mesh is
 * spun, steered and moved to the suspension height. A downward ray then picks the surface index
 * that sets damping and friction; the skid component on the same object reads whSpeed, materialInd
 * and GetGround, and its slip values feed back into friction.
 */
using UnityEngine;

public class wheels : MonoBehaviour {
	public float topspeed = 150f;
	public float frictionIntens = 1f;
	public float frict = 1.0f;

	engine SKRengine;
	public WheelCollider wheelcol;
	public Transform wheeltrans;
	public Transform wheeltormdisc;
	Vector3 wheelStartPos;
	public float rot;
	public float whSpeed;
	public bool povorot;
	public bool privod;
	public bool tormoz;
	public bool ruchn;
	public bool contact;

	skid SKRskid;
	float dmprate = 0.05f;
	public float currentFrictionValue;
	public float currentSidewaysValue;
	
	public WheelHit hit;
	
	public float startX, startY, startZ, angl;
	public int materialInd;

	public bool GetGround;

	public bool rightleft;
	public string materialName;

	public float brek;

	// Use this for initialization
	void Start () {
		wheelStartPos.y = wheeltrans.localPosition.y;
		// wheelcol must already be assigned; this only fetches the collider again from that
		// object.
		wheelcol = wheelcol.GetComponent<WheelCollider>();
		
		// Each wheel adds itself once to the engine's nbswhs count.
		transform.parent.GetComponent<engine>().nbswhs++;
		
		SKRengine = transform.parent.GetComponent<engine>();
		SKRskid = transform.GetComponent<skid>();
	}
	
	// Update is called once per frame
	void Update () {
		if (privod) {
			SKRengine.nbsprivwhs++;
		}
		//torque
		if (privod) {
			wheelcol.motorTorque = SKRengine.mottorq;
		}
		
		// Brake torque is rebuilt every frame: ruchn supplies sptorq, tormoz adds brktorq, and a
		// wheel with both flags gets the sum.
		brek = 0;
		if (ruchn) {
			brek = SKRengine.sptorq;
		}
		
		if (tormoz) {
			brek += SKRengine.brktorq;
		}
		wheelcol.brakeTorque = brek;
		//wheel
		whSpeed = 6 * wheelcol.radius * wheelcol.rpm * 0.0683f;
		if (privod) {
			SKRengine.sumspdprivwhs += whSpeed;
		}
		//povorot
		if (povorot) {
			wheelcol.steerAngle = SKRengine.strangl;
		}
		//rotation mesh
		if (!rightleft) {
			// rpm × 360 / 60 is degrees per second; at 600 rpm and a 0.02 s frame the mesh turns
			// 72 degrees.
			rot += wheelcol.rpm * 360 / 60 * Time.deltaTime;
		} else {
			rot -= wheelcol.rpm * 360 / 60 * Time.deltaTime;
		}
		if (rot > 360) {
			rot -= 360;
		}
		if (rot < -360) {
			rot += 360;
		}
		if (!povorot) {
			// The spin sign flips when the local rotation quaternion's y component is non-zero,
			// and on steered wheels a negative x scale also mirrors the steer angle.
			if (transform.localRotation.y == 0) {
				wheeltrans.localRotation = Quaternion.Euler(0 + startX, 0 + startY, -rot + startZ);
			} else {
				wheeltrans.localRotation = Quaternion.Euler(0 + startX, 0 + startY, rot + startZ);
			}
		//===rotation by axis povorot
		} else {
			if (transform.localRotation.y == 0) {
				if (gameObject.transform.localScale.x > 0) {
					wheeltrans.localRotation = Quaternion.Euler(0 + startX, wheelcol.steerAngle + startY, -rot + startZ);
				} else {
					wheeltrans.localRotation = Quaternion.Euler(0 + startX, -wheelcol.steerAngle + startY, -rot + startZ);
				}
			} else {
				if (gameObject.transform.localScale.x > 0) {
					wheeltrans.localRotation = Quaternion.Euler(0 + startX, wheelcol.steerAngle + startY, rot + startZ);
				} else {
					wheeltrans.localRotation = Quaternion.Euler(0 + startX, -wheelcol.steerAngle + startY, rot + startZ);
				}
			}
			wheeltormdisc.localRotation = Quaternion.Euler(0, wheelcol.steerAngle, 0);
		}
		//getting distance spring-disc
		Vector3 wheepos = wheeltrans.localPosition;
		if (wheelcol.GetGroundHit(out hit)) {
			// Moves the mesh down by how far its centre sits above the contact point beyond the
			// radius: 0.5 above with radius 0.35 drops it by 0.15.
			wheepos.y -= Vector3.Dot(wheeltrans.position - hit.point, transform.up) - wheelcol.radius;
		} else {
			wheepos.y = wheelStartPos.y;
		}
		wheeltrans.localPosition = wheepos;

		//============dampingrate regulation
			Ray ray = new Ray(transform.position,-transform.up);
			
			GetGround = false;
			RaycastHit Result;
			// The ray reaches radius plus suspension travel, and on a miss materialInd keeps its
			// last value. Objects with Terr report their own index; other hits use the renderer's
			// material name, where the two grass materials give 0 and everything else, a collider
			// without a renderer too, 3.
			if (Physics.Raycast (ray, out Result,wheelcol.radius + wheelcol.suspensionDistance)) {
				Debug.DrawLine(transform.position, Result.point, Color.white);
				GetGround = true;
				Terr terr = Result.transform.GetComponent<Terr>();
				if (terr != null) {
					materialInd = terr.GetMaterialIndex(Result.point);
				} else {
					Renderer rend = Result.collider.GetComponent<Renderer>();
					materialName = rend != null ? rend.material.name : "";
					materialInd = 3;
					if (materialName == "city01Grass (Instance)") {
						materialInd = 0;
					}
					if (materialName == "grass (Instance)") {
						materialInd = 0;
					}
				}
			}
			// Damping ends as 0.7, 0.9, 0.45 or 0.2 for surfaces 0 to 3, with grip scale 0.6, 0.7,
			// 0.8 and 1.0.
			dmprate = 0.2f;

			if (materialInd == 0) {
				frictionIntens = 0.6f;
				dmprate += 0.5f;
			}
			if (materialInd == 1) {
				frictionIntens = 0.7f;
				dmprate += 0.7f;
			}
			if (materialInd == 2) {
				frictionIntens = 0.8f;
				dmprate += 0.25f;
			}
			if (materialInd == 3) {
				frictionIntens = 1.0f;
			}
			wheelcol.wheelDampingRate = dmprate;
		//========friction regulation
		WheelFrictionCurve friction;
		friction = wheelcol.forwardFriction;
		if ((SKRengine.Sp) && (ruchn)) {
			friction.stiffness = 0.9f * frictionIntens * frict;
		} else {
			friction.stiffness = 1.0f * frictionIntens * frict;
		}
		// Forward grip falls as sideways slip rises: sideways slip 0.5 on surface 3 with frict 1
		// gives (1 − 0.3) × 1 × 1 = 0.7.
		friction.stiffness = (1.0f - 0.6f * (SKRskid.currentSidewaysValue)) * frictionIntens * frict;
		wheelcol.forwardFriction = friction;
		
		friction = wheelcol.sidewaysFriction;
		if ((SKRengine.Sp) && (ruchn)) {
			friction.stiffness = 0.9f * frictionIntens * frict;
		} else {
			friction.stiffness = 1.0f * frictionIntens * frict;
		}
		// Sideways grip likewise falls as the forward slip read from skid rises.
		friction.stiffness = (1.0f - 0.6f * (SKRskid.currentFrictionValue)) * frictionIntens * frict;
		wheelcol.sidewaysFriction = friction;
	}
}
