using UnityEngine;

/// <summary>
/// Shows the goal menu when a player-tagged collider enters; requires an object tagged Respawn that
/// has PauseAndRespawn.
/// </summary>
public class Goal : MonoBehaviour {

	PauseAndRespawn goalGraffic;

	// Use this for initialization
	void Start () {
		goalGraffic = GameObject.FindGameObjectWithTag("Respawn").GetComponent<PauseAndRespawn>();
	}

	void OnTriggerEnter2D (Collider2D col){
		if(col.tag == "Player" || col.tag == "Player2"){
			goalGraffic.Goal();
		}
	}
}
