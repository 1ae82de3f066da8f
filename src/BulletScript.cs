/*
 * Destroys its own object duration seconds after Start, using a coroutine to wait.
 */
using UnityEngine;
using System.Collections;

public class BulletScript : MonoBehaviour {

	public float duration;
	
	void Start () {
		StartCoroutine(deSpawn());
	}
	
	IEnumerator deSpawn(){
		yield return new WaitForSeconds(duration);
		Destroy(this.gameObject);
	}
}
