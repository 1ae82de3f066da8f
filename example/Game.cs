// The host's part of the engine: registers the build list, feeds the player's typed commands to
// the stand-in's input, runs the frames and prints what the screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEditor;

public static class Game {

	static void Main (){
		Start();
		Show(Console.Out);
		string line;
		while(EditorApplication.isPlaying && (line = Console.ReadLine()) != null){
			Command(line, Console.Out);
		}
	}

	/// <summary>
	/// Starts play as the engine does: scene 0 of the build list, loaded and run for one frame.
	/// </summary>
	public static void Start (){
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		SceneManager.buildList.Clear();
		SceneManager.buildList.Add(Scenes.MainMenu);
		SceneManager.buildList.Add(Scenes.Level);
		Time.timeScale = 1;
		Input.axes.Clear();
		EditorApplication.isPlaying = true;
		SceneManager.LoadScene(0);
		PlayerLoop.Frame();
	}

	public static void Command (string line, TextWriter screen){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try{
			switch(words.FirstOrDefault() + "/" + (words.Length - 1)){
			case "hold/2":
				Input.axes[words[1]] = float.Parse(words[2]);
				break;
			case "release/1":
				Input.axes[words[1]] = 0;
				break;
			case "press/1":
				Input.down.Add(words[1]);
				break;
			case "click/2":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Input.down.Add(KeyCode.Mouse0.ToString());
				break;
			case "button/1":
				Click(words[1], screen);
				break;
			case "run/1":
				for(int i = int.Parse(words[1]); i > 0 && EditorApplication.isPlaying; i --){
					PlayerLoop.Frame();
				}
				Show(screen);
				break;
			default:
				throw new FormatException();
			}
		}catch(FormatException){
			screen.WriteLine("unknown command: " + line);
		}
	}

	/// <summary>
	/// As the engine's event system: only a button on an active object, enabled, on an enabled
	/// canvas takes the click.
	/// </summary>
	static void Click (string name, TextWriter screen){
		Button button = PlayerLoop.Active().Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
		Transform t = button?.transform;
		while(t != null && t.GetComponent<Canvas>() == null){
			t = t.parent;
		}
		if(button != null && button.enabled && t?.GetComponent<Canvas>().enabled == true){
			button.onClick();
		}else{
			screen.WriteLine("no button " + name + " to click");
		}
	}

	public static void Show (TextWriter screen){
		screen.WriteLine($"-- time {Time.time:0.00}");
		foreach(GameObject o in PlayerLoop.Active()){
			Vector3 scale = o.transform.localScale;
			screen.WriteLine($"{o.name} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00})"
				+ string.Concat(o.GetComponent<Animator>()?.parameters.Select(p => $" {p.Key}={p.Value:0.##}") ?? [])
				+ (o.GetComponent<SpriteRenderer>() is SpriteRenderer s ? $" colour ({s.color.r:0.00}, {s.color.g:0.00}, {s.color.b:0.00}, {s.color.a:0.00})" : "")
				+ (scale.x != 1 || scale.y != 1 || scale.z != 1 ? $" scale ({scale.x}, {scale.y}, {scale.z})" : "")
				+ (o.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : "")
				+ (o.GetComponent<Canvas>() is Canvas canvas ? (canvas.enabled ? " shows" : " hidden") : "")
				+ (o.GetComponent<Button>()?.enabled == false ? " (off)" : ""));
		}
		foreach(AudioSource sound in PlayerLoop.objects.Select(o => o.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying)){
			screen.WriteLine($"sound: {sound.gameObject.name} from {sound.time:0.0}s");
			sound.isPlaying = false;
		}
	}
}
