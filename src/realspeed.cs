/*
 * Tracks the rigidbody's signed speed along its forward axis, negative when reversing, scaled by
 * 4.1, with a rounded copy in spe.
 */
using UnityEngine;

public class realspeed : MonoBehaviour {
	public float Speed;
	public int spe;
	private Rigidbody SKRrigidbody;
	void Start () 
	{
		SKRrigidbody = gameObject.GetComponent<Rigidbody>();
	}   
	void FixedUpdate () 
	{
	    Speed = Vector3.Dot(SKRrigidbody.velocity,transform.forward ) * 4.1f;
	}
	void Update () 
	{
	 spe = Mathf.RoundToInt(Speed);
	} 
}
