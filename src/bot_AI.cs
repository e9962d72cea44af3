/*
 * Drives a traffic bot along a graph of waypoints named "point". Start finds the nearest waypoint
 * by renaming each one it finds to "point1" so that GameObject.Find returns the next, then renames
 * them all back. Each Update steers toward the target's bearing, moves to a random successor from
 * pointNext when close, and picks a throttle from the speed relative to maxSpeed. It also brakes
 * when a forward raycast hits something and blinks the turn lamps. Horizon and Vertic are read by
 * bot_engine.
 */
using UnityEngine;

public class bot_AI : MonoBehaviour {
	
	public float maxSpeed = 60.0f;
	void Start () {
		dr = gameObject;
		float minDist = 9999.0f;
		GameObject t = GameObject.Find("point");
		while (t!=null)
		{
			Vector3 dif = t.transform.position-transform.position;
			if (dif.magnitude < minDist)
			{	minDist = dif.magnitude;
				target = t.transform;}
			
			// Renaming takes this object out of the next Find("point") lookup, so the loop visits
			// each waypoint once; the second loop restores the names.
			t.name = "point1";
			t = GameObject.Find("point");
		}
		t = GameObject.Find("point1");
		while (t!=null)
		{	t.name = "point";
			t = GameObject.Find("point1");}
		
		SKRrealspeed = this.transform.GetComponent<realspeed>();
		SKRrigidbody = this.transform.GetComponent<Rigidbody>();
		SKRbot_engine = this.transform.GetComponent<bot_engine>();
	}
	
	public float Vertic;
	public float Horizon;
	public bool stop;
	public Transform target;
	
	
	private realspeed SKRrealspeed;
	
	public float distFromPoint = 10.0f;
	
	public float sensorLength = 5.0f;
	public float frontSensorStartPoint = 5.0f;
	public float frontSensorSideDist = 5.0f;
	public float frontSensorAngle = 30.0f;
	public float sidewaySensorLength = 5.0f;
	public float sidewaySensorStartPoint = 5.0f;
	
	public RaycastHit hit;
	public float heigh;
	
	public int flag;
	public float avoidSenstivity;
	
	private Rigidbody SKRrigidbody;
	private bot_engine SKRbot_engine;
	
	public GameObject dr;
	
	public int povor;
	public GameObject PovorL, PovorR;
	
	public bool povormig;
	public float povmigotch;
	public float migtime1 = 0.5f;
	public float migtime2 = 0.5f;
	// Update is called once per frame
	void Update () {
		
		// The target is projected to the bot's own height, so only the horizontal offset affects
		// steering.
		Vector3 relTarget = transform.InverseTransformPoint(target.position.x,transform.position.y,target.position.z);
		
		if (flag == 0)
		{Horizon = relTarget.x/(relTarget.magnitude)*2;}
		
		if (relTarget.magnitude <= distFromPoint)
		{	pointNext Pnt = target.GetComponent<pointNext>();
			// The integer Random.Range excludes its upper bound, so rnd indexes NextPoint and the
			// parallel forPovor array.
			int rnd = Random.Range(0,Pnt.NextPoint.Length);
			target = Pnt.NextPoint[rnd];
			povor = Pnt.forPovor[rnd];
		}
		
		if (flag != 0)
		{AvoidSteer();}
		
		stop = false;
		// Resulting bands with maxSpeed 60: below 60 gives 0.6, from 60 to below 72 gives 0, and
		// 72 or more gives -1.
		Vertic = 0.6f;
		if (SKRrealspeed.spe >= maxSpeed)
		{Vertic = 0.3f;}
		if (SKRrealspeed.spe >= maxSpeed*1.2f)
		{Vertic = -1.0f;}
		if (SKRrealspeed.spe >= maxSpeed && SKRrealspeed.spe < maxSpeed*1.2f)
		{Vertic = 0.0f;}
		
		Sensors();
		if (maxSpeed == 0.0f)
		{stop = true;}
		// When stopping, Vertic opposes the current direction of motion until the speed is within
		// ±1, then holds at 0.
		if (stop)
		{if (SKRrealspeed.spe >= 1)
			{Vertic = -1.0f;}
			else
			{ if (SKRrealspeed.spe <= -1)
				{Vertic = 1.0f;}
				else
				{Vertic = 0.0f;}}	
		}
		
		// The blinker is on for migtime1 and off for migtime2 while povor is nonzero; povor 1
		// lights the left lamp, 2 the right, and 3 both.
		if (povor != 0)
		{
			if (povmigotch <= 0.0f)
			{ povormig = !povormig;
				if (povormig)
				{povmigotch = migtime1;}
				else
				{povmigotch = migtime2;}
			}
			povmigotch -= Time.deltaTime;
		}
		else
		{povormig = false;
			povmigotch = 0.0f;}
		if ((povor == 1 || povor == 3) && povormig) 
		{PovorL.SetActive(true);}
		else {PovorL.SetActive(false);}
		if ((povor == 2 || povor == 3) && povormig) 
		{PovorR.SetActive(true);}
		else {PovorR.SetActive(false);}
	}
	
	void Sensors()
	{	Vector3 sensorStartPos;
		flag = 0;
		avoidSenstivity = 0.0f;
		//Фронтальный сенсоры
		sensorStartPos = transform.position;
		sensorStartPos.y += heigh;
		sensorStartPos += transform.forward*(frontSensorStartPoint);
		// Three parallel rays start frontSensorStartPoint ahead and heigh up: one in the centre,
		// one shifted right by frontSensorSideDist, and one shifted left by the same amount. A hit
		// on anything not tagged "Terrain" sets stop.
		if (Physics.Raycast(sensorStartPos,transform.forward, out hit, sensorLength) && hit.transform.tag != "Terrain")
		{stop = true;
			Debug.DrawLine(sensorStartPos,hit.point,Color.white);
		}
		sensorStartPos += transform.right * (frontSensorSideDist);
		if (Physics.Raycast(sensorStartPos,transform.forward, out hit, sensorLength) && hit.transform.tag != "Terrain")
		{stop = true;
			Debug.DrawLine(sensorStartPos,hit.point,Color.white);
		}
		sensorStartPos -= 2 * transform.right * (frontSensorSideDist);
		if (Physics.Raycast(sensorStartPos,transform.forward, out hit, sensorLength) && hit.transform.tag != "Terrain")
		{stop = true;
			Debug.DrawLine(sensorStartPos,hit.point,Color.white);
		}
		
	}
	
	
	
	void AvoidSteer()
	{
		Horizon = avoidSenstivity;
	}
}
