/*
 * Spawns 0, 5, 10 or 15 bots, chosen by menuoptions.bots, at shuffled points tagged "Point", and
 * recycles them around the player. Each Update deactivates bots farther than distmax. At most one
 * of them per frame is moved to a random point that lies beyond distmin from the player and at
 * least 5 units from every bot. Bots that come back within distmax are reactivated.
 */
using UnityEngine;

public class bot_spawn : MonoBehaviour {
	
	public int distmin = 50;
	public int distmax = 100;
	public GameObject Player;
	public GameObject Bot;
	public GameObject[] Bots;
	public GameObject[] spawnPoints;
	public int numb;
	void Start () {
		
		if (menuoptions.bots == 0)
		{numb = 0;}
		if (menuoptions.bots == 1)
		{numb = 5;}
		if (menuoptions.bots == 2)
		{numb = 10;}
		if (menuoptions.bots == 3)
		{numb = 15;}
		
		Bots = new GameObject[numb];
		spawnPoints =  GameObject.FindGameObjectsWithTag ("Point");
		// One random swap per point shuffles the array, so the first numb points form a random
		// pick.
		for (int i = 0;i < spawnPoints.Length; i++)
		{int rnd2 = Random.Range(0,spawnPoints.Length);
			int rnd1 = Random.Range(0,spawnPoints.Length);
			GameObject t = spawnPoints[rnd1];
			spawnPoints[rnd1] = spawnPoints[rnd2];
			spawnPoints[rnd2] = t;}
		
		for (int i = 0;i < numb; i++)
		{	GameObject t = spawnPoints[i];
			Bots[i] = Instantiate (Bot, t.transform.position, t.transform.rotation) as GameObject;}
		
	}
	
	private Vector3 distV;
	int i;
	// Update is called once per frame
	void Update () {
		bool bo = true;
		for (i = 0; i < numb; i++)
		{distV = Bots[i].transform.position - Player.transform.position;
			if (distV.magnitude > distmax)
			{Bots[i].SetActive(false);
				if (bo )
				{GameObject t = spawnPoints[Random.Range(0,spawnPoints.Length)];
				 bool boo = false;
					for (int i1 = 0;i1 < numb;i1++)
				 {if ((t.transform.position - Bots[i1].transform.position).magnitude < 5.0f) {boo = true;}}
					if ((t.transform.position - Player.transform.position).magnitude > distmin && !boo)
				{
				 Bots[i].transform.position = t.transform.position;
				 Bots[i].transform.rotation = t.transform.rotation;
				 // Resets the waypoint target to the spawn point and maxSpeed to 60, replacing any
				 // value set by a speed zone.
				 Bots[i].GetComponent<bot_AI>().target = t.transform;
				 Bots[i].GetComponent<bot_AI>().maxSpeed = 60.0f;}
				// bo is cleared even when the point is rejected, so only the first far bot found
				// gets an attempt each frame, and a rejected point waits for the next frame.
				bo = false;}
				
			}
			if (distV.magnitude < distmax)
			{if (Bots[i].activeSelf == false)
				{Bots[i].SetActive(true);}}}
	}
}
