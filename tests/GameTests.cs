// Each job of the game, played through the scenes of example/ by the commands a player types.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEditor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance, and so runs the constructor, for each test. Engine state is static,
/// which is why parallel runs are turned off.
/// </summary>
public class GameTests {

	public GameTests (){
		// Time.time and Collectibles.shells are not reset, so tests measure them from the value
		// they find.
		Game.Start();
	}

	static string Do (params string[] commands){
		StringWriter screen = new StringWriter();
		foreach(string command in commands){
			Game.Command(command, screen);
		}
		return screen.ToString();
	}

	/// <summary>
	/// Steps one frame at a time and returns every frame's screen; reaching maxFrames without done
	/// fails. Game.Show stops each sound it lists, so a sound appears in one frame only.
	/// </summary>
	static string RunUntil (Func<bool> done, int maxFrames = 2000){
		string screen = "";
		for(int i = 0; i < maxFrames && !done(); i ++){
			screen += Do("run 1");
		}
		Assert.True(done());
		return screen;
	}

	/// <summary>
	/// Searches inactive objects too, so hidden menus are found; a destroyed object is gone from
	/// the end of its frame.
	/// </summary>
	static GameObject Find (string name){
		return PlayerLoop.objects.FirstOrDefault(o => o.name == name);
	}

	static Vector3 Pos (string name){
		return Find(name).transform.position;
	}

	static object Param (string name, string parameter){
		return Find(name).GetComponent<Animator>().parameters[parameter];
	}

	static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");

	/// <summary>
	/// Starts the level from the menu; its fish spawner stays off unless the test is about fish.
	/// </summary>
	static void Level (bool fish = false){
		if(!fish){
			// The spawner is deactivated right after layout and before the frame sends Start, so
			// it never starts. Game.Start rebuilds the list, so this override does not leak into
			// later tests.
			SceneManager.buildList[1] = () => { Scenes.Level(); Find("FishSpawner").SetActive(false); };
		}
		// The scene is swapped at the start of the next frame, so run 1 is needed before the
		// level's objects exist.
		Do("button Start", "run 1");
	}

	static string ClickAt (Vector3 world){
		Vector3 cam = Pos("Main Camera");
		// Inverts Camera.ScreenToWorldPoint: size 5 over 600 pixels gives 60 pixels per unit
		// around (400, 300). A point 2 right of and 1 below the camera gives click 520 240.
		return $"click {400 + (world.x - cam.x) * 60} {300 + (world.y - cam.y) * 60}";
	}

	[Fact]
	public void MainMenuShowsAndHidesTheQuitPromptStartsTheLevelAndYesEndsPlay (){
		string prompt = Do("button Exit", "run 1");
		Assert.Contains("QuitMenu (0.00, 0.00) shows", prompt);
		// While the prompt shows, the Start button is disabled, so Game.Click refuses it.
		Assert.Contains("Start (0.00, 0.00) (off)", prompt);
		Assert.Contains("no button Start to click", Do("button Start"));
		Assert.Contains("QuitMenu (0.00, 0.00) hidden", Do("button No", "run 1"));
		Assert.Contains("unknown command: dance", Do("dance"));
		Do("button Start", "run 1");
		Assert.NotNull(Find("Crab"));
		Game.Start();
		Do("button Exit", "button Yes");
		Assert.False(EditorApplication.isPlaying);
	}

	[Fact]
	public void TheCrabGripsWalksJumpsAndSwims (){
		Level();
		Do("hold Vertical -1", "hold Horizontal 1", "run 10");
		// With Vertical at -1 the crab must not move at all, even with Horizontal held.
		Assert.Equal(0, Pos("Crab").x);
		Assert.Equal(true, Param("Crab", "Holding"));
		Do("release Vertical", "run 20");
		Assert.True(Pos("Crab").x > 1);
		Assert.Equal(false, Param("Crab", "Holding"));
		Assert.InRange((float)Param("Crab", "Speed"), 4, 6);
		Do("hold Vertical 1", "run 10", "release Vertical", "run 5");
		Assert.True(Pos("Crab").y > 0.2f);
		Assert.Equal(2f, Param("Crab", "Speed"));
	}

	[Fact]
	public void ACrabWithOnlyItsSecondProbeOnTheGroundStillWalks (){
		Level();
		Do("hold Horizontal 1");
		// At x 6 the front probe, at 6.3, lies 0.3 past the ground, beyond radius 0.1; only the
		// back probe at 5.7 still touches.
		RunUntil(() => Pos("Crab").x >= 6, 200);
		Assert.InRange((float)Param("Crab", "Speed"), 4, 6);
	}

	[Fact]
	public void AClickShootsTowardTheCursorWithItsSoundAndTheShotIsRemovedAfterItsDuration (){
		Level();
		Do("run 30");
		// Pixel (700, 420) is (5, 2) units from the camera at 60 pixels per unit. The shot must
		// head from the crab toward that point at bulletSpeed 15.
		Vector3 aim = Pos("Main Camera") + new Vector3(5, 2, 0) - Pos("Crab");
		string shot = Do("click 700 420", "run 1");
		Vector2 velocity = Find("Bullet(Clone)").GetComponent<Rigidbody2D>().velocity;
		Assert.True(velocity.x > 0);
		Assert.Equal(aim.y / aim.x, velocity.y / velocity.x, 3);
		Assert.Equal(15, velocity.magnitude, 3);
		Assert.Contains("sound: Player", shot);
		// The click frame plus 45 more make 0.92 s, inside duration 1; ten more make 1.12 s.
		Do("run 45");
		Assert.NotNull(Find("Bullet(Clone)"));
		Do("run 10");
		Assert.Null(Find("Bullet(Clone)"));
	}

	[Fact]
	public void TheShotCooldownHoldsASecondShotBack (){
		Level();
		Do("run 30", "click 700 300", "run 1", "click 700 300", "run 1");
		Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
		// The second click came 0.02 s after the first, inside cooldown 0.3; this one comes 0.34 s
		// after.
		Do("run 15", "click 700 300", "run 1");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bullet").Length);
	}

	[Fact]
	public void TheCameraFollowsTheCrabPastItsDeadZoneWithinItsConstraints (){
		Level();
		Do("hold Horizontal -1", "run 40");
		Assert.True(Pos("Crab").x < -2.5f);
		Assert.Equal(0, Pos("Main Camera").x);
		Assert.Equal(-10, Pos("Main Camera").z);
		Do("hold Horizontal 1", "run 80", "release Horizontal", "run 300");
		Assert.InRange(Pos("Main Camera").x - Pos("Crab").x, 0.9f, 1.1f);
	}

	[Fact]
	public void TheBackgroundLayersScrollByTheirParallaxScale (){
		Level();
		float cam = Pos("Main Camera").x, far = Pos("FarRocks").x, near = Pos("NearWeeds").x;
		Do("hold Horizontal 1", "run 60");
		float moved = Pos("Main Camera").x - cam;
		Assert.True(moved > 1);
		Assert.Equal(moved * 0.5f, Pos("FarRocks").x - far, 3);
		Assert.Equal(moved * 0.25f, Pos("NearWeeds").x - near, 3);
	}

	[Fact]
	public void FishAppearOnTheEdgesOfTheSpawnersBoxChaseTheCrabAndKillItOnTouch (){
		Level(true);
		Vector3 fish = Enemies.Single().transform.position;
		float x = Mathf.Abs(fish.x - 34), y = Mathf.Abs(fish.y);
		// The spawn must lie on the edge of the box 6 either side of x 34 and 4 either side of y
		// 0.
		Assert.True((Mathf.Abs(x - 6) < 0.001f && y <= 4) || (Mathf.Abs(y - 4) < 0.001f && x <= 6));
		float distance = (fish - Pos("Player")).magnitude;
		Do("run 50");
		Assert.True((Enemies[0].transform.position - Pos("Player")).magnitude < distance - 1);
		RunUntil(() => Find("DeathScreen").activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SpawnedFishKeepTheirScalesDepthAndSquiptTakesAPaleTint (){
		Level();
		GameObject[] prefabs = Find("FishSpawner").GetComponent<FishSpawner>().fish;
		GameObject squipt = UnityEngine.Object.Instantiate(prefabs[0], new Vector3(10, 0, 0), Quaternion.identity);
		GameObject wolf = UnityEngine.Object.Instantiate(prefabs[1], new Vector3(-5, 0, 0), Quaternion.identity);
		Do("run 2");
		Assert.Equal(1, squipt.transform.localScale.z);
		Assert.Equal(1, wolf.transform.localScale.z);
		Color tint = squipt.GetComponent<SpriteRenderer>().color;
		Assert.All(new[] { tint.r, tint.g, tint.b }, c => Assert.InRange(c, 180 / 255f, 1));
		Assert.Equal(1, tint.a);
	}

	[Fact]
	public void AShotFishFloatsUpTakesNoSecondHitAndIsRemovedAfterItsDeathTime (){
		Level(true);
		Func<GameObject, float> distance = e => (e.transform.position - Pos("Player")).magnitude;
		RunUntil(() => Enemies.Any(e => distance(e) < 6));
		Do(ClickAt(Enemies.MinBy(distance).transform.position));
		Func<GameObject, bool> shot = e => !e.GetComponent<Collider2D>().enabled;
		string hit = RunUntil(() => Enemies.Any(shot), 50);
		GameObject fish = Enemies.Single(shot);
		Assert.Contains($"sound: {fish.name} from 0.6s", hit);
		Assert.Equal(true, fish.GetComponent<Animator>().parameters["Dead"]);
		float y = fish.transform.position.y;
		Do("run 10");
		// Ten frames at the scene's floatSpeed 0.05 give 0.5.
		Assert.Equal(y + 0.5f, fish.transform.position.y, 3);
		Do("run 35");
		Assert.Contains(fish, Enemies);
		Do("run 10");
		Assert.DoesNotContain(fish, Enemies);
	}

	[Fact]
	public void WavesComeAtTheirIntervalMoveLeftAndAreRemoved (){
		Level();
		float start = Time.time;
		RunUntil(() => Find("Wave(Clone)") != null, 300);
		// The 5 s is intervalBase 3 plus intervalVar 2; the range allows about two frames of 0.02
		// s over it.
		Assert.InRange(Time.time - start, 5, 5.05f);
		float x = Pos("Wave(Clone)").x;
		Assert.Equal(Pos("Player").x + 15, x, 3);
		Do("run 1");
		Assert.Equal(x - 0.5f, Pos("Wave(Clone)").x, 3);
		RunUntil(() => Find("Wave(Clone)") == null, 70);
	}

	[Fact]
	public void AShellRaisesTheCounterWithItsSoundAndThePickupIsTaken (){
		Level();
		// The count is static and survives across tests, so the test compares against its earlier
		// value.
		int shells = Collectibles.shells;
		string screen = Do("hold Horizontal 1", "run 60");
		Assert.Equal(shells + 2, Collectibles.shells);
		Assert.Contains($"ShellCounter (0.00, 0.00) \"X {shells + 2}\"", screen);
		Assert.Contains("sound: Crab", screen);
		Assert.Null(Find("Shell"));
		Assert.Null(Find("Pickup"));
	}

	[Fact]
	public void TheKillTriggerKillsTheCheckpointOpensOnceAndRetryPutsThePlayerThere (){
		Level(true);
		Do("hold Horizontal 1");
		RunUntil(() => Pos("Crab").x > 10.5f);
		Assert.Equal(true, Param("Flag", "Open"));
		Do("hold Horizontal -1");
		RunUntil(() => Find("DeathScreen").activeSelf);
		PauseAndRespawn respawn = Find("Respawn").GetComponent<PauseAndRespawn>();
		Assert.Equal(1, respawn.currentCheckPoint);
		Assert.True(Pos("Crab").x < -5);
		Assert.NotEmpty(Enemies);
		// An inactive canvas is left out of Game.Show, so this checks that Pause opens nothing
		// while dead.
		Assert.DoesNotContain("PauseMenu", Do("press Pause", "run 1"));
		Do("release Horizontal", "button Retry");
		Assert.Equal(Time.time, respawn.wSystem.lastTime);
		Do("run 1");
		Assert.False(Find("DeathScreen").activeSelf);
		Assert.Equal(10, Pos("Player").x);
		Assert.Equal(1, Pos("Player").y);
		Assert.Equal(1, Pos("Main Camera").y);
		Assert.Empty(Enemies);
	}

	[Fact]
	public void ThePauseKeyStopsTimeAndTheCrabAndResumeUndoesIt (){
		Level();
		Assert.Contains("PauseMenu", Do("hold Horizontal 1", "run 10", "press Pause", "run 1"));
		float time = Time.time, x = Pos("Crab").x;
		Do("run 20");
		// With timeScale 0, deltaTime is 0, so Time.time stands still and the frame skips
		// FixedUpdate and the physics step.
		Assert.Equal(time, Time.time);
		Assert.Equal(x, Pos("Crab").x);
		Assert.False(Find("Crab").GetComponent<CrabMove>().enabled);
		Do("button Resume", "run 10");
		Assert.False(Find("PauseMenu").activeSelf);
		Assert.True(Pos("Crab").x > x);
	}

	[Fact]
	public void TheGoalShowsTheGoalMenuWhoseButtonChangesTheSceneAndQuitEndsPlay (){
		Level();
		Do("hold Horizontal 1");
		RunUntil(() => Find("GoalMenu").activeSelf, 600);
		Assert.Equal(0, Time.timeScale);
		Do("button Menu", "run 1");
		Assert.NotNull(Find("Exit"));
		Level();
		// LoadScene keeps the timeScale of 0 that the goal set, so the crab moving here shows it
		// was put back.
		Do("run 10");
		Assert.True(Pos("Crab").x > 0);
		Game.Start();
		Level();
		Do("press Pause", "run 1", "button Quit");
		Assert.False(EditorApplication.isPlaying);
	}
}
