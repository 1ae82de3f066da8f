// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: animator,
// sound, sprite, camera and UI parts only keep what they are given, for the host to show; scene
// loading, the editor's play flag and a player's Quit. No rendering, sound or animation clips.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Animator : Behaviour {

		public Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool (string name, bool value){
			parameters[name] = value;
		}

		public void SetFloat (string name, float value){
			parameters[name] = value;
		}
	}

	public class AudioSource : Behaviour {

		public float time;
		public bool isPlaying;

		/// <summary>
		/// Marks the source playing from its time; the host stops it once shown, as its clip is blank.
		/// </summary>
		public void Play (){
			isPlaying = true;
		}
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Canvas : Behaviour {
	}

	/// <summary>
	/// Quitting a built player ends play, as the editor's play flag does.
	/// </summary>
	public static class Application {

		public static void Quit (){
			UnityEditor.EditorApplication.isPlaying = false;
		}
	}

	/// <summary>
	/// Orthographic, over a fixed screen of 800 by 600 pixels.
	/// </summary>
	public class Camera : Behaviour {

		public const float screenWidth = 800, screenHeight = 600;
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint (Vector3 position){
			float unitsPerPixel = orthographicSize * 2 / screenHeight;
			return new Vector3(transform.position.x + (position.x - screenWidth / 2) * unitsPerPixel, transform.position.y + (position.y - screenHeight / 2) * unitsPerPixel, transform.position.z + position.z);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour {
		public Action onClick;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {

		/// <summary>
		/// The host's build list: each entry lays out its scene.
		/// </summary>
		public static List<Action> buildList = new List<Action>();
		internal static int pending = -1;

		/// <summary>
		/// The scene is swapped before the next frame; Time.timeScale stays as it was.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex){
			pending = sceneBuildIndex;
		}
	}
}

namespace UnityEditor {

	public static class EditorApplication {
		public static bool isPlaying = true;
	}
}
