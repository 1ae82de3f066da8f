/*
 * Chases the Player-tagged transform every physics step, rotating to face it and mirroring its x
 * scale by which side it is on. A player tag touching it calls the crab's Die, opening the death
 * menu. A bullet is destroyed and starts the death coroutine, which sets dead so FixedUpdate only
 * floats the fish upward by floatSpeed each step. The coroutine then removes the fish after
 * deathTime.
 */
using UnityEngine;
using System.Collections;

public class WolfFish : MonoBehaviour {

	Transform player;
	public float speed;
	public float deathTime;
	public float floatSpeed;
	private Animator anim;
	bool dead = false;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
	}

	void FixedUpdate () {
		if(dead == false){
			move2Target(player.position, speed);
		
			Vector3 difference = player.position - transform.position;
			float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
			// Subtracting 90 degrees points the sprite's up axis at the player. A player straight
			// to the right gives atan2 of 0 and a rotation of -90.
			transform.rotation = Quaternion.Euler(0f,0f, rotationZ - 90);
			
			if(transform.position.x > player.position.x){
				transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
			}else{
				transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
			}
		}else{
			transform.position = new Vector3(transform.position.x, transform.position.y + floatSpeed, transform.position.z);
		}
	}

	void move2Target(Vector2 target, float speed){
		float xUnit;
		float yUnit;
		
		float angle = Vector2.Angle(new Vector2(target.x - transform.position.x, target.y - transform.position.y), new Vector2(1, 0));
		
		float heightAngle = Vector2.Angle(new Vector2(target.x - transform.position.x, target.y - transform.position.y), new Vector2(0,1));
		
		xUnit = transform.position.x + Mathf.Cos(angle * Mathf.Deg2Rad) * speed * Time.deltaTime;
		yUnit = transform.position.y + Mathf.Cos(heightAngle * Mathf.Deg2Rad) * speed * Time.deltaTime;
		
		transform.position = new Vector3(xUnit, yUnit, transform.position.z);
	}

	void OnTriggerEnter2D (Collider2D col){
		if(col.tag == "Player" || col.tag == "Player2"){
			player.GetComponentInChildren<CrabMove>().Die();
		}
		if(col.tag == "Bullet"){
			Destroy(col.gameObject);
			StartCoroutine(Die());
		}
	}

	IEnumerator Die(){
		dead = true;
		anim.SetBool("Dead", true);
		GetComponent<Collider2D>().enabled = false;
		// Sets the clip position to 0.6 seconds before playing.
		GetComponent<AudioSource>().time = 0.6f;
		GetComponent<AudioSource>().Play();
		// Negating x scale mirrors the fish once more as it dies, and FixedUpdate no longer resets
		// the scale while dead.
		transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
		yield return new WaitForSeconds(deathTime);
		Destroy(this.gameObject);
	}
}
