/*
 * Chases the Player-tagged transform every physics step, rotating to face it and mirroring its x
 * scale by side. A player tag touching it calls the crab's Die. A bullet is destroyed and starts
 * the death coroutine, which sets dead so FixedUpdate only floats the enemy upward by floatSpeed
 * each step. The coroutine also disables the collider so no further hits land, and destroys the
 * object after deathTime.
 */
using UnityEngine;
using System.Collections;

public class Squipt : MonoBehaviour {

	Transform player;
	bool dead = false;
	public float speed;
	public float deathTime;
	public float floatSpeed;
	private Animator anim;

	// Use this for initialization
	void Start () {
		// Each colour channel is random between 180/255 and 1, giving a light random tint.
		GetComponent<SpriteRenderer>().color = new Color(Random.Range(180f,255f) / 255, Random.Range(180f,255f) / 255, Random.Range(180f,255f) / 255, 1);
		anim = GetComponentInChildren<Animator>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		anim.SetFloat("Speed", 1);
	}
	
	void FixedUpdate () {
		if(dead == false){
			move2Target(player.position, speed);

			Vector3 difference = player.position - transform.position;
			float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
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

		// The x step is the cosine of the angle to the right axis, and the y step the cosine of
		// the angle to the up axis. Together they form the unit direction to the target. At 45
		// degrees, each axis moves about 0.707 of speed per second.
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
		anim.SetFloat("Speed", 0);
		anim.SetBool("Dead", true);
		GetComponent<AudioSource>().time = 0.6f;
		GetComponent<AudioSource>().Play();
		GetComponent<Collider2D>().enabled = false;
		yield return new WaitForSeconds(deathTime);
		Destroy(this.gameObject);
	}
}
