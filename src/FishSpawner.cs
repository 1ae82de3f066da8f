/*
 * Spawns fish forever, first at Start and then every spawnTime seconds. Each fish is a random pick
 * of fish[0] or fish[1], placed on a random edge of a box 2·xDist by 2·yDist centred on the
 * spawner.
 */
using UnityEngine;
using System.Collections;

public class FishSpawner : MonoBehaviour {

	public float xDist, yDist;
	public GameObject[] fish;
	public float spawnTime;

	void Start () {
		StartCoroutine(spawnFish());
	}

	IEnumerator spawnFish (){
		while(true){
			// Side 0 is the top edge, 1 the left, 2 the right and 3 the bottom. The minus signs on
			// random offsets only mirror a range that is already symmetric.
			int side = Random.Range(0,4);
			int fishIndex = Random.Range(0,2);
			switch (side){
			case 0:
				Instantiate(fish[fishIndex], new Vector3(transform.position.x + Random.Range(-xDist,xDist), transform.position.y + yDist,0), Quaternion.identity);
				break;
			case 1:
				Instantiate(fish[fishIndex], new Vector3(transform.position.x - xDist, transform.position.y - Random.Range(-yDist,yDist),0), Quaternion.identity);
				break;
			case 2:
				Instantiate(fish[fishIndex], new Vector3(transform.position.x + xDist, transform.position.y + Random.Range(-yDist,yDist),0), Quaternion.identity);
				break;
			case 3:
				Instantiate(fish[fishIndex], new Vector3(transform.position.x - Random.Range(-xDist,xDist), transform.position.y - yDist,0), Quaternion.identity);
				break;
			}

			yield return new WaitForSeconds(spawnTime);
		}
	}
}
