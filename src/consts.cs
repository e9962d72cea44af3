/*
 * Holds one static count, readable anywhere as consts.KolvoCar.
 */
using UnityEngine;

public class consts : MonoBehaviour {
	
	public static int KolvoCar = 6;
	
	
}   
