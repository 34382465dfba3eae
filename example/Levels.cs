// The host's part of the game's scene files: builds each level with the objects that the scripts find by name
// or tag and the fields they use, nothing more. Missing art is a blank placeholder (clips with a length).
// Level 0: main menu and soldier mission; levels 1 and 2: tank missions.
using System.Linq;
using RAIN.Core;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Shorthand for the origin, used as the local position of every child that only needs to exist
	/// by name.
	/// </summary>
	static readonly Vector3 Z = Vector3.zero;
	/// <summary>
	/// Hud assigns these and the later builders read them: Marine uses flash and enemyBullet, and
	/// Soldier and Tank use ui, joystick and health. Hud must therefore run first in each Build.
	/// Each build overwrites them with the new level's objects.
	/// </summary>
	static GameObject ui, joystick, health, flash, enemyBullet;

	/// <summary>
	/// Level 0 gets the soldier mission; any other number gets a tank mission, where 1 has its own
	/// enemies and every other value falls to the enemy-tank branch.
	/// </summary>
	public static void Build (int n)
	{
		if (n == 0)
			Soldier ();
		else
			Tank (n);
	}

	static Vector3 V (float x, float y, float z) => new Vector3 (x, y, z);

	/// <summary>
	/// A null parent makes a root object. The components are added in the order given, and that
	/// order is the order Host later walks them for Awake and for image effects. Host.Load wakes
	/// objects only after BuildLevel returns, so fields set in initializers here are in place
	/// before any Awake.
	/// </summary>
	static GameObject O (string name, GameObject parent, Vector3 at, params Component[] parts)
	{
		var g = new GameObject (name);
		if (parent)
			g.transform.parent = parent.transform;
		g.transform.localPosition = at;
		foreach (var p in parts)
			g.AddComponent (p);
		return g;
	}

	/// <summary>
	/// Returns the same object so a tag can wrap a call to O.
	/// </summary>
	static GameObject Tag (GameObject g, string tag)
	{
		g.tag = tag;
		return g;
	}

	static AudioClip Clip (string name, float length) => new AudioClip { name = name, length = length };
	static Collider Box (float x, float y, float z, bool trigger = false) => new Collider { size = V (x, y, z), isTrigger = trigger };
	/// <summary>
	/// Each child sits at x = index - 1.5, so four names land at -1.5, -0.5, 0.5 and 1.5, centred
	/// on the parent. These points hold only a transform, so Host.Describe leaves them off the
	/// screen.
	/// </summary>
	static Transform[] Points (GameObject parent, params string[] names) => names.Select ((n, i) => O (n, parent, V (i - 1.5f, 2.5f, 0)).transform).ToArray ();

	/// <summary>The HUD every level has: UICamera with ButtonPress, pause and quit panels, fade, joystick.</summary>
	static ButtonPress Hud (GameObject[] mapSystem)
	{
		// Assigned before anything else because every HUD part below is parented under it.
		ui = O ("UICamera", null, Z);
		O ("DarkSprite", ui, Z, new UISprite (), new TweenAlpha ());
		O ("LoadingLabel", ui, Z, new UILabel { text = "Loading..." }, new TweenPosition { delay = 1 });
		O ("Pause", ui, Z, new UISprite { enabled = false }, new UIButton ());
		var panel = O ("PausePanel", ui, Z, new UISprite (), new TweenScale (), new TweenPosition ());
		var sub = O ("SubPausePanel", panel, Z, new TweenScale ());
		// The four sprites reach ButtonPress in this order: Resume, Restart, Next, MainMenu.
		var sprites = new[] { "Resume", "Restart", "Next", "MainMenu" }.Select (n => O (n, sub, Z, new UISprite { enabled = false }, new UIButton ()).GetComponent<UISprite> ()).ToArray ();
		O ("More", sub, Z, new UIButton ());
		O ("Guide", sub, Z, new UIButton ());
		var quit = O ("QuitPanel", ui, Z, new UISprite (), new TweenScale ());
		O ("Yes", quit, Z, new UIButton ());
		O ("No", quit, Z, new UIButton ());
		joystick = O ("Joystick", ui, Z, new VCAnalogJoystickNgui (), new UIButton ());
		O ("MoveLocationIndicator", ui, Z, new UISprite ());
		O ("FireLocationIndicator", ui, Z, new UISprite ());
		health = O ("PlayerHealth", ui, Z, new UISprite ());
		O ("TapLocationForMove", null, Z);
		O ("TapLocationForFire", null, Z);
		// Host.Prefab takes the flash and its children out of the scene, so it gets no Awake,
		// Start or Update and isn't shown. Scripts receive it only as a template.
		flash = Host.Prefab (O ("MuzzleFlash", null, Z, new ParticleSystem { duration = 0.1f }, new Light { enabled = false },
			new AudioSource { clip = Clip ("Shot", 0.3f) }, new Particle_Control_CS ()));
		enemyBullet = Host.Prefab (O ("EnemyBullet", null, Z, new VehicleBulletMove ()));
		// Added last, once the panel, sub-panel, sprites, joystick and health it points at all
		// exist.
		return ui.AddComponent (new ButtonPress { pausePanel = panel, subpausepanel = sub, pauseRestartResume = sprites,
			joystick = joystick, mapSystem = mapSystem, playerHealth = health });
	}

	/// <summary>
	/// The box is 1 high and centred at y -0.5, so its top face lies at y 0, where units stand.
	/// </summary>
	static GameObject Ground (GameObject parent) => Tag (O ("Ground", parent, V (0, -0.5f, 0), Box (4000, 1, 4000)), "Scene");

	static GameObject MainCamera (GameObject player, bool on, params Component[] parts)
	{
		// The camera starts 100 above the target's position at build time, pitched 90° to look
		// straight down. CameraFollow keeps that same offset and rotation afterwards.
		var camera = Tag (O ("MainCamera", null, player.transform.position + V (0, 100, 0), parts), "MainCamera");
		camera.transform.localRotation = Quaternion.Euler (90, 0, 0);
		// Host.Step runs OnRenderImage only on enabled cameras. With on false, the camera draws
		// nothing until a script enables it.
		camera.AddComponent (new Camera { enabled = on });
		camera.AddComponent (new AudioSource ());
		camera.AddComponent (new CameraFollow { player = player.transform, offset = V (0, 100, 0), offsetRotation = V (90, 0, 0) });
		return camera;
	}

	/// <summary>An enemy soldier: five children, the fifth hidden when it fights.</summary>
	static GameObject Marine (string name, GameObject parent, Vector3 at)
	{
		// The 2×2×2 box is what Host.Contacts tests for overlaps. The five children follow in the
		// order the summary counts them, with WalkMarker fifth.
		var g = Tag (O (name, parent, at, Box (2, 2, 2), new AudioSource (), new Animation ()), "Enemy");
		O ("AI", g, Z, new AIRig ());
		var check = O ("CheckRaycastPoint", g, Z);
		var fire = O ("FiringPosition", g, V (0.5f, 0.5f, 1.5f));
		O ("Rifle", g, Z);
		O ("WalkMarker", g, V (0, 2, 0));
		// Muzzle and Bullet point at shared prefabs outside the soldier, while FiringPosition and
		// CheckRaycastPoint point at its own children. If Host.Clone copies it, only the child
		// references are redirected to the copy's children.
		g.AddComponent (new MarineFire { Muzzle = flash, Bullet = enemyBullet, FiringPosition = fire, CheckRaycastPoint = check,
			Idle = new AnimationClip { name = "Idle" }, fireClip = Clip ("Rifle", 0.3f) });
		return g;
	}

	static GameObject Searchlight (GameObject parent, GameObject alertSoldier, params GameObject[] projectors)
	{
		// The 40×10×40 box is a trigger, so an overlap sends OnTriggerEnter instead of
		// OnCollisionEnter.
		var light = O ("SecurityLight", parent, V (150, 5, 0), Box (40, 10, 40, true), new AudioSource { clip = Clip ("Alarm", 2) }, new LightMove ());
		// The projectors are reparented under the light so they follow it wherever LightMove takes
		// it.
		foreach (var p in projectors)
			p.transform.parent = light.transform;
		// The alert soldier passed in is turned into a prefab here, so it never acts in the scene
		// itself.
		light.AddComponent (new SecurityLight { alertSolider = Host.Prefab (alertSoldier), level1Position = V (50, 1, 100),
			projectors = projectors });
		O ("SecuritySystem", parent, Z, new AudioSource { clip = Clip ("Siren", 5) });
		return light;
	}

	/// <summary>
	/// Created at the root; Searchlight then moves it under the light.
	/// </summary>
	static GameObject Lamp (string name) => O (name, null, Z, new Projector { material = new Material () });

	static void Soldier ()
	{
		var map = O ("Map", null, Z);
		// Deactivated before anything is parented under it. Everything in the mission therefore
		// stays inactive: Host skips it for Awake, Start and Update, and hides it from the screen
		// until a script activates the map.
		map.SetActive (false);
		Hud (new[] { map });
		var info = O ("InformationLabel", ui, Z, new UILabel { text = "Reach the tank" }, new TweenPosition ()).GetComponent<UILabel> ();
		O ("SkipButton", ui, Z, new UISprite (), new TweenScale (), new UIButton ());
		var menu = O ("MainMenuPanel", ui, Z, new UISprite (), new TweenScale (), new TweenPosition (), new TweenRotation (), new MainMenuUI ());
		var subMenu = O ("SubMainMenuPanel", menu, Z, new TweenScale ());
		O ("Play", subMenu, Z, new UIButton ());
		O ("Levels", subMenu, Z, new UIButton ());
		O ("Share", subMenu, Z, new UIButton (), new FacebookHolder ());
		var levels = O ("LevelPanel", ui, Z, new TweenScale (), new TweenPosition (), new TweenRotation ());
		var levelsSub = O ("LevelSubPanel", levels, Z, new TweenScale ());
		var level1 = O ("Level1", levelsSub, Z, new UIButton ());
		O ("Level2", levelsSub, Z, new UIButton ());
		O ("Level3", levelsSub, Z, new UIButton ());
		var hud = new[] { O ("Minimap", ui, Z, new UISprite ()), O ("KillCounter", ui, Z, new UISprite ()) };
		O ("MenuSoldier", null, V (0, 50, -80), new Animation (), new randomAnimationOfSoildierForMainMenu {
			clip = Enumerable.Range (1, 24).Select (i => Anim ("Pose" + i, 2)).ToArray () });
		// The menu music starts while the level is still being built.
		O ("Sound", null, Z, new AudioSource { clip = Clip ("MenuTheme", 60) }).audio.Play ();

		Ground (map);
		var player = Tag (O ("PlayerSolidier", map, V (0, 1, 0), Box (2, 2, 2), new AudioSource ()), "Player");
		O ("AI", player, Z, new AIRig ());
		var check = O ("CheckRaycastPoint", player, Z);
		var muzzle = O ("MuzzlePoint", player, V (0.5f, 0.5f, 1.5f));
		var bullet = Host.Prefab (Tag (O ("PlayerBullet", null, Z, Box (0.2f, 0.2f, 0.2f), new Player_Solidier_Bullet_Move ()), "PlayerBullet"));
		// Host.Step starts only enabled behaviours, so SoldierSystem gets neither Start nor Update
		// until a script enables it.
		player.AddComponent (new SoldierSystem { enabled = false, MuzzlePoint = muzzle.transform, MuzzleFlash = flash, Bullet = bullet,
			checkRaycastPoint = check.transform, fireClip = Clip ("Rifle", 0.3f) });
		Marine ("Enemy1", map, V (0, 1, 60));
		Marine ("Enemy2", map, V (-100, 1, 150));
		Marine ("Enemy3", map, V (120, 1, 200));
		// The AlertSoldier marine is made at the root and immediately becomes the searchlight's
		// prefab. This level's light gets two projectors.
		Searchlight (map, Marine ("AlertSoldier", null, Z), Lamp ("Projector1"), Lamp ("Projector2"));
		Tag (O ("Bridge", map, V (-60, 70, 0), Box (20, 40, 20), new Renderer ()), "Props");
		Tag (O ("Rock", map, V (60, 2, -60), Box (10, 4, 10), new Renderer ()), "Props");
		O ("CompletionPoint", map, V (0, 2, 400), Box (20, 4, 20, true), new AudioSource { clip = Clip ("Victory", 3) },
			new MissionDestination { mapSystem = new[] { map }, UIObjects = hud, UICamera = ui, informationLabel = info, Joystick = joystick });

		// The main camera starts off, together with its raycasting check, while the intro camera
		// below is the one drawing.
		MainCamera (player, false, new CameraRaycastingForObjectChecking { enabled = false });
		// Host.Step chains the enabled OnRenderImage behaviours of an enabled camera in the order
		// they were added. Each output feeds the next, so the grayscale, colour-correction and
		// edge-detect effects apply in that order.
		O ("IntroCamera", null, V (0, 50, -100), new Camera (), new AudioSource { clip = Clip ("Intro", 20) }, new Animation { clip = Anim ("IntroFlight", 20) },
			new GrayscaleEffect { textureRamp = new Texture { name = "GrayRamp" }, rampOffset = 0.1f },
			new ColorCorrectionEffect { textureRamp = new Texture { name = "ColorRamp" } }, new EdgeDetectEffect (),
			new AnimatonCamera { audios = new[] { Clip ("Briefing1", 4), Clip ("Briefing2", 4), Clip ("Briefing3", 4) }, mapSystem = new[] { map },
				UIObjects = hud, Joystick = joystick, informationLabel = info, mainMenuPanel = menu,
				submainMenupanel = subMenu, levelPanel = levels, levelSubPanel = levelsSub, level1 = level1.GetComponent<UIButton> () });
	}

	static AnimationClip Anim (string name, float length) => new AnimationClip { name = name, length = length };

	static void Tank (int n)
	{
		// A root that holds every enemy of the level; BigWait receives it as its single entry in
		// allGameObjects.
		var enemies = O ("Enemies", null, Z);
		// Unlike the soldier mission, this map stays active from the start.
		var map = O ("Map", null, Z);
		Hud (new[] { map });
		if (n == 1)
			ui.AddComponent (new Level2UI ());
		O ("Fire", ui, Z, new UISprite (), new UIButton ());
		foreach (var b in new[] { "TowerLeft", "TowerRight", "TurnLeft", "TurnRight" })
			O (b, ui, Z, new UIButton ());
		Ground (map);

		// The root carries the tag PlayerTank, while the collider sits on the child TankBody,
		// tagged Player. Contacts therefore report the body, not the root.
		var tank = Tag (O ("PlayerTank", null, V (0, 1, 0)), "PlayerTank");
		O ("AI", tank, Z, new AIRig ());
		Tag (O ("TankBody", tank, Z, Box (4, 2, 6)), "Player");
		var tower = O ("CannonTower", tank, V (0, 0.5f, 0), new AudioSource { clip = Clip ("TowerMotor", 1) }, new TankTower ());
		var cannon = O ("Cannon", tower, V (0, 0, 1), new Animation ());
		O ("MuzzleFlashPointCannon", cannon, V (0, 0, 3));
		// One smoke prefab is shared by the player's cannon and by every EnemyTank built below.
		var smoke = Host.Prefab (O ("CannonSmoke", null, Z, new DestroyScript { time = 1.5f }));
		cannon.AddComponent (new Cannon { CannonObject = cannon, Particles = smoke,
			rocket = Host.Prefab (O ("Rocket", null, Z, new Renderer (), new MyRocketMove ())) });
		tank.AddComponent (new TempScript { TowerAndCannon = tower, OnlyCannon = cannon, distanceCheck = 100,
			LaunchingPoint = Points (tank, "Launcher1", "Launcher2", "Launcher3", "Launcher4"),
			FastRocket = Host.Prefab (Tag (O ("FastRocket", null, Z, Box (0.5f, 0.5f, 0.5f), new Renderer (), new PlayerFastRockets ()), "PlayerBullet")) });
		O ("Controls", ui, Z, new PlayerRotation { player = tank });
		MainCamera (tank, true);

		O ("LevelStart", null, Z, new AudioSource { clip = Clip ("Music", 120) }, new BigWait { allGameObjects = new[] { enemies },
			Joystick = joystick.GetComponent<VCAnalogJoystickNgui> (), playerHealth = health });
		// The tank missions' searchlight has a single projector.
		Searchlight (map, Marine ("AlertSoldier", null, Z), Lamp ("Projector1"));
		// Unlike the soldier mission, this completion point has no UIObjects, no information label
		// and no victory sound.
		O ("CompletionPoint", map, V (0, 2, 400), Box (20, 4, 20, true), new MissionDestination { mapSystem = new[] { map }, UICamera = ui, Joystick = joystick });
		if (n == 1) {
			Marine ("Enemy1", enemies, V (20, 1, 60));
			Marine ("Enemy2", enemies, V (60, 1, 120));
			var jeep = Tag (O ("Jeep", enemies, V (-80, 1, 80), Box (3, 2, 5), new AudioSource { clip = Clip ("Gun", 0.2f) }), "Enemy");
			O ("AI", jeep, Z, new AIRig ());
			jeep.AddComponent (new VehicleSystem { VehicleGun = O ("VehicleGun", jeep, V (0, 1, 0)).transform, MuzzleFlash = flash, bullet = enemyBullet,
				MuzzlePoint = O ("MuzzlePoint", jeep, V (0, 1, 3)) });
			// The special enemy is an EnemyTank built at the root and turned into a prefab. Its
			// spawn point is a separate root object at (-100, 1, 300).
			O ("EnemySpawner", map, Z, new RisingHellWithTankScriptForEnemyInstansiation { SpecialEnemy = Host.Prefab (EnemyTank ("SpecialEnemy", null, Z, tank, smoke)),
				SpecialEnemyPosition = O ("SpecialEnemyPosition", null, V (-100, 1, 300)).transform });
		} else {
			EnemyTank ("EnemyTank1", enemies, V (0, 1, 60), tank, smoke);
			EnemyTank ("EnemyTank2", enemies, V (150, 1, 250), tank, smoke);
			// The splash sprite is added first so the Spash component can point at the sprite on
			// its own object.
			var splash = O ("Splash", ui, Z, new UISprite (), new TweenAlpha ());
			splash.AddComponent (new Spash { blackTexture = splash.GetComponent<UISprite> () });
		}
	}

	static GameObject EnemyTank (string name, GameObject parent, Vector3 at, GameObject player, GameObject smoke)
	{
		var g = Tag (O (name, parent, at, Box (4, 2, 6)), "Enemy");
		// A yaw of 180° faces -z. The enemies start ahead of the player, at z 60 and z 250, while
		// the player starts near z 0, so they face toward the player's start.
		g.transform.localRotation = Quaternion.Euler (0, 180, 0);
		O ("AI", g, Z, new AIRig ());
		var turret = O ("Turret", g, V (0, 0.5f, 0), new Animation ());
		g.AddComponent (new EnemyTankActiveOnHit { EnemyTowerCannon = turret.transform, Player = player.transform, EnemyTank = g.transform,
			muzzlePointCannon = O ("EnemyMuzzle", turret, V (0, 0, 4)).transform, CannonObject = turret, Particles = smoke,
			EnemyRocket = Host.Prefab (O ("EnemyRocket", null, Z, new Renderer (), new EnemyRocketMove ())) });
		return g;
	}
}
