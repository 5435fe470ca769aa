/*
 * Swaps object a for optional object b while a Player-tagged collider stays in the trigger, and
 * swaps back 0.5 seconds after it leaves.
 */
using UnityEngine;

public class Staircase : MonoBehaviour {
	private float t;
	
	public GameObject a;
	public GameObject b;
	
	private bool hidden;
	
	void Start () {
	}
	
	void Update () {
		t -= Time.deltaTime;
		// The hidden flag limits SetActive calls to the two transitions.
		if (t > 0 && !hidden) {
			a.SetActive(false);
			if (b) {
				b.SetActive(true);
			}
			hidden = true;
		} else if (t <= 0 && hidden) {
			hidden = false;
			a.SetActive(true);
			if (b) {
				b.SetActive(false);
			}
		}
	}
	
	void OnTriggerStay(Collider col) {
		if (col.tag == "Player") {
			t = 0.5f;
		}
	}
}
