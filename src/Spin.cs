using UnityEngine;

public class Spin : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// Turns 100 degrees per second about world up, around its own position.
		transform.RotateAround(transform.position, Vector3.up, Time.deltaTime*100f);
	}
}
