/*
 * Moves a wave left by speed units each frame and destroys it once its x falls below the player's
 * x plus deSpawn.
 */
using UnityEngine;

public class Wave : MonoBehaviour {

	public Vector2 waveStrength;
	public Vector2 waveStrengthBase;
	public float speed;
	public float deSpawn;

	Transform player;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(transform.position.x - speed, transform.position.y, transform.position.z);

		if(transform.position.x < player.position.x + deSpawn){
			Destroy(this.gameObject);
		}
	}
}
