/*
 * Bobs a shell up and down. When a Player or Player2 tag touches it, the shell adds to the shared
 * count, writes it to the counter text, plays the Player2 object's sound and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Collectibles : MonoBehaviour {

	Text counter;
	/// <summary>
	/// Static, so one count is shared by every shell instance.
	/// </summary>
	public static int shells;
	public float bob;
	
	void Start () {
		counter = GameObject.FindGameObjectWithTag("ShellCounter").GetComponent<Text>();
	}
	
	void Update () {
		transform.position = new Vector3(transform.position.x, transform.position.y + Mathf.Sin(Time.time) * bob, transform.position.z);
	}

	void OnTriggerEnter2D (Collider2D col){
		if(col.tag == "Player" || col.tag == "Player2"){
			shells ++;
			counter.text = "X " + shells.ToString();
			Destroy(this.gameObject);
			GameObject.FindGameObjectWithTag("Player2").GetComponent<AudioSource>().Play();
		}
	}
}
