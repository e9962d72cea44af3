/*
 * Turns each wheel's slip and surface into skid state, smoke, rolling sounds and skid marks. Every
 * frame Update copies speed, surface index and ground contact from the wheels component on the
 * same object. It compares the collider's absolute forward and sideways slip with skidAtF and
 * skidAtS, and sets the parent engine's privwhskid when the wheel is marked privod. Surface 3 uses
 * sound and particle3, while surfaces 0, 1 and 2 each own one particle system and one rolling
 * sound, and only the set matching the current index runs. While a skid lasts, SkidMesh lays a
 * chain of short quads that vanish after five seconds.
 */
using UnityEngine;

public class skid : MonoBehaviour {
	Rigidbody SKRrigidbody;
	wheels SKRwheels;
	WheelCollider SKRwheelcollider;
	engine SKRengine;

	/// <summary>
	/// Slip thresholds compared with the absolute forward and sideways slip; reaching either one
	/// counts as skidding.
	/// </summary>
	public float skidAtF = 0.5f;
	public float skidAtS = 0.5f;
	public GameObject sound;
	public GameObject particle3;
	public GameObject particle2;
	public GameObject particle1;
	public GameObject particle0;
	public GameObject whsound3;
	public GameObject whsound2;
	public GameObject whsound1;
	public GameObject whsound0;

	//====wheel skid
	ParticleSystem SKRparticlesystem0;
	ParticleSystem SKRparticlesystem1;
	ParticleSystem SKRparticlesystem2;
	ParticleSystem SKRparticlesystem3;
	AudioSource SKRaudiosource0;
	AudioSource SKRaudiosource1;
	AudioSource SKRaudiosource2;
	AudioSource SKRaudiosource3;
	public float realsp;
	public float whsp;

	public float currentFrictionValue;
	public float currentSidewaysValue;

	public WheelCollider wheel;
	int skidding;

	public Material[] skidMaterial;
	public int matInd;
	public bool GetGroundh;
	public bool skidwh;

	/// <summary>
	/// Starts every smoke emitter at zero and switches every surface sound off, so nothing plays
	/// before the first Update picks the surface.
	/// </summary>
	void Awake () {
		sound.SetActive(false);
		particle3.GetComponent<ParticleSystem>().emissionRate = 0;
		particle2.GetComponent<ParticleSystem>().emissionRate = 0;
		particle1.GetComponent<ParticleSystem>().emissionRate = 0;
		particle0.GetComponent<ParticleSystem>().emissionRate = 0;
		whsound3.SetActive(false);
		whsound2.SetActive(false);
		whsound1.SetActive(false);
		whsound0.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		// The Rigidbody and engine sit on the parent, while the wheels and WheelCollider
		// components must share this object.
		SKRrigidbody = transform.parent.GetComponent<Rigidbody>();
		SKRwheels = transform.GetComponent<wheels>();
		SKRwheelcollider = transform.GetComponent<WheelCollider>();
		SKRengine = transform.parent.GetComponent<engine>();

		//====wheel skid
		SKRparticlesystem0 = particle0.GetComponent<ParticleSystem>();
		SKRparticlesystem1 = particle1.GetComponent<ParticleSystem>();
		SKRparticlesystem2 = particle2.GetComponent<ParticleSystem>();
		SKRparticlesystem3 = particle3.GetComponent<ParticleSystem>();
		SKRaudiosource0 = whsound0.GetComponent<AudioSource>();
		SKRaudiosource1 = whsound1.GetComponent<AudioSource>();
		SKRaudiosource2 = whsound2.GetComponent<AudioSource>();
		SKRaudiosource3 = whsound3.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// Rigidbody speed in metres per second times 3.6 gives km/h, so 10 m/s reads as 36.
		realsp = SKRrigidbody.velocity.magnitude * 3.6f;
		whsp = SKRwheels.whSpeed;
		matInd = SKRwheels.materialInd;
		GetGroundh = SKRwheels.GetGround;
		//===============getting sliding data
		WheelHit hit0;
		SKRwheelcollider.GetGroundHit(out hit0);
		// Only the size of the slip matters, so skids are detected the same way forwards,
		// backwards and to either side.
		currentFrictionValue = Mathf.Abs(hit0.forwardSlip);
		currentSidewaysValue = Mathf.Abs(hit0.sidewaysSlip);
		//======================
		if ((skidAtF <= currentFrictionValue) || (skidAtS <= currentSidewaysValue)) {
			// On surface 3 a slipping wheel only counts as skidding above 2 km/h, so wheel spin
			// from standstill gives no smoke or marks there; other surfaces skid at any speed.
			if (matInd == 3) {
				if (realsp > 2) {
					skidwh = true;
					if (SKRwheels.privod) {
						SKRengine.privwhskid = true;
					}
				} else {
					skidwh = false;
					if (SKRwheels.privod) {
						SKRengine.privwhskid = false;
					}
				}
			} else {
				skidwh = true;
				if (SKRwheels.privod) {
					SKRengine.privwhskid = true;
				}
			}
		} else {
			skidwh = false;
			if (SKRwheels.privod) {
				SKRengine.privwhskid = false;
			}
		}

		//====wheel skid asphalt
		if (skidwh && (matInd == 3)) {
			sound.SetActive(true);
			// Smoke grows with the square of the total slip: forward 0.6 plus sideways 0.4 gives
			// 1.0 squared times 10, so 10 particles per second.
			SKRparticlesystem3.emissionRate = (currentFrictionValue+currentSidewaysValue)*(currentFrictionValue+currentSidewaysValue)*10;
		} else {
			sound.SetActive(false);
			SKRparticlesystem3.emissionRate = 0;
			SKRparticlesystem3.startSpeed = 0;
		}
		//=============sound
		if ((matInd == 3) && GetGroundh) {
			whsound3.SetActive(true);
			// Both follow wheel speed: at whsp 40 the volume is 0.5 and the pitch 1.5.
			SKRaudiosource3.volume = whsp/80;
			SKRaudiosource3.pitch = 1 + whsp/80;
		} else {
			whsound3.SetActive(false);
		}

		//====wheel skid concrete
		if ((matInd == 1) && GetGroundh) {
			if (skidwh) {
				// While skidding, emission and particle speed rise with wheel speed (whsp 20 gives
				// 30 per second at speed 4); otherwise the rate equals the car's km/h with no
				// start speed.
				SKRparticlesystem1.emissionRate = 10 * (1+whsp/10);
				SKRparticlesystem1.startSpeed = (whsp)/5;
			} else {
				SKRparticlesystem1.emissionRate = realsp*1;
				SKRparticlesystem1.startSpeed = 0;
			}
		} else {
			SKRparticlesystem1.emissionRate = 0;
			SKRparticlesystem1.startSpeed = 0;
		}
		//=============sound
		if ((matInd == 1) && GetGroundh) {
			whsound1.SetActive(true);
			// Volume is 0.2 plus 0.8 times the absolute wheel speed over 100, so whsp 50 or -50
			// both give 0.6; between -3 and 3 it is silent, and at exactly 3 or -3 no branch runs
			// and the previous volume stays.
			if (whsp>3)
				SKRaudiosource1.volume = 0.2f + (0.8f * whsp/100);
			if (whsp<-3)
				SKRaudiosource1.volume = 0.2f - (0.8f * whsp/100);
			if (whsp>-3 && whsp<3) {
				SKRaudiosource1.volume = 0;
			}
			SKRaudiosource1.pitch = 1 + whsp/80;
		} else {
			whsound1.SetActive(false);
		}

		//====wheel skid
		if ((matInd == 0) && GetGroundh) {
			// Same rules as surface 1, applied to particle0 and whsound0 for surface 0.
			if (skidwh) {
				SKRparticlesystem0.emissionRate = 10 * (1+whsp/10);
				SKRparticlesystem0.startSpeed = (whsp)/5;
			} else {
				SKRparticlesystem0.emissionRate = realsp*1;
				SKRparticlesystem0.startSpeed = 0;
			}
		} else {
			SKRparticlesystem0.emissionRate = 0;
			SKRparticlesystem0.startSpeed = 0;
		}
		//=============sound
		if ((matInd == 0) && GetGroundh) {
			whsound0.SetActive(true);
			if (whsp>3)
				SKRaudiosource0.volume = 0.2f + (0.8f * whsp/100);
			if (whsp<-3)
				SKRaudiosource0.volume = 0.2f - (0.8f * whsp/100);
			if (whsp>-3 && whsp<3) {
				SKRaudiosource0.volume = 0;
			}
			SKRaudiosource0.pitch = 1 + whsp/80;
		} else {
			whsound0.SetActive(false);
		}

		//====wheel skid
		if ((matInd == 2) && GetGroundh) {
			if (skidwh) {
				SKRparticlesystem2.emissionRate = 10 * (1+whsp/10);
				SKRparticlesystem2.startSpeed = (whsp)/5;
			} else {
				SKRparticlesystem2.emissionRate = realsp*1;
				SKRparticlesystem2.startSpeed = 0;
			}
		} else {
			SKRparticlesystem2.emissionRate = 0;
			SKRparticlesystem2.startSpeed = 0;
		}
		//=============sound
		if ((matInd == 2) && GetGroundh) {
			whsound2.SetActive(true);
			if (whsp>3)
				SKRaudiosource2.volume = 0.2f + (0.8f * whsp/100);
			if (whsp<-3)
				SKRaudiosource2.volume = 0.2f - (0.8f * whsp/100);
			if (whsp>-3 && whsp<3) {
				SKRaudiosource2.volume = 0;
			}
			SKRaudiosource2.pitch = 1 + whsp/80;
		} else {
			whsound2.SetActive(false);
		}
		//===============mesh of skid============
		if (skidwh) {
			SkidMesh();
		} else {
			skidding = 0;
		}
		//========================================
	}

	public float markWidth = 0.1f;
	/// <summary>
	/// Holds the two edge points of the last quad so the next quad starts exactly where the
	/// previous one ended.
	/// </summary>
	Vector3[] lastPos = new Vector3[2];

	/// <summary>
	/// Builds one four-vertex quad per call as its own GameObject. Edges lie markWidth to either
	/// side of the contact point, turned by the wheel's rotation and raised 0.01 so the mark sits
	/// above the ground surface.
	/// </summary>
	void SkidMesh () {
		WheelHit hit1;
		SKRwheelcollider.GetGroundHit(out hit1);

		GameObject obj = new GameObject("Mark");
		MeshFilter filter = obj.AddComponent<MeshFilter>();
		obj.AddComponent<MeshRenderer>();
		Mesh m = new Mesh();
		Vector3[] vertices = new Vector3[4];
		
		// The first quad of a skid has both edges at the same point, so it has no area and only
		// seeds lastPos for the next call.
		if (skidding == 0) {
			vertices[0] = hit1.point + Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z) * new Vector3(markWidth, 0.01f, 0);
			vertices[1] = hit1.point + Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z) * new Vector3(-markWidth, 0.01f, 0);
			vertices[2] = hit1.point + Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z) * new Vector3(-markWidth, 0.01f, 0);
			vertices[3] = hit1.point + Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z) * new Vector3(markWidth, 0.01f, 0);
			
			lastPos[0] = vertices[2];
			lastPos[1] = vertices[3];
			skidding = 1;
		} else {
			// The old edge becomes vertices 1 and 0 and the new edge 2 and 3, so triangles 0-1-2
			// and 2-3-0 cover the strip between the two contact points.
			vertices[1] = lastPos[0];
			vertices[0] = lastPos[1];

			vertices[2] = hit1.point + Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z) * new Vector3(-markWidth, 0.01f, 0);
			vertices[3] = hit1.point + Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z) * new Vector3(markWidth, 0.01f, 0);
			
			lastPos[0] = vertices[2];
			lastPos[1] = vertices[3];
		}
		
		int[] triangles = new int[6];
		
		// Lower left triangle.
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		
		// Upper right triangle.   
		triangles[3] = 2;
		triangles[4] = 3;
		triangles[5] = 0;
		
		m.vertices = vertices;
		m.triangles = triangles;
		
		m.RecalculateNormals();
		
		Vector2[] uv = new Vector2[4];
		
		// U runs across the mark and V from the old edge to the new one, so each quad shows the
		// texture once.
		uv[0] = new Vector2(1, 0);
		uv[1] = new Vector2(0, 0);
		uv[2] = new Vector2(0, 1);
		uv[3] = new Vector2(1, 1);

		m.uv = uv;
		
		filter.mesh = m;

		// skidMaterial needs an entry for every surface index that can skid, 0 to 3.
		obj.GetComponent<Renderer>().material = skidMaterial[matInd];
		
		obj.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		obj.GetComponent<Renderer>().useLightProbes = false;
		
		// Each mark removes itself and its mesh after five seconds, so marks do not pile up for
		// the whole session.
		Destroy(obj, 5.0f);
		Destroy(m, 5.0f);
	}
}
