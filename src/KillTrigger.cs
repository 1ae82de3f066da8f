/*
 * A Player or Player2 tag entering calls Die on the CrabMove under the Player-tagged object, which
 * opens the death menu.
 */
using UnityEngine;

public class KillTrigger : MonoBehaviour {

	Transform player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
	}
	
	void OnTriggerEnter2D (Collider2D col){
		if(col.tag == "Player" || col.tag == "Player2"){
			player.GetComponentInChildren<CrabMove>().Die();
		}
	}
}
