/*
 * Pushes the rocket along its local negative x each frame and, on any collision, blasts everything
 * within 3 units outward and sends it Gib.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
	
	public GameObject explosion;
	
	private bool exploded;
	
	void Start () {
		
	}
	
	void Update () {
		rigidbody.AddForce(-transform.right*100);
	}
	
	void OnCollisionEnter(Collision col) {
		Collider[] nearby = Physics.OverlapSphere(transform.position,3f);
		// The explosion effect spawns once, but each later collision still pushes and gibs nearby
		// colliders.
		if (!exploded) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			exploded = true;
		}
		
		foreach (Collider c in nearby) {
			if (c.rigidbody) {
				c.rigidbody.AddForce((c.transform.position-transform.position).normalized * 1000);
			}
			c.SendMessage("Gib", SendMessageOptions.DontRequireReceiver);
		}
		
		transform.FindChild("Missile").gameObject.SetActive(false);
		transform.FindChild("Smoke").particleSystem.enableEmission = false;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
}
