using UnityEngine;

/// <summary>
/// Owns pause, death, goal and respawn state; the crab script is disabled while paused and
/// timeScale is set to zero.
/// </summary>
public class PauseAndRespawn : MonoBehaviour {

	public GameObject deathScreen;
	public GameObject pauseMenu;
	public GameObject goalMenu;
	CrabMove player;
	bool paused = false;
	public int currentCheckPoint;
	bool dead = false;
	public Transform[] checkPoints;
	public WaveSystem wSystem;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<CrabMove>();
		wSystem.lastTime = Time.time;
	}

	void Update(){
		// Pause toggling is blocked while dead or at the goal so neither screen can be dismissed
		// with the pause key.
		if(Input.GetButtonDown("Pause") && paused == true && dead == false){
			DeactivatePauseMenu();
		}else if(Input.GetButtonDown("Pause") && paused == false && dead == false){
			ActivatePauseMenu();
		}
	}

	public void Pause(){

		Time.timeScale = 0;
		player.enabled = false;
		paused = true;
	}

	public void Unpause(){

		Time.timeScale = 1;
		player.enabled = true;
		paused = false;
	}

	public void DeathMenu(){

		deathScreen.gameObject.SetActive(true);
		dead = true;
		Pause();
	}

	public void ActivatePauseMenu(){

		pauseMenu.gameObject.SetActive (true);
		Pause();
	}

	public void DeactivatePauseMenu(){

		pauseMenu.gameObject.SetActive (false);
		Unpause();
	}

	/// <summary>
	/// Resets the wave timer so no wave appears right away, moves the camera and the player root to
	/// the current checkpoint, zeroes both bodies' speed and removes all enemies.
	/// </summary>
	public void Retry(){

		deathScreen.gameObject.SetActive(false);
		DeactivatePauseMenu();
		Unpause();
		dead = false;
		wSystem.lastTime = Time.time;

		// currentCheckPoint must stay below checkPoints.Length; each claimed checkpoint raises it
		// by one.
		Camera.main.transform.position = checkPoints[currentCheckPoint].position;

		player.transform.parent.position = checkPoints[currentCheckPoint].position;
		player.GetComponent<Rigidbody2D>().velocity = new Vector3(0,0,0);
		player.transform.parent.GetComponent<Rigidbody2D>().velocity = new Vector3(0,0,0);

		foreach(GameObject o in GameObject.FindGameObjectsWithTag("Enemy")){
			Destroy(o);
		}
	}

	public void Quit(){

#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
#else
		Application.Quit();
#endif
	}

	public void Goal(){
		// The dead flag blocks the pause key, so it cannot resume play under the goal menu.
		dead = true;
		Pause();
		goalMenu.gameObject.SetActive(true);
	}

	public void ChangeScene(int level){
		// The goal menu paused time, and the time scale outlasts the scene.
		Time.timeScale = 1;
		UnityEngine.SceneManagement.SceneManager.LoadScene(level);
	}
}
