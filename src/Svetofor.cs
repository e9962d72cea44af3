/*
 * Cycles a traffic light through four timed phases. Each phase turns on one group of objects (o1
 * to o4) and turns off the other three. A shared timer wraps every t4 seconds, and Start puts each
 * light at a random point in the cycle.
 */
using UnityEngine;

public class Svetofor : MonoBehaviour {
	/// <summary>
	/// Loop index shared by all the switching loops below.
	/// </summary>
	int i;
	/// <summary>
	/// Phase boundaries in seconds within one cycle. With the defaults, o1 is on for 0 to 15, o2
	/// for 15 to 16, o3 for 16 to 31 and o4 for 31 to 32. The values must rise in this order for
	/// every phase to be reached.
	/// </summary>
	public float t1=15, t2 = 16, t3 = 31, t4 = 32;
	public float time = 0;
	public short n = -1, lastn = -1;
	public GameObject[] o1;
	public GameObject[] o2;
	public GameObject[] o3;
	public GameObject[] o4;
	// Use this for initialization
	void Start () {
		// Starting at a random time keeps lights that share these settings from switching in step.
		time = Random.Range (0, t4);
	
	}

	// Update is called once per frame
	void Update () {
		time+=Time.deltaTime;
		if (time > t4) {
			// Subtracting t4 rather than setting the timer to zero keeps the overshoot. For
			// example, 32.02 becomes 0.02.
			time-=t4;
		}
		// Keep the previous phase so that objects are switched only on the frame the phase
		// changes, not every frame.
		lastn = n;
		// The bounds are strict, so when time lands exactly on a boundary, n keeps its value from
		// the last frame.
		if (time > 0 &&time<t1) {
			n = 0;
		}
		if (time > t1 &&time<t2) {
			n = 1;
		}
		if (time > t2 &&time<t3) {
			n = 2;
		}
		if (time > t3 &&time<t4) {
			n = 3;
		}
		// On a change, the three other groups are turned off before the current group is turned
		// on.
		if (lastn!=n) {
			if(n==0){
				i =0;
				while(i<o2.Length){
					o2[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o3.Length){
					o3[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o4.Length){
					o4[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o1.Length){
					o1[i].SetActive(true);
					i++;
				}
			}
			if(n==1){
				i =0;
				while(i<o1.Length){
					o1[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o3.Length){
					o3[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o4.Length){
					o4[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o2.Length){
					o2[i].SetActive(true);
					i++;
				}
			}
			if(n==2){
				i =0;
				while(i<o1.Length){
					o1[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o2.Length){
					o2[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o4.Length){
					o4[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o3.Length){
					o3[i].SetActive(true);
					i++;
				}
			}
			if(n==3){
				i =0;
				while(i<o1.Length){
					o1[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o2.Length){
					o2[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o3.Length){
					o3[i].SetActive(false);
					i++;
				}
				i =0;
				while(i<o4.Length){
					o4[i].SetActive(true);
					i++;
				}
			}
		}
	}
}
