using UnityEngine;

/// <summary>
/// Spawns a wave spawnDistance to the right of the player each time intervalVar plus intervalBase
/// seconds pass.
/// </summary>
public class WaveSystem : MonoBehaviour {

	Transform player;
	public GameObject wave;

	public float intervalBase;
	public float intervalVar;
	public float spawnDistance;

	public float lastTime;
	private float intervalVarFactor = 1;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		lastTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

		// intervalVarFactor stays 1, so the interval is fixed; with base 3 and var 2 a wave comes
		// every 5 seconds.
		if((intervalVar * intervalVarFactor + intervalBase + lastTime) < Time.time){
			Instantiate(wave, new Vector3(player.position.x + spawnDistance, player.position.y, 0), Quaternion.identity);
			lastTime = Time.time;
		}
	}
}
