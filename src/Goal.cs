/*
 * When a Player or Player2 tag enters, the Respawn-tagged object's PauseAndRespawn pauses play and
 * shows the goal menu.
 */
using UnityEngine;

public class Goal : MonoBehaviour {

	PauseAndRespawn pauseAndRespawn;

	// Use this for initialization
	void Start () {
		pauseAndRespawn = GameObject.FindGameObjectWithTag("Respawn").GetComponent<PauseAndRespawn>();
	}

	void OnTriggerEnter2D (Collider2D col){
		if(col.tag == "Player" || col.tag == "Player2"){
			pauseAndRespawn.Goal();
		}
	}
}
