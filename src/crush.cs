/*
 * On each collision, plays a crash sound and briefly spawns a particle prefab facing along the
 * contact normal.
 */
using UnityEngine;

public class crush : MonoBehaviour {
	
	public GameObject PartPrefab;
	public AudioClip crash;
	public float sila;
	void OnCollisionEnter(Collision collision){
		foreach(ContactPoint contact in collision.contacts) {
			// Strength is the relative velocity's component along each contact normal. Every
			// contact above 0.1 plays the clip and spawns one particle at the first contact point,
			// and the particle is destroyed after 1 second.
			sila = Vector3.Project(collision.relativeVelocity, contact.normal).magnitude;
			if (sila>0.1f) {
				GetComponent<AudioSource>().PlayOneShot(crash,1);
				ContactPoint contact1 = collision.contacts[0];
				Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact1.normal);
				Vector3 position = contact1.point;
				GameObject Part = Instantiate(PartPrefab, position, rotation) as GameObject;
				Destroy(Part, 1);
			}
		}
	
	}
}
