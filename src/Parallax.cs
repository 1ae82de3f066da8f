/*
 * Each frame, shifts every background layer horizontally by the camera's x movement since the last
 * frame, scaled by that layer's factor.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

	public Transform[] backGround;
	public float[] parallaxScale;

	private Transform cam;
	private Vector3 previousCamPos;

	// Use this for initialization
	void Start () {
		cam = Camera.main.GetComponent<Transform>();
		previousCamPos = cam.position;
	}

	// Update is called once per frame
	void Update () {
		for(int i = 0; i < backGround.Length; i ++){
			// With a scale of 0.5 and the camera moving 2 units right, the layer moves 1 unit
			// right. parallaxScale must hold an entry for every layer.
			backGround[i].position = new Vector3(backGround[i].position.x - (previousCamPos.x - cam.position.x) * parallaxScale[i], backGround[i].position.y, backGround[i].position.z);
		}
		previousCamPos = cam.position;
	}
}
