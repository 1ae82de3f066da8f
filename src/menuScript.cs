using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start menu: a quit prompt that disables the start and exit buttons while shown.
/// </summary>
public class menuScript : MonoBehaviour {

	public Canvas quitMenu;
	public Button startText;
	public Button exitText;

	void Start () {
		quitMenu = quitMenu.GetComponent<Canvas>();
		startText = startText.GetComponent<Button> ();
		exitText = exitText.GetComponent<Button> ();
		quitMenu.enabled = false;
	}

	public void ExitPress (){

		quitMenu.enabled = true;
		startText.enabled = false;
		exitText.enabled = false;
	}

	public void NoPress (){

		quitMenu.enabled = false;
		startText.enabled = true;
		exitText.enabled = true;
	}

	public void StartLevel(){
		// Scene index 1 in the build list is the first level.
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
	}

	public void ExitGame(){
#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
#else
		Application.Quit();
#endif
	}

	void Update () {
		
	}
}
