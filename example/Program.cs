/*
 * Main registers the two scene builders under build indices 0 and 1, opens the menu, runs one
 * frame, then reads standard input until it ends, running each command on the stub engine and
 * printing the texts afterwards. The builders run inside Engine.Load while no script is woken, so
 * every field set right after AddComponent is in place before Awake and OnEnable run on the
 * finished scene. Helpers shared by both builders make labels, panels, trigger boxes, pooled
 * prefabs, the sky camera and the planet spawner.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part that Unity would do: builds the menu (scene 0) and the game (scene 1) with the objects and
/// inspector values the scripts expect, runs the frame loop and reads typed commands:
/// "click OBJECT METHOD", "press KEY", "wait SECONDS". After each it prints every active Text.
/// </summary>
public static class Program {
	public static void Main () {
		Start();
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Find returns null for a missing or inactive name, so such a click falls through to
			// the usage message instead of failing.
			if (words.Length == 3 && words[0] == "click" && GameObject.Find(words[1]) != null) {
				GameObject.Find(words[1]).SendMessage(words[2]);
			}
			else if (words.Length == 2 && words[0] == "press") {
				// Only queues the key: it is down during the next frame, so a wait must follow for
				// scripts to see it.
				Engine.Press(words[1]);
			}
			else if (words.Length == 2 && words[0] == "wait") {
				// Steps frames of 1/60 s until the time has passed: wait 1 runs 60 frames, wait 0
				// runs none.
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			}
			else if (words.Length > 0) {
				Console.WriteLine("commands: click OBJECT METHOD, press KEY, wait SECONDS");
			}
			// Only objects active in the hierarchy are listed, in creation order, so texts on
			// inactive objects are left out.
			foreach (Text text in Object.FindObjectsOfType<Text>()) {
				Console.WriteLine(text.gameObject.name + ": " + text.text);
			}
		}
	}

	/// <summary>Registers both scenes and opens the menu, as the player starts the game.</summary>
	public static void Start () {
		Engine.Scenes[0] = Menu;
		Engine.Scenes[1] = Game;
		Engine.Open(0);
	}

	static void Menu () {
		new GameObject("StoreManager").AddComponent<StoreBilling>();
		GameObject adManager = new GameObject("AdManager");
		adManager.AddComponent<AdManagerScript>();
		adManager.AddComponent<AmazonAdManagerScript>();
		MainMenuUI menu = new GameObject("MainMenu").AddComponent<MainMenuUI>();
		menu.helpScreen = Label("HelpScreen", "Speed past the obstacles: near misses raise the multiplier.").gameObject;
		menu.playButtonTxt = Label("PlayButton", "Play");
		Label("RemoveAds", "Remove ads").gameObject.AddComponent<HideOnPaid>();
		Sky();
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		// The stub's clip length is samples over frequency, so these clips last 20, 30 and 40
		// seconds.
		music.AddComponent<Music>().myMusic = new Object[] {
			AudioClip.Create("Launch", 44100 * 20, 2, 44100, false),
			AudioClip.Create("Orbit", 44100 * 30, 2, 44100, false),
			AudioClip.Create("Drift", 44100 * 40, 2, 44100, false)
		};
		Planets();
	}

	static void Game () {
		Sky();
		Material[] grounds = { new Material { name = "Rock" }, new Material { name = "Dust" }, new Material { name = "Slime" } };
		// NewPlanet uses the same random index into the ground materials, so grounds needs at
		// least as many entries as there are planets.
		new GameObject("WorldData").AddComponent<WorldDataScript>().planets = new Planet[] {
			new Planet { obstacleScaleMin = 1, obstacleScaleMax = 2, WormOptions = { wormSpeed = 0.2f, wormScaleMin = 1, wormScaleMax = 2 } },
			new Planet { obstacleYOffset = 22, obstacleScaleMin = 1, obstacleScaleMax = 1.5f, ExtraHeightVariation = 3, Modifier = { Flatlands = true } },
			new Planet { obstacleScaleMin = 1, obstacleScaleMax = 2, Modifier = { UsingWormsAsObstacles = true, DisableRotation = true, lockRotationTo = 90 } }
		};

		// A prefab is not in the scene, so its own planeMaker never wakes; only copies made from
		// it run OnEnable and Update.
		GameObject plane = Engine.Prefab("Plane");
		plane.AddComponent<MeshRenderer>();
		planeMaker planeScr = plane.AddComponent<planeMaker>();
		planeScr.obstacleNumber = 3;
		PickUps pickUp = Piece<PickUps>("PickUp", "portal");
		pickUp.gameObject.AddComponent<MeshRenderer>();
		pickUp.pickUpMaterials = new Material[] { new Material { name = "Points" }, new Material { name = "Invincibility" } };
		pickUp.spawnProbs = new List<int> { 100, 150 };
		planeScr.prefabs = new PooledObject[] { Piece<Obstacles>("Rock", "obstacle"), Piece<Obstacles>("Giant Worm", "obstacle"), pickUp };

		GroundSpawn ground = new GameObject("Ground").AddComponent<GroundSpawn>();
		ground.groundPrefab = planeScr;
		ground.drawDistance = 2;
		// planeMaker moves a plane by velocity per second and pools it once x is below -planeSize:
		// from x 0 at 50/60 per frame that takes about one second.
		ground.planeSize = 50;
		ground.velocity = 50;
		ground.overlapTweak = 0.9f;
		ground.obstacleSpawnWidth = 20;
		ground.groundMaterials = grounds;
		ground.selectedMaterial = grounds[0];

		GameObject player = new GameObject("Player");
		player.AddComponent<Player>();
		player.transform.position = new Vector3(0, 28, 0);
		// At scale 1, the hit box overlaps a 4-unit piece within 3 units of the player on z, and
		// the 20-wide near-miss box within 12.
		NormalBoxCollision hits = Box("NormalBox", player, 2).AddComponent<NormalBoxCollision>();
		hits.invincibleDuration = 5;
		hits.pointsDuration = 0.5f;
		hits.redPanel = Panel("VignetterRed");
		hits.bluePanel = Panel("VignetterBlue");
		// Player.Start finds NearMissScript among its children, so this box must stay under the
		// player.
		Box("NearMissBox", player, 20).AddComponent<NearMissScript>().multiplierDelay = 2;
		Panel("Vignetter");
		Panel("VignetterYellow");

		Label("DeathMenu", "You crashed");
		Label("Pause", "Pause");
		// ScoreCount reads the Text on its own object and finds Player by name in Start, which
		// runs after the scene is built.
		Label("ScoreText", "0").gameObject.AddComponent<ScoreCount>();
		Text multiplier = Label("Multiplier", "+1");
		multiplier.gameObject.AddComponent<DisplayMult>().multiplierLabel = multiplier;
		Planets();
	}

	static Text Label (string name, string text) {
		Text label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Panel (string name) {
		GameObject panel = new GameObject(name);
		panel.AddComponent<Image>();
		return panel;
	}

	static GameObject Box (string name, GameObject parent, float width) {
		GameObject box = new GameObject(name);
		box.transform.SetParent(parent.transform, false);
		box.AddComponent<BoxCollider>().size = new Vector3(2, 10, width);
		return box;
	}

	static T Piece<T> (string name, string tag) where T : PooledObject, new() {
		GameObject piece = Engine.Prefab(name);
		piece.tag = tag;
		piece.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		return piece.AddComponent<T>();
	}

	static void Sky () {
		GameObject sky = new GameObject("Main Camera");
		sky.AddComponent<Camera>();
		FadeSky fade = sky.AddComponent<FadeSky>();
		fade.colour1 = new Color(0.05f, 0.05f, 0.2f);
		fade.colour2 = new Color(0.4f, 0.1f, 0.3f);
		fade.duration = 5;
	}

	static void Planets () {
		GameObject planet = Engine.Prefab("Planet");
		planet.AddComponent<PlanetBehaviour>().planetSpeed = 0.1f;
		PlanetSpawn spawn = new GameObject("PlanetSpawn").AddComponent<PlanetSpawn>();
		spawn.planet = planet;
		spawn.xspawnDistMin = 800;
		spawn.xspawnDistMax = 1200;
		spawn.Planets = new List<GameObject>();
	}
}
