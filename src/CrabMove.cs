using UnityEngine;

/// <summary>
/// Sits on a child of the player root; the root holds the FixedJoint2D used for gripping and the
/// AudioSource for shots.
/// </summary>
public class CrabMove : MonoBehaviour {

	Rigidbody2D body;
	public float accel;
	public float swimAccel;
	public float swimAnimSpeed;
	public float decel;
	public float maxSpeed;
	public float jumpForce;
	public float groundCheckRadius;
	public float shotCooldown;
	public GameObject bullet;
	public float bulletSpeed;

	public LayerMask ground;
	public Transform right;
	public Transform[] groundCheckTransforms;
	public PauseAndRespawn death;

	Animator anim;
	FixedJoint2D fix;
	float lastShot;
	AudioSource source;
	float movement;

	void Start () {
		body = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
		fix = transform.parent.GetComponent<FixedJoint2D>();
		source = transform.parent.GetComponent<AudioSource>();
	}

	void Update () {
		// Key presses last one rendered frame, so the shot is read here and not in FixedUpdate.
		if(Input.GetKeyDown(KeyCode.Mouse0) && Time.time > lastShot + shotCooldown){
			source.Play();
			lastShot = Time.time;
			GameObject shot = Instantiate(bullet, transform.position, Quaternion.identity);
			// Aim is the vector to the mouse in the 2D plane, the camera's depth left out, clamped
			// to length 1, so a cursor closer than one unit gives a slower shot.
			Vector2 shotDir = Vector3.ClampMagnitude((Vector2)(Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position), 1);
			shot.GetComponent<Rigidbody2D>().velocity = shotDir * bulletSpeed;
		}
	}

	void FixedUpdate () {

		// Walking force when at least one ground probe touches, swimming force when none do; both
		// stop adding force once speed reaches maxSpeed.
		if(Input.GetAxis("Horizontal") != 0 && body.velocity.magnitude < maxSpeed && groundCheck() >= 1){
			body.AddForce(FindRight() * accel * Input.GetAxis("Horizontal"));
		}

		if(Input.GetAxis("Horizontal") != 0 && body.velocity.magnitude < maxSpeed && groundCheck() == 0){
			body.AddForce(FindRight() * swimAccel * Input.GetAxis("Horizontal"));
		}

		// Force is added on every physics step while up is held on ground, so a longer press gives
		// a stronger jump until the probe leaves the ground.
		if (Input.GetAxis("Vertical") > 0 && groundCheck() >= 1) {
			body.AddForce(new Vector2(0f,jumpForce));
		}

		// Holding down on ground enables the root's joint to grip; it releases as soon as either
		// condition fails.
		if(Input.GetAxis("Vertical") < 0 && groundCheck() >= 1){
			fix.enabled = true;
			anim.SetBool("Holding", true);
		}else{
			fix.enabled = false;
			anim.SetBool("Holding",false);
		}
		if(groundCheck() == 0){
			anim.SetFloat("Speed", Input.GetAxis("Horizontal") * swimAnimSpeed);
		}else{
			anim.SetFloat("Speed", body.velocity.x);
		}
	}

	/// <summary>
	/// Returns 0 to 2, one for each probe that touches the ground.
	/// </summary>
	int groundCheck(){
		int contacts = 0;
		if(Physics2D.OverlapCircle(groundCheckTransforms[0].position, groundCheckRadius, ground)){
			contacts ++;
		}

		if(Physics2D.OverlapCircle(groundCheckTransforms[1].position, groundCheckRadius, ground)){
			contacts ++;
		}
		return contacts;
	}

	/// <summary>
	/// Uses the offset to the right marker as the move direction, so it follows the crab's rotation
	/// and its length scales the force.
	/// </summary>
	Vector2 FindRight(){

		return right.position - transform.position;
	}

	public void Die(){
		death.DeathMenu();
	}
}
