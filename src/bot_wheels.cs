/*
 * Applies bot_engine torque and steering to one WheelCollider and keeps the visible wheel mesh in
 * step. privod, tormoz and povorot choose which of motor, brake and steer this wheel receives.
 * Spin accumulates from the collider's rpm, and rightleft reverses its direction. The mesh's local
 * Euler angles combine the startX/Y/Z offsets, the steer angle and the spin. Its height follows
 * the ground contact, or returns to its starting height when the wheel is off the ground.
 */
using UnityEngine;

public class bot_wheels : MonoBehaviour {
	
	public WheelCollider wheelcol;
	public Transform wheeltrans;
	
	public bool povorot;
	public bool privod;
	public bool tormoz;
	 
	public float startX;
	public float startY;
	public float startZ;
	
	private Vector3 wheelStartPos;
	void Start () {
		wheelStartPos = wheeltrans.localPosition;
		wheelcol = wheelcol.GetComponent<WheelCollider>();
		SKRengine = transform.parent.GetComponent<bot_engine>();}
	
	public float rot;
	public bool rightleft;
	private bot_engine SKRengine;
	
	// Update is called once per frame
	void Update () {
			if (privod)
			{wheelcol.motorTorque = SKRengine.mottorq;}
			if (tormoz)
			{wheelcol.brakeTorque = SKRengine.brktorq;}
			if (povorot)
			{wheelcol.steerAngle = SKRengine.strangl;}
			if (!rightleft)
			{
			// rpm*360/60 is degrees per second; at 120 rpm and a 0.02 s frame, rot grows by 14.4
			// degrees.
			rot += wheelcol.rpm*360/60*Time.deltaTime;}
			
			else
			{rot -= wheelcol.rpm*360/60*Time.deltaTime;}
			
			
			WheelHit hit;
			
			// Keeps rot within about ±360; one correction is enough as long as a single frame adds
			// less than 360 degrees.
			if (rot > 360)
			{rot -= 360;}
			if (rot < -360)
			{rot +=360;}
			
			Vector3 lp;
			if (!povorot)
			{
				// A nonzero y component of the local rotation quaternion flips the sign of the
				// spin applied to the mesh.
				if (transform.localRotation.y == 0.0f)
				{wheeltrans.localRotation = Quaternion.Euler(0.0f + startX,0.0f + startY,0 - rot + startZ);}
				else 
				{wheeltrans.localRotation = Quaternion.Euler(0.0f  + startX,0.0f + startY,0 + rot + startZ);}
					
			}
			
			else 
			{	if (transform.localRotation.y == 0)
				{
					// A negative x scale mirrors the mesh, so the steer angle is negated to keep
					// the visible turn matching the collider.
					if (gameObject.transform.localScale.x>0)
					{wheeltrans.localRotation = Quaternion.Euler(0.0f + startX,0 + wheelcol.steerAngle + startY,0 - rot + startZ);}
					else
					{wheeltrans.localRotation = Quaternion.Euler(0.0f + startX,0 - wheelcol.steerAngle + startY,0 - rot + startZ);}
					
				}
				else 
				{
					if (gameObject.transform.localScale.x>0)
					{wheeltrans.localRotation = Quaternion.Euler(0.0f + startX,0 + wheelcol.steerAngle + startY,0 + rot + startZ);}
					else
					{wheeltrans.localRotation = Quaternion.Euler(0.0f + startX,0 - wheelcol.steerAngle + startY,0 + rot + startZ);}
					
				}
			}
			 
			lp = wheeltrans.localPosition;
			
			if(wheelcol.GetGroundHit(out hit)){
				// Lowers the mesh by how far the wheel centre sits above the contact point, beyond
				// the radius, along the car's up axis; a centre 0.5 above contact with radius 0.4
				// moves it down 0.1.
				lp.y -= Vector3.Dot(wheeltrans.position - hit.point, transform.up) - wheelcol.radius;}
			
			else
			{lp.y = wheelStartPos.y;}
			
			wheeltrans.localPosition = lp;
	}
}
