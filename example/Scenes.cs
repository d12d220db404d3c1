/*
 * Builds the game's two scenes in code for the host. Start reads optional screen-size arguments,
 * registers BuildMenu and BuildGamePlay with Host under indices 0 and 1, asks for scene 0 and runs
 * one frame, at the end of which the menu is built. The small helpers each create a GameObject or
 * add one component and return it, so scene code can nest calls; Hidden makes objects inactive,
 * and the host does not wake inactive objects when a scene loads. The builders wire the game's
 * components by assigning their public fields and share Text and AudioSource objects between
 * components that act on the same thing. Templates pass through Host.MakePrefab, which takes them
 * out of the scene so that only their copies take part.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// What the editor's scenes held: scene 0, the menu, and scene 1, "GamePlay", with their objects,
	/// the game's components and their Inspector fields, and the prefabs they copy. Art is blank.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Physics layer indices. A mask for a layer is 1 &lt;&lt; index, so Ground gives 256,
		/// Player 512 and Enemies 1024. The same constants set GameObject.layer and build the
		/// scripts' masks, so a change here keeps both in step.
		/// </summary>
		const int Ground = 8;
		const int Player = 9;
		const int Enemies = 10;

		/// <summary>
		/// Registers the scenes, takes the player's screen arguments and loads the menu.
		/// </summary>
		public static void Start(string[] args)
		{
			// The current screen size is the default, so a flag that is not given leaves that
			// dimension as it is.
			int width = Screen.width;
			int height = Screen.height;
			// The loop stops one short of the end, so every flag it reads has a value after it. A
			// flag given last with no value is ignored, a repeated flag ends at its last value,
			// and a value that is not an integer makes int.Parse throw. Example: {"-screen-width",
			// "1280"} gives width 1280 and keeps the height.
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "-screen-width")
				{
					width = int.Parse(args[i + 1]);
				}
				if (args[i] == "-screen-height")
				{
					height = int.Parse(args[i + 1]);
				}
			}
			// Full screen is requested whether or not any arguments were given.
			Screen.SetResolution(width, height, true);
			// Scenes must be registered before LoadLevel, because the host looks up the builder by
			// index when it loads. Scene 1 can also be reached by its name, GamePlay.
			Host.AddScene(0, "Menu", BuildMenu);
			Host.AddScene(1, "GamePlay", BuildGamePlay);
			// LoadLevel only records the index. The Frame call below reaches the end of the frame,
			// where the host destroys the old roots, runs BuildMenu and sends Awake and OnEnable
			// to its active objects; Start follows on the next frame.
			Application.LoadLevel(0);
			Host.Frame();
		}

		/// <summary>
		/// The tag stays the default when none is given. The position is set after parenting, so
		/// (x, y, 0) is relative to the parent, or to the world for a root.
		/// </summary>
		static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
		{
			GameObject o = new GameObject(name);
			o.tag = tag ?? o.tag;
			if (parent != null)
			{
				o.transform.parent = parent.transform;
			}
			o.transform.localPosition = new Vector3(x, y, 0);
			return o;
		}

		/// <summary>
		/// Returns the same object so it can wrap a Make call. Components on a hidden object get no
		/// Awake at scene build; they get it only once the object is shown.
		/// </summary>
		static GameObject Hidden(GameObject o)
		{
			o.SetActive(false);
			return o;
		}

		/// <summary>
		/// The Text sits on its own child object. Passing enabled as false keeps the object active
		/// but hides the text, which is how the error labels start.
		/// </summary>
		static Text Label(string name, GameObject parent, string text = "", bool enabled = true)
		{
			Text label = Make(name, parent).AddComponent<Text>();
			label.text = text;
			label.enabled = enabled;
			return label;
		}

		static GameObject Animated(string name, GameObject parent)
		{
			GameObject o = Make(name, parent);
			o.AddComponent<Animator>();
			return o;
		}

		static AudioSource Sound(string name, GameObject parent = null)
		{
			return Make(name, parent).AddComponent<AudioSource>();
		}

		/// <summary>
		/// width is the size along x for a box and the radius for a circle. height is used only by
		/// boxes, so circle calls pass 0, and any other Collider2D type gets only isTrigger.
		/// Example: Box&lt;CircleCollider2D&gt;(o, 0.3f, 0, true) gives a trigger of radius 0.3.
		/// </summary>
		static T Box<T>(GameObject o, float width, float height, bool trigger = false) where T : Collider2D, new()
		{
			T collider = o.AddComponent<T>();
			collider.isTrigger = trigger;
			if (collider is BoxCollider2D box)
			{
				box.size = new Vector2(width, height);
			}
			else if (collider is CircleCollider2D circle)
			{
				circle.radius = width;
			}
			return collider;
		}

		/// <summary>
		/// A gravity scale of 0 keeps the body from falling. Shots and the camera's kill zones use
		/// this.
		/// </summary>
		static Rigidbody2D Body(GameObject o, float gravityScale = 1f)
		{
			Rigidbody2D body = o.AddComponent<Rigidbody2D>();
			body.gravityScale = gravityScale;
			return body;
		}

		/// <summary>
		/// The leaderboard bar that FaceBookManager fills with a name, a score and a picture.
		/// </summary>
		static GameObject LeaderBar()
		{
			GameObject bar = Make("LeaderBar");
			Label("FriendName", bar);
			Label("FriendScore", bar);
			Make("FriendProfilePic", bar).AddComponent<Image>();
			// MakePrefab removes the bar and its three children from the scene, so they exist only
			// as a template. Each call builds a fresh template; each scene calls it for its own
			// board.
			return Host.MakePrefab(bar);
		}

		/// <summary>
		/// The store's counts and the error texts that HUDScript shows for a while.
		/// </summary>
		static void StoreTexts(HUDScript hud, GameObject store, GameObject canvas)
		{
			// Each scene calls this for its own store screen, so the HUD points at that scene's
			// labels. All five labels start disabled: the store error sits inside the store
			// screen, and the other three error texts sit on the canvas.
			hud.storeAtomsLeft = Label("AtomsLeft", store);
			hud.ifLessAtomsInStore = Label("StoreError", store, "Not enough atoms", false);
			hud.internetError = Label("InternetError", canvas, "No internet connection", false);
			hud.videoErrorText = Label("VideoError", canvas, "No video available", false);
			hud.ifLessAtomsError = Label("AtomsError", canvas, "Not enough atoms", false);
		}

		static void BuildMenu()
		{
			GameObject canvas = Make("Canvas");
			// HUDScript wakes first, so a first run seeds full volumes before the menu applies them.
			HUDScript hud = Make("HUD").AddComponent<HUDScript>();
			// The store screen starts hidden, so its StoreScript does not wake until the screen is
			// shown.
			GameObject store = Hidden(Animated("StoreScreen", canvas));
			store.AddComponent<StoreScript>();
			StoreTexts(hud, store, canvas);
			// In the menu, the power-up counts are store labels. The menu fields below point at
			// the same Text objects, so HUDScript and ButtonFunctionsUi write to one set of
			// labels.
			hud.magnetsLeft = Label("MagnetsLeft", store);
			hud.electricRailsLeft = Label("RailsLeft", store);
			hud.shieldsLeft = Label("ShieldsLeft", store);
			hud.batteriesLeft = Label("BatteriesLeft", store);
			Make("Ads").AddComponent<AdColonySpawn>();

			// The same two sources reach the sliders as GameObjects and the menu as AudioSource
			// arrays, so both act on one music source and one sound source.
			AudioSource music = Sound("MenuMusic");
			AudioSource click = Sound("ClickSound");
			GameObject options = Hidden(Animated("OptionsPanel", canvas));
			options.AddComponent<OptionsPanelScript>();
			MusicSliderScript musicSlider = Make("MusicSlider", options).AddComponent<MusicSliderScript>();
			musicSlider.gameObject.AddComponent<Slider>();
			musicSlider.musicsGO = new[] { music.gameObject };
			musicSlider.musicImg = Make("MusicIcon", options);
			musicSlider.musicImg.AddComponent<SpriteRenderer>();
			SoundSliderScript soundSlider = Make("SoundSlider", options).AddComponent<SoundSliderScript>();
			soundSlider.gameObject.AddComponent<Slider>();
			soundSlider.soundsGO = new[] { click.gameObject };
			soundSlider.soundImg = Make("SoundIcon", options);
			soundSlider.soundImg.AddComponent<SpriteRenderer>();
			// The back button and the menu hold the same options panel object.
			Make("BackButton", options).AddComponent<BackButtonScript>().optionsPanel = options;

			ButtonFunctionsUi menu = Make("MenuManager").AddComponent<ButtonFunctionsUi>();
			menu.playButton = Animated("PlayButton", canvas);
			menu.optionsButton = Animated("OptionsButton", canvas);
			menu.creditsButton = Animated("CreditsButton", canvas);
			menu.exitButton = Animated("ExitButton", canvas);
			menu.facebookButton = Animated("FacebookButton", canvas);
			menu.plugPlay = Animated("PlugPlay", canvas);
			menu.dummyPlug = Make("DummyPlug", canvas);
			menu.optionsPanel = options;
			menu.creditsPanel = Hidden(Make("CreditsPanel", canvas));
			menu.tutorialPanelObj = Hidden(Animated("TutorialPanel", canvas));
			// Animated returns only the GameObject, so the Animator is fetched from it here.
			menu.tutorialPanelAnim = menu.tutorialPanelObj.GetComponent<Animator>();
			menu.storeScreen = store;
			menu.storeAtomsLeft = hud.storeAtomsLeft;
			menu.storeMagnetLeft = hud.magnetsLeft;
			menu.storeRailsLeft = hud.electricRailsLeft;
			menu.storeShieldLeft = hud.shieldsLeft;
			menu.storeBatteryLeft = hud.batteriesLeft;
			menu.clickSound = click.gameObject;
			menu.music = new[] { music };
			menu.sound = new[] { click };

			// Of the objects built here, only this one carries the FBManager tag, so a lookup by
			// that tag finds it.
			FaceBookManager facebook = Make("FBManager", null, 0, 0, "FBManager").AddComponent<FaceBookManager>();
			facebook.facebookPanel = Hidden(Animated("FacebookPanel", canvas));
			// Both info panels start hidden inside the hidden Facebook panel. Neither shows until
			// the panel and that child are both activated.
			facebook.notLoggedInInfo = Hidden(Make("NotLoggedIn", facebook.facebookPanel));
			facebook.loggedInInfo = Hidden(Make("LoggedIn", facebook.facebookPanel));
			facebook.userProfilePicOBJ = Make("ProfilePic", facebook.loggedInInfo);
			facebook.userProfilePicOBJ.AddComponent<Image>();
			facebook.userFirstNameOBJ = Label("FirstName", facebook.loggedInInfo).gameObject;
			facebook.leaderBoardContainer = Make("LeaderBoard", facebook.loggedInInfo);
			// Starts empty and disabled.
			facebook.fbUpdates = Label("FBUpdates", facebook.facebookPanel, string.Empty, false);
			// This template is separate from the gameplay scene's, because each scene builds its
			// own.
			facebook.friendScoresEntry = LeaderBar();
		}

		/// <summary>
		/// A pickup: PowerUpsScript does what its tag says when the hero touches it.
		/// </summary>
		static GameObject Pickup(string name, string tag, GameObject parent = null, float x = 0)
		{
			// The tag strings passed here select the pickup's effect. The trigger circle has
			// radius 0.3, and the AudioSource on the same object is the one given to the script.
			GameObject pickup = Make(name, parent, x, 0, tag);
			Box<CircleCollider2D>(pickup, 0.3f, 0, true);
			pickup.AddComponent<PowerUpsScript>().coinCollect = pickup.AddComponent<AudioSource>();
			return pickup;
		}

		static GameObject Shot(string name, string tag)
		{
			// The shot is built at the world origin with no parent and then made a prefab, so only
			// its copies move.
			GameObject shot = Make(name, null, 0, 0, tag);
			// No gravity, so the shot's path is not bent downward.
			Body(shot, 0);
			Box<CircleCollider2D>(shot, 0.15f, 0, true);
			// The particle system on the shot itself serves as its destroy effect.
			shot.AddComponent<AmmoVelocity>().ammoDestroyEffect = shot.AddComponent<ParticleSystem>();
			return Host.MakePrefab(shot);
		}

		/// <summary>
		/// An enemy stands on its box; its head is a trigger. The checks sit in front, as it faces
		/// left.
		/// </summary>
		static GameObject Enemy<T>(string name, out T ai) where T : MonoBehaviour, new()
		{
			// The tag equals the name, so the enemies are tagged Enemy1 and Enemy2.
			GameObject enemy = Make(name, null, 0, 0, name);
			enemy.layer = Enemies;
			Body(enemy);
			// The body box is 1 by 1.2, so its top is at y 0.6. The head trigger, radius 0.2 at
			// offset 1.3, spans 1.1 to 1.5, just above the box.
			Box<BoxCollider2D>(enemy, 1f, 1.2f);
			Box<CircleCollider2D>(enemy, 0.2f, 0, true).offset = new Vector2(0, 1.3f);
			enemy.AddComponent<Animator>();
			ai = enemy.AddComponent<T>();
			GameObject particles = Make("DieParticles", enemy);
			particles.AddComponent<ParticleSystem>();
			// GroundCheck at (-0.6, -0.65) sits just past the box's left edge at -0.5 and below
			// its bottom at -0.6. FriendlyCheck at x -0.8 is 0.3 past that edge, at mid height.
			// The friends mask is the enemy's own layer.
			Dictionary<string, object> fields = new Dictionary<string, object>
			{
				["groundCheck"] = Make("GroundCheck", enemy, -0.6f, -0.65f).transform,
				["friendlyCheck"] = Make("FriendlyCheck", enemy, -0.8f, 0).transform,
				["whatIsGround"] = (LayerMask)(1 << Ground),
				["whatIsPlayer"] = (LayerMask)(1 << Player),
				["whoAreFriends"] = (LayerMask)(1 << Enemies),
				["particleOBJ"] = particles,
				["enemyBone"] = Make("Bone", enemy),
			};
			// Fields are set by reflection because T is constrained only to MonoBehaviour.
			// GetField finds only public fields, so T must declare all seven names with types the
			// values fit, or this loop throws.
			foreach (KeyValuePair<string, object> field in fields)
			{
				typeof(T).GetField(field.Key).SetValue(ai, field.Value);
			}
			return enemy;
		}

		static void BuildGamePlay()
		{
			GameObject canvas = Make("Canvas");
			// The camera, both kill zones and the button manager get this same dead screen. Its
			// DeadScore text is also the HUD's.
			GameObject deadScreen = Hidden(Animated("DeadScreen", canvas));
			Text deadScore = Label("DeadScore", deadScreen);
			GameObject countDown = Hidden(Animated("CountDown", canvas));
			countDown.AddComponent<Text>();

			// The hero's 2-high box centred at y -2 has its bottom at -3. That is exactly the top
			// of the start platform (centre -3.5, height 1), so the hero starts standing on it.
			GameObject hero = Make("Hero", null, 0, -2, "Player");
			hero.layer = Player;
			// Heavy enough that a jump and a double jump at once (21 up) peak inside the camera's view.
			Body(hero, 4);
			BoxCollider2D heroBox = Box<BoxCollider2D>(hero, 1, 2);
			// A small circle 0.3 above the centre. Both hero colliders are handed to the HUD
			// later.
			CircleCollider2D heroCircle = Box<CircleCollider2D>(hero, 0.2f, 0);
			heroCircle.offset = new Vector2(0, 0.3f);
			hero.AddComponent<Animator>();
			AudioSource hitSound = hero.AddComponent<AudioSource>();
			CharacterControl control = hero.AddComponent<CharacterControl>();
			// At y -1, the bottom edge of the 2-high box.
			control.groundCheck = Make("GroundCheck", hero, 0, -1).transform;
			// Mask 256, the Ground layer only.
			control.whatIsGround = 1 << Ground;
			// The muzzle is 0.8 ahead, past the box's right edge at 0.5, so a shot starts outside
			// the hero's box.
			control.ammoInstantiatePos = Make("Muzzle", hero, 0.8f, -0.5f).transform;
			// The field holds the prefab rather than a scene object, because Shot already took it
			// out of the scene.
			control.currentAmmo = Shot("HeroShot", "Ammo");
			// These four sources, the hit sound and the rails sound all go to the volume control
			// later.
			control.shootEffect = Sound("ShootSound", hero);
			control.enemyDeadSound = Sound("EnemyDeadSound", hero);
			control.enemyShootSound = Sound("EnemyShootSound", hero);
			control.enemyGrowlSound = Sound("EnemyGrowlSound", hero);
			// A trigger of radius 6 that starts disabled. The HUD gets it as magnetRangeCollider.
			CircleCollider2D magnetCircle = Box<CircleCollider2D>(Make("MagnetCircle", hero, 0, 0, "MagnetCircleCol"), 6, 0, true);
			magnetCircle.enabled = false;
			// The shield is a hidden child with a trigger of radius 1.5. The camera gets it as
			// shieldObj.
			GameObject shield = Hidden(Make("Shield", hero, 0, 0, "Shield"));
			Box<CircleCollider2D>(shield, 1.5f, 0, true);
			shield.AddComponent<AmmoVelocity>();
			ParticleSystem heroParticles = Make("HeroParticles", hero).AddComponent<ParticleSystem>();

			// The camera carries the spawners, the destroyer behind the hero and the electric rails
			// below it, with the floor that makes the rails safe.
			CameraFollow follow = Make("MainCamera", null, 6, 0, "MainCamera").AddComponent<CameraFollow>();
			GameObject cam = follow.gameObject;
			follow.player = hero.transform;
			follow.deadScreen = deadScreen;
			follow.countDown = countDown;
			// As children of the camera, both kill zones move with it: the destroyer trails 50
			// units behind and the rails sit 6 below.
			GameObject destroyer = Make("Destroyer", cam, -50, 0);
			GameObject rails = Make("ElectricRails", cam, 0, -6);
			// Both kill zones get the same setup: a gravity-free body and a DestroyerScript that
			// points at the dead screen and its score label.
			foreach (GameObject killZone in new[] { destroyer, rails })
			{
				Body(killZone, 0);
				DestroyerScript destroy = killZone.AddComponent<DestroyerScript>();
				destroy.deadScreen = deadScreen;
				destroy.score = deadScore.gameObject;
			}
			// The destroyer is a trigger 1 wide and 40 tall; the rails are a trigger 70 wide and 1
			// high.
			Box<BoxCollider2D>(destroyer, 1, 40, true);
			Box<BoxCollider2D>(rails, 70, 1, true);
			rails.AddComponent<ElectricityScript>();
			AudioSource electricitySound = rails.AddComponent<AudioSource>();
			// The floor at local y -5, 0.5 high, spans -5.25 to -4.75. The rails trigger spans
			// -6.5 to -5.5, so while the floor's collider is enabled, bodies rest above the rails
			// without reaching them.
			follow.dieElectricity = Make("RailsFloor", cam, 0, -5);
			follow.dieElectricity.layer = Ground;
			follow.dieElectricityCollider = Box<BoxCollider2D>(follow.dieElectricity, 70, 0.5f);
			follow.dieElectricityCollider.enabled = false;
			follow.shieldObj = shield;

			// The terrain is built in the scene only to become the terrain spawner's prefab below.
			GameObject terrain = Make("TerrainPlatform");
			terrain.layer = Ground;
			Box<BoxCollider2D>(terrain, 30, 1);
			GameObject atoms = Make("Atoms");
			// Five atoms spaced 1.5 apart, at local x 0, 1.5, 3, 4.5 and 6 under one parent, so
			// the group spawns as a row.
			for (int i = 0; i < 5; i++)
			{
				Pickup("Atom", "PowerUpAtom", atoms, i * 1.5f);
			}
			// Shot has already made this a prefab; the second enemy fires it.
			GameObject shot = Shot("EnemyShot", "EnemyAmmo");
			// The first AI needs only the shared fields, so its reference is discarded.
			GameObject enemy1 = Enemy("Enemy1", out Enemy1AI _);
			GameObject enemy2 = Enemy("Enemy2", out Enemy2AI enemy2AI);
			// Two muzzles 0.8 in front of the left-facing enemy, one above its centre and one
			// below.
			enemy2AI.ammoOrigin1 = Make("AmmoOrigin1", enemy2, -0.8f, 0.2f).transform;
			enemy2AI.ammoOrigin2 = Make("AmmoOrigin2", enemy2, -0.8f, -0.3f).transform;
			enemy2AI.currentAmmo = shot;
			// Row i is the prefab list of spawner i, so prefabs, spawners and places are matched
			// by index and must keep the same length and order. The HUD below relies on index 0
			// being terrain, 1 charges and 2 enemies.
			GameObject[][] prefabs =
			{
				new[] { terrain },
				new[] { Pickup("Charge", "Charge") },
				new[] { enemy1, enemy2 },
				new[] { atoms },
				new[] { Pickup("RailsPickup", "AvoidRails"), Pickup("ShieldPickup", "ShieldPowerUp"), Pickup("MagnetPickup", "Magnet") },
			};
			string[] spawners = { "TerrainSpawner", "ChargeSpawner", "EnemySpawner", "AtomSpawner", "PowerUpSpawner" };
			// Positions are relative to the camera. The terrain spawner's y of -3.5 matches the
			// start platform's level.
			Vector2[] places = { new Vector2(20, -3.5f), new Vector2(22, -2.6f), new Vector2(20, -2.4f), new Vector2(14, -2.6f), new Vector2(26, -2.6f) };
			SpawnScript[] spawnScripts = new SpawnScript[spawners.Length];
			for (int i = 0; i < spawners.Length; i++)
			{
				spawnScripts[i] = Make(spawners[i], cam, places[i].x, places[i].y).AddComponent<SpawnScript>();
				foreach (GameObject prefab in prefabs[i])
				{
					// Takes each template and its children out of the scene, including the
					// enemies' checks and bones and the atom row's five pickups. The enemy shot is
					// already out.
					Host.MakePrefab(prefab);
				}
				spawnScripts[i].spawnObj = prefabs[i];
			}

			// A root object, not a child of the camera, with a 20-high trigger. It gets the blank
			// background template and the five spawner objects.
			BGSpawnScript background = Make("BGTrigger", null, 4, 5).AddComponent<BGSpawnScript>();
			Box<BoxCollider2D>(background.gameObject, 1, 20, true);
			background.spawnObj = new[] { Host.MakePrefab(Make("Background")) };
			background.otherSpawnObj = System.Array.ConvertAll(spawnScripts, s => s.gameObject);
			// 40 wide at x 14, so it spans x -6 to 34; its top is at -3.
			GameObject start = Make("StartPlatform", null, 14, -3.5f);
			start.layer = Ground;
			Box<BoxCollider2D>(start, 40, 1);

			// The HUD comes after the camera, whose Awake it reads.
			HUDScript hud = Make("Score", canvas).AddComponent<HUDScript>();
			hud.gameObject.AddComponent<Text>();
			hud.deadScreenScore = deadScore;
			hud.highScores = Label("HighScore", deadScreen);
			hud.atomCount = Label("AtomCount", canvas).gameObject;
			hud.healthSliderObj = Make("HealthSlider", canvas);
			// The health slider starts full, with a green fill.
			hud.healthSliderObj.AddComponent<Slider>().value = 1;
			hud.sliderImage = Make("Fill", hud.healthSliderObj).AddComponent<Image>();
			hud.sliderImage.color = Color.green;
			hud.characterPos = hero.transform;
			// The terrain spawner is passed as a GameObject; the charge and enemy spawners are
			// passed as scripts.
			hud.terrainSpawner = spawnScripts[0].gameObject;
			hud.chargeSpawnScript = spawnScripts[1];
			hud.enemySpawnScript = spawnScripts[2];
			hud.magnetRangeCollider = magnetCircle;
			hud.characterParticleSystem = heroParticles;
			hud.characterBoxCollider = heroBox;
			hud.characterCircleCollider = heroCircle;
			// The button row is placed at (8, -4), and ResolutionFixer has ChangeX set for a
			// layout made at 16 by 9.
			GameObject buttons = Make("PowerUpButtons", canvas, 8, -4);
			ResolutionFixer fixer = buttons.AddComponent<ResolutionFixer>();
			fixer.ChangeX = true;
			fixer.WorkingXorRatio = 16;
			fixer.WorkingYorRatio = 9;
			// In gameplay these count fields point at the button labels, not at store labels as in
			// the menu.
			hud.magnetsLeft = Label("MagnetsLeft", buttons);
			hud.electricRailsLeft = Label("RailsLeft", buttons);
			hud.shieldsLeft = Label("ShieldsLeft", buttons);
			hud.batteriesLeft = Label("BatteriesLeft", buttons);
			// These sliders start hidden. The magnet slider goes to the HUD; the rails and shield
			// sliders go to the camera.
			hud.magnetSlider = Hidden(Make("MagnetSlider", canvas));
			follow.electricRailsSliderObj = Hidden(Make("RailsSlider", canvas));
			follow.shieldSliderImg = Hidden(Make("ShieldSlider", canvas));

			// This one object is also the HUD's pause button and carries the volume control, the
			// Facebook board and the ads component.
			ButtonFunction buttonFunction = Make("GameManager").AddComponent<ButtonFunction>();
			hud.pauseButton = buttonFunction;
			buttonFunction.pauseScreen = Hidden(Animated("PauseScreen", canvas));
			buttonFunction.countDown = countDown;
			buttonFunction.deadScreen = deadScreen;
			// A second store screen, for this scene. StoreTexts then points the HUD's store and
			// error labels at it and at this canvas.
			buttonFunction.storeScreen = Hidden(Animated("StoreScreen", canvas));
			buttonFunction.storeScreen.AddComponent<StoreScript>();
			StoreTexts(hud, buttonFunction.storeScreen, canvas);
			buttonFunction.atomInfo = Hidden(Make("AtomInfo", canvas));
			buttonFunction.magnetInfo = Hidden(Make("MagnetInfo", canvas));
			buttonFunction.railsInfo = Hidden(Make("RailsInfo", canvas));
			buttonFunction.shieldInfo = Hidden(Make("ShieldInfo", canvas));
			buttonFunction.batteryInfo = Hidden(Make("BatteryInfo", canvas));
			VolumeControlGameplay volume = buttonFunction.gameObject.AddComponent<VolumeControlGameplay>();
			volume.gamePlayMusic = Sound("GameMusic");
			// Every sound source of the hero and the rails; the music is held separately.
			volume.sounds = new[] { control.shootEffect, control.enemyDeadSound, control.enemyShootSound, control.enemyGrowlSound, hitSound, electricitySound };
			GamePlayFacebook facebook = buttonFunction.gameObject.AddComponent<GamePlayFacebook>();
			// The leaderboard lives under the dead screen, so it is hidden whenever that screen
			// is.
			facebook.leaderBoard = Make("LeaderBoard", deadScreen);
			facebook.friendsEntry = LeaderBar();
			buttonFunction.gameObject.AddComponent<AdColonySpawn>();
		}
	}
}
