/*
 * Turns bot_AI outputs into torque and steering values that bot_wheels applies to the wheel
 * colliders. A positive or negative Vertic drives the wheels that way only when the car is stopped
 * or already moving that way; otherwise brk is applied as braking. A stopped car with no input is
 * held by the brake, and stopsign shows whenever braking.
 */
using UnityEngine;

public class bot_engine : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Moves the centre of mass to the local position of the com object.
		transform.GetComponent<Rigidbody>().centerOfMass = com.transform.localPosition;
		
		SKRrealspeed = transform.GetComponent<realspeed>();
		SKRbot_AI = transform.GetComponent<bot_AI>();
		SKRrigidbody = transform.GetComponent<Rigidbody>();
		SKRaudiosource = audio1.GetComponent<AudioSource>();
	}
	
	public float Hor;
	public float Ver;
	
	public float mot = 50.0f;
	public float brk = 40.0f;
	public float str = 45.0f;
	
	private realspeed SKRrealspeed;
	private bot_AI SKRbot_AI;
	
	private Rigidbody SKRrigidbody;
	private AudioSource SKRaudiosource;
	
	public GameObject com, audio1,stopsign;
	
	public float mottorq;
	public float brktorq;
	public float strangl;
	private int sp;
	
	// Update is called once per frame
	void Update () {
		Hor = SKRbot_AI.Horizon;
		Ver = SKRbot_AI.Vertic;
		sp = SKRrealspeed.spe;
		
		
		mottorq = 0.0f;
		brktorq = 0.0f;
		if (Ver > 0.0f)
		{ if (sp >= 0)
			{mottorq = Ver * mot;}
			else
			{brktorq = brk;}
		}
		if (Ver < 0.0f)
		{ if (sp <= 0)
			{mottorq = Ver * mot;}
			else
			{brktorq = brk;}
		}
		if (Ver == 0.0f && sp ==0)
		{brktorq = brk;}
		if (brktorq != 0.0f)
		{stopsign.SetActive(true);}
		else
		{stopsign.SetActive(false);}
		
		// For example, Horizon 1.0 with str 45 gives a steer angle of 45 degrees.
		strangl = Hor*str;
	}
}
