// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: objects,
// components, time, input and the host's frame loop, only as far as the scripts in src/ call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {

		public string name;

		public static implicit operator bool (Object o){
			return o is not null;
		}

		/// <summary>
		/// The object leaves the scene at the end of the frame.
		/// </summary>
		public static void Destroy (GameObject o){
			PlayerLoop.destroyed.Add(o);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation){
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.SetActive(original.activeSelf);
			foreach(Component c in original.components.Skip(1)){
				copy.components.Add(c.CopyTo(copy));
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			return copy;
		}

		public static T FindObjectOfType<T> (){
			return PlayerLoop.Components<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// A prefab is kept out of the scene; Instantiate puts copies of it there.
		/// </summary>
		public GameObject (string name = "GameObject", bool prefab = false){
			this.name = name;
			transform = AddComponent<Transform>();
			if(!prefab){
				PlayerLoop.objects.Add(this);
			}
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value){
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> (){
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T> (){
			return components.OfType<T>().Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>())).FirstOrDefault(c => c != null);
		}

		public static GameObject FindGameObjectWithTag (string tag){
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag){
			return PlayerLoop.Active().Where(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> (){
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T> (){
			return gameObject.GetComponentInChildren<T>();
		}

		internal Component CopyTo (GameObject owner){
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;

		public void StartCoroutine (IEnumerator routine){
			PlayerLoop.Resume(this, routine);
		}

		/// <summary>
		/// Calls the message method of that name, private or not, as the engine finds it.
		/// </summary>
		internal void Send (string message, params object[] args){
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class WaitForSeconds {

		public float seconds;

		public WaitForSeconds (float seconds){
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Positions are world positions; moving a parent moves its children with it.
	/// </summary>
	public class Transform : Component {

		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return worldPosition; }
			set {
				foreach(Transform child in children){
					child.position = child.position + (value - worldPosition);
				}
				worldPosition = value;
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Mouse0 }

	/// <summary>
	/// Set by the host: an axis stays held until changed; a button or key name put in down is down
	/// for the next frame only.
	/// </summary>
	public static class Input {

		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> down = new HashSet<string>();
		public static Vector3 mousePosition;

		public static float GetAxis (string axisName){
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetButtonDown (string buttonName){
			return down.Contains(buttonName);
		}

		public static bool GetKeyDown (KeyCode key){
			return down.Contains(key.ToString());
		}
	}

	/// <summary>
	/// The host's frame loop: each frame is one fixed step of 0.02 seconds of scaled time.
	/// </summary>
	public static class PlayerLoop {

		public static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static int frameCount;

		public static IEnumerable<GameObject> Active (){
			return objects.Where(o => o.activeInHierarchy);
		}

		internal static IEnumerable<T> Components<T> (){
			return Active().SelectMany(o => o.components).OfType<T>();
		}

		static List<MonoBehaviour> Behaviours (bool started){
			return Components<MonoBehaviour>().Where(b => b.enabled && b.started == started).ToList();
		}

		public static void Frame (){
			if(SceneManager.pending >= 0){
				objects.Clear();
				routines.Clear();
				SceneManager.buildList[SceneManager.pending]();
				SceneManager.pending = -1;
			}
			frameCount ++;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach(MonoBehaviour b in Behaviours(false)){
				b.started = true;
				b.Send("Start");
			}
			if(Time.timeScale > 0){
				Behaviours(true).ForEach(b => b.Send("FixedUpdate"));
				Physics2D.Step();
			}
			Behaviours(true).ForEach(b => b.Send("Update"));
			foreach(var r in routines.ToList()){
				bool live = objects.Contains(r.owner.gameObject) && r.owner.gameObject.activeInHierarchy;
				if(!live || (r.frame < frameCount && Time.time >= r.until)){
					routines.Remove(r);
					if(live){
						Resume(r.owner, r.routine);
					}
				}
			}
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			Input.down.Clear();
		}

		/// <summary>
		/// Runs the routine to its next yield and waits there for the seconds it gives.
		/// </summary>
		internal static void Resume (MonoBehaviour owner, IEnumerator routine){
			if(routine.MoveNext()){
				routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frameCount));
			}
		}
	}
}
