// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: 2D bodies that
// move by their velocity and drag, box colliders, OverlapCircle and trigger messages. No gravity
// and no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {

		public Vector2 velocity;
		public float mass = 1;
		public float drag;

		/// <summary>
		/// Changes the velocity by force / mass over the current step.
		/// </summary>
		public void AddForce (Vector2 force){
			velocity = velocity + force * (Time.deltaTime / mass);
		}
	}

	/// <summary>
	/// While enabled, holds its body, and what that body carries, still.
	/// </summary>
	public class FixedJoint2D : Behaviour {
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	/// <summary>
	/// Axis-aligned: neither rotation nor scale changes it.
	/// </summary>
	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Vector2 Centre => (Vector2)transform.position + offset;

		/// <summary>
		/// How far the point lies outside this box, grown by extra, on each axis.
		/// </summary>
		internal Vector2 Gap (Vector2 point, Vector2 extra){
			return new Vector2(System.Math.Max(Mathf.Abs(point.x - Centre.x) - size.x / 2 - extra.x, 0), System.Math.Max(Mathf.Abs(point.y - Centre.y) - size.y / 2 - extra.y, 0));
		}

		internal bool Overlaps (BoxCollider2D other){
			return Gap(other.Centre, other.size * 0.5f).magnitude == 0;
		}
	}

	public static class Physics2D {

		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<BoxCollider2D> Colliders (){
			return PlayerLoop.Components<BoxCollider2D>().Where(c => c.enabled).ToList();
		}

		/// <summary>
		/// A collider on one of the mask's layers that the circle touches, or null.
		/// </summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask){
			return Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
				&& c.Gap(point, new Vector2(0, 0)).magnitude <= radius);
		}

		/// <summary>
		/// Moves each body by its velocity; a body on a child of another body moves the outermost
		/// one, unless that one's joint holds it. Then sends OnTriggerEnter2D for each new overlap.
		/// </summary>
		internal static void Step (){
			foreach(Rigidbody2D body in PlayerLoop.Components<Rigidbody2D>().ToList()){
				Transform moved = body.transform;
				for(Transform t = moved.parent; t != null; t = t.parent){
					if(t.GetComponent<Rigidbody2D>() != null){
						moved = t;
					}
				}
				if(moved.GetComponent<FixedJoint2D>()?.enabled != true){
					moved.position = moved.position + (Vector3)(body.velocity * Time.deltaTime);
				}
				body.velocity = body.velocity * (1 / (1 + body.drag * Time.deltaTime));
			}
			List<BoxCollider2D> all = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < all.Count; i ++){
				for(int j = i + 1; j < all.Count; j ++){
					if((all[i].isTrigger || all[j].isTrigger) && all[i].Overlaps(all[j]) && now.Add((all[i], all[j])) && !touching.Contains((all[i], all[j]))){
						Enter(all[i], all[j]);
						Enter(all[j], all[i]);
					}
				}
			}
			touching = now;
		}

		static void Enter (Collider2D self, Collider2D other){
			foreach(MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList()){
				b.Send("OnTriggerEnter2D", other);
			}
		}
	}
}
