// The build list's two scenes, laid out in code as the engine's scene files would hold them: the
// objects and field values that the scripts in src/ look up. Art and sound are blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All engine state is static, so every test runs with the scenes below freshly built: layout
/// order, positions and tuning values are what the tests measure against.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Only the ground is put on this layer. The crab's ground mask is 1 &lt;&lt; 8 = 256, and
	/// OverlapCircle keeps a collider only when its layer's bit is in the mask, so objects left on
	/// layer 0 never count as ground.
	/// </summary>
	const int groundLayer = 8;

	/// <summary>
	/// x and y are world coordinates even for a child, because Transform keeps world positions and
	/// setting parent moves nothing. A prefab stays out of PlayerLoop.objects, so only its
	/// Instantiate copies get frames or turn up in tag searches.
	/// </summary>
	static GameObject Make (string name, float x, float y, Transform parent = null, string tag = "Untagged", bool prefab = false){
		GameObject o = new GameObject(name, prefab);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		o.transform.parent = parent;
		return o;
	}

	/// <summary>
	/// Nothing is ever pushed apart, and OnTriggerEnter2D is sent only for pairs holding at least
	/// one trigger, so a solid box matters only to OverlapCircle and to meeting triggers.
	/// </summary>
	static void Box (GameObject o, float width, float height, bool trigger){
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	/// <summary>
	/// SetActive(false) hides the canvas and its buttons too, since activeInHierarchy follows the
	/// parent: Game.Show skips them and Game.Click cannot find them.
	/// </summary>
	static GameObject Canvas (string name, bool active){
		GameObject o = Make(name, 0, 0);
		o.AddComponent<Canvas>();
		o.SetActive(active);
		return o;
	}

	static Button Button (string name, GameObject canvas, Action onClick){
		Button button = Make(name, 0, 0, canvas.transform).AddComponent<Button>();
		button.onClick = onClick;
		return button;
	}

	/// <summary>
	/// Scene 0.
	/// </summary>
	public static void MainMenu (){
		GameObject canvas = Canvas("Canvas", true);
		GameObject quit = Canvas("QuitMenu", true);
		menuScript menu = Make("Menu", 0, 0).AddComponent<menuScript>();
		// The menu gets the prompt's Canvas component, not its object. Game.Show reports that
		// component's enabled flag as shows or hidden, and Game.Click needs it enabled.
		menu.quitMenu = quit.GetComponent<Canvas>();
		menu.startText = Button("Start", canvas, menu.StartLevel);
		menu.exitText = Button("Exit", canvas, menu.ExitPress);
		Button("Yes", quit, menu.ExitGame);
		Button("No", quit, menu.NoPress);
	}

	/// <summary>
	/// Scene 1: ground from x -8 to 6, open water beyond; the kill trigger left of the start, then
	/// shells, the pickup, the checkpoint, the fish spawner's box and the goal at the far end.
	/// </summary>
	public static void Level (){
		// Objects join PlayerLoop.objects in the order made here, which is the order their scripts
		// get Start and Update and the order Game.Show lists them.
		GameObject ground = Make("Ground", -1, -1);
		ground.layer = groundLayer;
		// This box is 14 by 1 and centred at (-1, -1). It spans x -8 to 6 and y -1.5 to -0.5, so
		// its top is where the crab's probes sit while the crab is at y 0.
		Box(ground, 14, 1, false);

		GameObject bullet = Make("Bullet", 0, 0, null, "Bullet", true);
		bullet.AddComponent<BulletScript>().duration = 1;
		bullet.AddComponent<Rigidbody2D>();
		Box(bullet, 0.2f, 0.2f, true);

		GameObject root = Make("Player", 0, 0, null, "Player");
		root.AddComponent<Rigidbody2D>().drag = 1;
		// Physics2D.Step applies the crab's velocity to this outermost body, so once this joint is
		// enabled neither the player nor the crab moves.
		root.AddComponent<FixedJoint2D>().enabled = false;
		root.AddComponent<AudioSource>();
		Box(root, 0.5f, 0.5f, false);
		GameObject crab = Make("Crab", 0, 0, root.transform, "Player2");
		CrabMove move = crab.AddComponent<CrabMove>();
		crab.AddComponent<Rigidbody2D>().drag = 1;
		crab.AddComponent<Animator>();
		crab.AddComponent<AudioSource>();
		Box(crab, 1, 1, false);
		move.accel = 20;
		move.swimAccel = 5;
		move.swimAnimSpeed = 2;
		move.maxSpeed = 5;
		move.jumpForce = 30;
		move.groundCheckRadius = 0.1f;
		move.shotCooldown = 0.3f;
		move.bullet = bullet;
		move.bulletSpeed = 15;
		move.ground = 1 << groundLayer;
		move.right = Make("Right", 1, 0, crab.transform).transform;
		// Both probes touch the ground with radius 0.1 while the crab is over the ground's end at
		// x 6. The front probe at +0.3 keeps touching until the crab passes x 5.8, and the back
		// probe at -0.3 until it passes x 6.4.
		move.groundCheckTransforms = new[] { Make("FrontProbe", 0.3f, -0.5f, crab.transform).transform, Make("BackProbe", -0.3f, -0.5f, crab.transform).transform };

		GameObject cam = Make("Main Camera", 0, 0, null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		CrabCam follow = cam.AddComponent<CrabCam>();
		follow.margin = new Vector2(1, 1);
		follow.smooth = new Vector2(5, 5);
		follow.adjust = new Vector2(2, 0);
		follow.useConstraints = true;
		follow.minPos = new Vector2(0, -2);
		follow.maxPos = new Vector2(40, 4);
		Parallax parallax = cam.AddComponent<Parallax>();
		parallax.backGround = new[] { Make("FarRocks", 0, 0).transform, Make("NearWeeds", 0, 0).transform };
		parallax.parallaxScale = new[] { 0.5f, 0.25f };

		PauseAndRespawn respawn = Make("Respawn", 0, 0, null, "Respawn").AddComponent<PauseAndRespawn>();
		move.death = respawn;
		// These canvases start inactive, unlike the main menu's, so their buttons take no click
		// until the object is activated.
		respawn.deathScreen = Canvas("DeathScreen", false);
		Button("Retry", respawn.deathScreen, respawn.Retry);
		respawn.pauseMenu = Canvas("PauseMenu", false);
		Button("Resume", respawn.pauseMenu, respawn.DeactivatePauseMenu);
		Button("Quit", respawn.pauseMenu, respawn.Quit);
		respawn.goalMenu = Canvas("GoalMenu", false);
		Button("Menu", respawn.goalMenu, () => respawn.ChangeScene(0));

		GameObject checkPoint = Make("CheckPoint", 10, 1);
		checkPoint.AddComponent<CheckPoint>();
		Box(checkPoint, 1, 4, true);
		Make("Flag", 10, 2, checkPoint.transform).AddComponent<Animator>();
		// Index 0 is the start at (0, 0) and index 1 the checkpoint at (10, 1). The checkpoint's
		// trigger spans x 9.5 to 10.5.
		respawn.checkPoints = new[] { Make("StartPoint", 0, 0).transform, checkPoint.transform };

		WaveSystem waves = Make("WaveSystem", 0, 0).AddComponent<WaveSystem>();
		waves.intervalBase = 3;
		waves.intervalVar = 2;
		waves.spawnDistance = 15;
		waves.wave = Make("Wave", 0, 0, null, "Untagged", true);
		Wave wave = waves.wave.AddComponent<Wave>();
		wave.speed = 0.5f;
		wave.deSpawn = -15;
		respawn.wSystem = waves;

		GameObject squipt = Make("Squipt", 0, 0, null, "Enemy", true);
		Squipt squiptScript = squipt.AddComponent<Squipt>();
		squiptScript.speed = 1.5f;
		squiptScript.deathTime = 1;
		squiptScript.floatSpeed = 0.05f;
		squipt.AddComponent<SpriteRenderer>();
		GameObject wolf = Make("WolfFish", 0, 0, null, "Enemy", true);
		WolfFish wolfScript = wolf.AddComponent<WolfFish>();
		wolfScript.speed = 2;
		wolfScript.deathTime = 1;
		wolfScript.floatSpeed = 0.05f;
		foreach(GameObject fish in new[] { squipt, wolf }){
			fish.AddComponent<Animator>();
			fish.AddComponent<AudioSource>();
			Box(fish, 1, 1, true);
		}
		FishSpawner spawner = Make("FishSpawner", 34, 0).AddComponent<FishSpawner>();
		spawner.xDist = 6;
		spawner.yDist = 4;
		spawner.spawnTime = 5;
		spawner.fish = new[] { squipt, wolf };

		Make("ShellCounter", 0, 0, null, "ShellCounter").AddComponent<Text>().text = "X 0";
		foreach(float x in new[] { 2f, 3f }){
			GameObject shell = Make("Shell", x, 0);
			shell.AddComponent<Collectibles>().bob = 0.005f;
			Box(shell, 0.5f, 0.5f, true);
		}
		GameObject pickup = Make("Pickup", 4, 0);
		pickup.AddComponent<Pickup>();
		Box(pickup, 0.5f, 0.5f, true);
		// This trigger spans x -7.5 to -6.5. The crab's 1 by 1 box first overlaps it when the
		// crab's centre reaches x -6.
		GameObject kill = Make("KillTrigger", -7, 0);
		kill.AddComponent<KillTrigger>();
		Box(kill, 1, 10, true);
		GameObject goal = Make("Goal", 40, 0);
		goal.AddComponent<Goal>();
		Box(goal, 1, 10, true);
	}
}
