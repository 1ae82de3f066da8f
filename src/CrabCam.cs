/*
 * Follows the Player-tagged transform plus the adjust offset. Each axis eases toward the target
 * only while the gap is outside that axis's margin. The result is optionally clamped to the minPos
 * to maxPos box, and z is kept at -10.
 */
using UnityEngine;

public class CrabCam : MonoBehaviour {

	Transform camTarget;

	public Vector2 margin, smooth, adjust;
	public bool useConstraints = false;

	public Vector2 minPos, maxPos;

	Vector2 target;

	void Start () {
		camTarget = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
	}

	bool CheckXMargin(){
		return Mathf.Abs(transform.position.x - (camTarget.position.x + adjust.x)) > margin.x;
	}

	bool CheckYMargin(){
		return Mathf.Abs(transform.position.y - (camTarget.position.y + adjust.y)) > margin.y;
	}
	
	void Update () {
		if(camTarget != null){
			target = transform.position;
			if(CheckXMargin()){
				// Lerp by smooth times deltaTime closes a fraction of the gap each frame. For
				// example, smooth 2 at a 0.02 s frame closes 4% of the gap.
				target.x = Mathf.Lerp(transform.position.x, camTarget.position.x + adjust.x, smooth.x * Time.deltaTime);
			}
			if(CheckYMargin()){
				target.y = Mathf.Lerp(transform.position.y, camTarget.position.y + adjust.y, smooth.y * Time.deltaTime);
			}

			if(useConstraints){
				target.x = Mathf.Clamp(target.x, minPos.x, maxPos.x);
				target.y = Mathf.Clamp(target.y, minPos.y, maxPos.y);

			}

			transform.position = new Vector3 (target.x, target.y, -10);
		}
	}
}
