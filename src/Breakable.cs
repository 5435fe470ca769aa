/*
 * Replaces the object with a spawned gib model: Melee does so with probability breakChance, Gib
 * always does.
 */
using UnityEngine;

public class Breakable : MonoBehaviour {
	public GameObject gibModel;
	[Range(0,1)]
	public float breakChance = 1;
		
	
	public void Melee() {
		if (Random.value <= breakChance) {
			Gib();
		}
	}
	
	public void Gib() {
		Instantiate (gibModel, this.transform.position, this.transform.rotation);
		Destroy(gameObject);
	}
}
