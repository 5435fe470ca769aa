/*
 * Destroys its own game object ten seconds after Start, through a waiting coroutine.
 */
using UnityEngine;
using System.Collections;

public class Autodelete : MonoBehaviour {
	
	void Start () {
		StartCoroutine(DeleteSelf());
	}
	
	IEnumerator DeleteSelf() {
		yield return new WaitForSeconds(10f);
		Destroy(gameObject);
	}
}
