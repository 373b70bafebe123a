/*
 * Tests that drive the game frame by frame through Engine and check its menu, ads, store, ground,
 * pick-ups, scoring, planets, sky and music. The constructor resets the static ad and social
 * state, seeds Random and starts the program on the menu scene. The helpers then play the game:
 * Play loads the game scene, Touch drops a tagged box on the player for one frame, and Logged
 * captures console output. Parallel runs are turned off because every test shares static state
 * such as BannerView.Last, AmazonMobileAdsImpl.Instance, Social.Active, Console.Out and Random.
 */
using System;
using System.IO;
using System.Linq;
using com.amazon.mas.cpt.ads;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, on the menu scene, and drives its frames.
public class JobsTests {
	/// <summary>
	/// xUnit builds a fresh instance for each test, so this resets shared statics before every
	/// test. Nulling BannerView.Last lets a test prove that no banner was ever made. The new Amazon
	/// instance clears adToFill and shown. Program.Start runs last so that startup sees the reset
	/// state.
	/// </summary>
	public JobsTests () {
		BannerView.Last = null;
		AmazonMobileAdsImpl.Instance = new AmazonMobileAdsImpl();
		Social.Active = null;
		// Seed 7 makes random spawns and clip picks repeat from run to run; the portal test
		// reseeds with 2 for its own roll.
		Random.InitState(7);
		Program.Start();
	}

	/// <summary>
	/// Gets the T component on the object with that name, so the object must exist in the current
	/// scene.
	/// </summary>
	static T Find<T> (string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// Sets the store flag directly; tests call it before Play or between frames so scripts see it
	/// when they start or on the next frame.
	/// </summary>
	static void Paid () => Find<StoreBilling>("StoreManager").paid = true;

	// The menu starts, then its play button loads the game scene, whose scripts start.
	static void Play () {
		// The first frame starts the menu scripts, the second carries out the scene load, and the
		// third starts the game scene's scripts; with fewer frames Player and Ground would not be
		// set up yet.
		Engine.Frame();
		GameObject.Find("MainMenu").SendMessage("loadLevel");
		Engine.Frame();
		Engine.Frame();
	}

	// Planes come with nothing on them.
	static void Quiet () => Find<GroundSpawn>("Ground").groundPrefab.obstacleNumber = 0;

	// A box with that tag at the player, z along the plane's width, for one frame.
	static void Touch (string tag, float z = 0) {
		// The tag must be one the collision code checks: obstacle, points, invincibility or
		// portal.
		GameObject thing = new GameObject(tag) { tag = tag };
		thing.AddComponent<BoxCollider>();
		thing.transform.position = GameObject.Find("Player").transform.position + new Vector3(0, 0, z);
		// The box lives for exactly one frame, so each Touch counts as a single hit.
		Engine.Frame();
		Object.Destroy(thing);
	}

	/// <summary>
	/// Swaps Console.Out for a writer and returns everything written; finally restores the old
	/// writer even if the action throws.
	/// </summary>
	static string Logged (Action action) {
		StringWriter log = new StringWriter();
		TextWriter output = Console.Out;
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(output); }
		return log.ToString();
	}

	[Fact]
	public void MenuSignsInToPlayGamesAndHidesHelp () {
		// The first menu frame fails the games-service login, logs it, and still installs
		// PlayGamesPlatform as Social.Active.
		Assert.Contains("Login failure", Logged(Engine.Frame));
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.Null(GameObject.Find("HelpScreen"));
	}

	[Fact]
	public void HelpScreenShowsAndHides () {
		Engine.Frame();
		GameObject.Find("MainMenu").SendMessage("showHelp");
		Assert.NotNull(GameObject.Find("HelpScreen"));
		GameObject.Find("MainMenu").SendMessage("hideHelp");
		Assert.Null(GameObject.Find("HelpScreen"));
	}

	[Fact]
	public void PlayLoadsTheGameKeepingTheManagers () {
		Engine.Frame();
		GameObject.Find("MainMenu").SendMessage("loadLevel");
		// The label changes as soon as loadLevel is sent, before the frame that switches scenes.
		Assert.Equal("Loading", Find<Text>("PlayButton").text);
		Engine.Frame();
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Null(GameObject.Find("MainMenu"));
		Assert.NotNull(GameObject.Find("Player"));
		// The ad and store managers outlive the switch to scene 1.
		Assert.NotNull(GameObject.Find("AdManager"));
		Assert.NotNull(GameObject.Find("StoreManager"));
	}

	[Fact]
	public void LeaderboardsAndAchievementsOpenTheGamesServiceUI () {
		Engine.Frame();
		GameObject.Find("MainMenu").SendMessage("showLeaderboards");
		GameObject.Find("MainMenu").SendMessage("showAchievements");
		Assert.Equal(1, PlayGamesPlatform.Instance.leaderboardsShown);
		Assert.Equal(1, PlayGamesPlatform.Instance.achievementsShown);
	}

	[Fact]
	public void AdMobBannerHidesInTheGameAndShowsOnDeathAndOtherLoads () {
		Engine.Frame();
		// The first menu frame creates a banner and shows it.
		BannerView banner = BannerView.Last;
		Assert.True(banner.Shown);
		Play();
		Assert.False(banner.Shown);
		Touch("obstacle");
		Assert.True(banner.Shown);
		// Scene 2 is registered as empty, and the banner is hidden first, so the assertion shows
		// that the load alone showed it again.
		Engine.Scenes[2] = () => { };
		banner.Hide();
		SceneManager.LoadScene(2);
		Engine.Frame();
		Assert.True(banner.Shown);
		// Once Amazon ads are active, a scene load must not show the AdMob banner.
		AmazonMobileAdsImpl.Instance.adToFill = true;
		Find<AdManagerScript>("AdManager").AmazonAds = true;
		SceneManager.LoadScene(2);
		Assert.DoesNotContain("AdMob: banner shown", Logged(Engine.Frame));
	}

	[Fact]
	public void AmazonBannerReplacesAdMobClosesInTheGameAndHandsBackOnFailure () {
		AmazonMobileAdsImpl amazon = AmazonMobileAdsImpl.Instance;
		amazon.adToFill = true;
		// With an Amazon ad to fill, the first frame sets the app key and shows it in place of the
		// AdMob banner.
		Assert.Contains("AppKeySet", Logged(Engine.Frame));
		Assert.NotNull(amazon.shown);
		Assert.False(BannerView.Last.Shown);
		Assert.True(Find<AdManagerScript>("AdManager").AmazonAds);
		Play();
		Assert.Null(amazon.shown);
		// A death with no Amazon fill switches AmazonAds off and shows AdMob instead.
		amazon.adToFill = false;
		Touch("obstacle");
		Assert.False(Find<AdManagerScript>("AdManager").AmazonAds);
		Assert.True(BannerView.Last.Shown);
	}

	[Fact]
	public void PaidPlayersGetNoAds () {
		AmazonMobileAdsImpl.Instance.adToFill = true;
		Paid();
		Play();
		Touch("obstacle");
		// BannerView.Last stays null, so for a paid player no AdMob banner is even created.
		Assert.Null(BannerView.Last);
		Assert.Null(AmazonMobileAdsImpl.Instance.shown);
	}

	[Fact]
	public void RemoveAdsButtonGoesOnceThePlayerHasPaid () {
		// Three cases: unpaid (the button stays), paid before the first frame, and paid after the
		// first frame; in both paid cases the button is gone a frame later.
		Engine.Frame();
		Engine.Frame();
		Assert.NotNull(GameObject.Find("RemoveAds"));
		Program.Start();
		Paid();
		Engine.Frame();
		Assert.Null(GameObject.Find("RemoveAds"));
		Program.Start();
		Engine.Frame();
		Paid();
		Engine.Frame();
		Assert.Null(GameObject.Find("RemoveAds"));
	}

	[Fact]
	public void GroundPlanesComeFromThePoolMoveAndAreReused () {
		Play();
		GroundSpawn ground = Find<GroundSpawn>("Ground");
		// Worked numbers: at 0.9 s the first plane sits at x 100 and one second later at 50, so it
		// moves 50 units per second. After 2.1 s more it is pooled: inactive, unparented and
		// emptied. After 0.5 s more it is back under Ground at x 100.
		Engine.Run(0.9f);
		planeMaker first = ground.GetComponentInChildren<planeMaker>();
		Assert.Equal(100, first.transform.position.x);
		Assert.Same(ground.selectedMaterial, first.GetComponent<MeshRenderer>().material);
		Assert.Equal(3, first.transform.Cast<Transform>().Count());
		Engine.Run(1);
		Assert.Equal(50, first.transform.position.x, 2);
		Assert.Equal(2, ground.transform.Cast<Transform>().Count());
		Engine.Run(2.1f);
		Assert.False(first.gameObject.activeSelf);
		Assert.Null(first.transform.parent);
		Assert.Empty(first.transform);
		Engine.Run(0.5f);
		Assert.Same(ground.transform, first.transform.parent);
		Assert.Equal(100, first.transform.position.x);

		WorldDataScript world = Find<WorldDataScript>("WorldData");
		while (world.currentPlanet != world.planets[1]) world.NewPlanet();
		Assert.All(ground.transform.Cast<Transform>(), plane => {
			Assert.Same(ground.groundMaterials[1], plane.GetComponent<MeshRenderer>().material);
			Assert.False(plane.GetComponent<MeshRenderer>().enabled);
		});
	}

	[Fact]
	public void ObstaclesFollowThePlanetRules () {
		Play();
		GroundSpawn ground = Find<GroundSpawn>("Ground");
		// Keeping only the first two prefabs leaves out the pick-up at index 2, and 20 obstacles
		// per plane make at least one worm very likely.
		ground.groundPrefab.prefabs = ground.groundPrefab.prefabs.Take(2).ToArray();
		ground.groundPrefab.obstacleNumber = 20;
		ground.replacer();
		Engine.Frame();
		Obstacles[] placed = Object.FindObjectsOfType<Obstacles>();
		Assert.Contains(placed, obstacle => obstacle.worm);
		Assert.All(placed, obstacle => {
			Vector3 at = obstacle.transform.localPosition;
			Assert.Equal(obstacle.gameObject.name == "Giant Worm(Clone)", obstacle.worm);
			// Worms sit at y 45.2 with z within ±30; other obstacles sit at y 25 with z within
			// ±20; all have x 0.
			Assert.Equal(obstacle.worm ? 45.2f : 25, at.y, 3);
			Assert.Equal(0, at.x);
			Assert.InRange(at.z, obstacle.worm ? -30 : -20, obstacle.worm ? 30 : 20);
		});

		WorldDataScript world = Find<WorldDataScript>("WorldData");
		// On planets[2] new obstacles are never worms, sit at x 30 and y 25, and are turned 90
		// degrees; Except skips the ones placed earlier.
		world.currentPlanet = world.planets[2];
		ground.replacer();
		Engine.Frame();
		Assert.All(Object.FindObjectsOfType<Obstacles>().Except(placed), obstacle => {
			Assert.False(obstacle.worm);
			Assert.Equal(new Vector3(30, 25, obstacle.transform.localPosition.z), obstacle.transform.localPosition);
			Assert.Equal(90, obstacle.transform.localEulerAngles.y);
		});
	}

	[Fact]
	public void PickUpRollGivesPointsInvincibilityOrKeepsThePortal () {
		Play();
		GroundSpawn ground = Find<GroundSpawn>("Ground");
		PickUps prefab = (PickUps)ground.groundPrefab.prefabs[2];
		ground.groundPrefab.prefabs = new PooledObject[] { prefab };
		ground.groundPrefab.obstacleNumber = 1;
		// Each tuple sets the first two spawn weights: (1000, 1000) gives a points pick-up with
		// material 0, (0, 1000) gives invincibility with material 1, and (0, 0) gives a portal
		// with no material.
		foreach ((int points, int invincibility, string tag, Material material) in new[] {
				(1000, 1000, "points", prefab.pickUpMaterials[0]), (0, 1000, "invincibility", prefab.pickUpMaterials[1]), (0, 0, "portal", null) }) {
			prefab.spawnProbs[0] = points;
			prefab.spawnProbs[1] = invincibility;
			ground.replacer();
			Engine.Frame();
			// The newest plane is the last child of Ground.
			PickUps pickUp = ground.transform.Cast<Transform>().Last().GetComponentInChildren<PickUps>();
			Assert.True(pickUp.CompareTag(tag));
			Assert.Same(material, pickUp.GetComponent<MeshRenderer>().material);
			float turn = pickUp.transform.localEulerAngles.y;
			Engine.Frame();
			// Pick-ups turn 3 degrees a frame, wrapping at 360.
			Assert.Equal((turn + 3) % 360, pickUp.transform.localEulerAngles.y, 3);
		}
	}

	[Fact]
	public void ObstacleKillsOnceShowingTheDeathMenu () {
		Play();
		// The first death logs the ad; a second hit a frame later logs nothing, so death is
		// handled once.
		Assert.Contains("Displaying Ad", Logged(() => Touch("obstacle")));
		Assert.False(Find<Player>("Player").alive);
		Assert.NotNull(GameObject.Find("DeathMenu"));
		Assert.Null(GameObject.Find("Pause"));
		Engine.Frame();
		Assert.DoesNotContain("Displaying Ad", Logged(() => Touch("obstacle")));
	}

	[Fact]
	public void PointsAddAndInvincibilityLastsItsDuration () {
		Play();
		Quiet();
		ScoreCount score = Find<ScoreCount>("ScoreText");
		int before = score.score;
		Touch("points");
		// A points pick-up adds 500 on top of the 1 that the frame itself scores.
		Assert.Equal(before + 1 + 500, score.score);
		Assert.NotNull(GameObject.Find("VignetterRed"));
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("VignetterRed"));
		Touch("points");
		Assert.True(Find<Image>("VignetterRed").canvasRenderer.GetAlpha() > 0.5f);
		// Two invincibility pick-ups 3 s apart keep the player alive at 6 s but not at 8 s.
		Touch("invincibility");
		Engine.Run(3);
		Touch("invincibility");
		Engine.Run(3);
		Touch("obstacle", 0.1f);
		Assert.True(Find<Player>("Player").alive);
		Engine.Run(2);
		Touch("obstacle", 0.2f);
		Assert.False(Find<Player>("Player").alive);
	}

	[Fact]
	public void PortalOrSpaceRaisesPlanetsVisitedAndGivesPaidPlayersANewPlanet () {
		Play();
		Touch("portal");
		// A portal plus space, for an unpaid player, brings planetsVisited to 2, clears portalHit
		// and keeps the background planets.
		Engine.Press("space");
		Engine.Frame();
		Assert.Equal(2, Find<Player>("Player").planetsVisited);
		Assert.False(Find<NormalBoxCollision>("NormalBox").portalHit);
		Assert.NotEmpty(Object.FindObjectsOfType<PlanetBehaviour>());

		Program.Start();
		Paid();
		Play();
		// For a paid player, seed 2 makes the portal roll pick a planet other than planets[0], and
		// the ground material follows that planet's index.
		Random.InitState(2);
		Touch("portal");
		Engine.Frame();
		WorldDataScript world = Find<WorldDataScript>("WorldData");
		GroundSpawn ground = Find<GroundSpawn>("Ground");
		Assert.NotSame(world.planets[0], world.currentPlanet);
		Assert.Same(ground.groundMaterials[Array.IndexOf(world.planets, world.currentPlanet)], ground.selectedMaterial);
		Assert.True(Find<NormalBoxCollision>("NormalBox").portalHit);
		Assert.Equal(1, Find<Player>("Player").planetsVisited);
		Assert.Empty(Object.FindObjectsOfType<PlanetBehaviour>());
	}

	[Fact]
	public void NearMissesRaiseTheMultiplierUntilTheLastOfTheStreakTimesOut () {
		Play();
		Quiet();
		NearMissScript nearMiss = Find<NearMissScript>("NearMissBox");
		// Near misses at z 6 and then -6, one second apart, light the yellow vignette and raise
		// the label to +3.
		Touch("obstacle", 6);
		Engine.Run(1);
		Touch("obstacle", -6);
		Assert.True(Find<Image>("VignetterYellow").canvasRenderer.GetAlpha() > 0.5f);
		Engine.Frame();
		Assert.Equal("+3", Find<Text>("Multiplier").text);
		Engine.Run(1.5f);
		Assert.Equal(3, nearMiss.multiplier);
		// The multiplier holds at 3 through 1.5 s; after a space press and 0.6 s it drops to 2.
		Engine.Press("space");
		Engine.Run(0.6f);
		Assert.Equal(2, nearMiss.multiplier);
		Assert.Equal("+2", Find<Text>("Multiplier").text);
	}

	[Fact]
	public void ScoreGrowsByTheMultiplierAndFreezesWithTheLabelAtDeath () {
		Play();
		Quiet();
		ScoreCount score = Find<ScoreCount>("ScoreText");
		Touch("obstacle", 6);
		Engine.Frame();
		int before = score.score;
		Engine.Frame();
		// With multiplier 2, one frame adds 2 to the score and the label shows the new score.
		Assert.Equal(before + 2, score.score);
		Assert.Equal(score.score.ToString(), Find<Text>("ScoreText").text);
		Touch("obstacle");
		int final = score.score;
		// After death the score stays frozen for 3 s and the label keeps +2.
		Engine.Run(3);
		Assert.Equal(final, score.score);
		Assert.Equal("+2", Find<Text>("Multiplier").text);
	}

	[Fact]
	public void BackgroundPlanetsSpawnTurnAndAreReplaced () {
		Engine.Frame();
		Engine.Frame();
		PlanetSpawn spawn = Find<PlanetSpawn>("PlanetSpawn");
		// The menu spawns 10 to 19 background planets, each turning 0.1 degrees a frame.
		Assert.InRange(spawn.Planets.Count, 10, 19);
		Transform planet = spawn.Planets[0].transform;
		float turn = planet.localEulerAngles.y;
		Engine.Frame();
		Assert.Equal((turn + 0.1f) % 360, planet.localEulerAngles.y, 3);
		GameObject[] old = spawn.Planets.ToArray();
		// MakePlanets replaces every old planet by the next frame.
		spawn.MakePlanets();
		Engine.Frame();
		Assert.Equal(spawn.Planets.Count, Object.FindObjectsOfType<PlanetBehaviour>().Length);
		Assert.DoesNotContain(Object.FindObjectsOfType<PlanetBehaviour>(), p => old.Contains(p.gameObject));
	}

	[Fact]
	public void SkyFadesToTheSecondColourAndBack () {
		FadeSky sky = Find<FadeSky>("Main Camera");
		// The red channel reaches colour2 after 5 s and returns to colour1 after 10 s.
		Engine.Run(5);
		Assert.Equal(sky.colour2.r, sky.GetComponent<Camera>().backgroundColor.r, 3);
		Engine.Run(5);
		Assert.Equal(sky.colour1.r, sky.GetComponent<Camera>().backgroundColor.r, 3);
	}

	[Fact]
	public void MusicPlaysAnotherRandomClipWhenOneEnds () {
		Engine.Frame();
		AudioSource source = Find<AudioSource>("Music");
		Assert.True(source.isPlaying);
		// Running for the whole clip must log exactly one digit from 0 to 2, and the source must
		// still be playing afterwards.
		string log = Logged(() => Engine.Run(source.clip.length));
		Assert.Matches("^[0-2]\\s*$", log);
		Assert.True(source.isPlaying);
	}
}
