/*
 * Opens a checkpoint the first time a collider whose parent is tagged Player enters it, and raises
 * the respawn system's checkpoint index by one.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

	PauseAndRespawn checkPointSystem;
	public bool claimed = false;

	// Use this for initialization
	void Start () {
		checkPointSystem = FindObjectOfType<PauseAndRespawn>();
		if(claimed == true){
			GetComponentInChildren<Animator>().SetBool("Open", true);
		}
	}

	void OnTriggerEnter2D (Collider2D col){
		if(col.transform.parent != null){
			if(col.transform.parent.tag == "Player" && claimed == false){
				claimed = true;
				GetComponentInChildren<Animator>().SetBool("Open", true);
				// The claimed flag lets each checkpoint count once, and the index counts claims,
				// not which checkpoint was touched.
				checkPointSystem.currentCheckPoint ++;
			}
		}
	}
}
