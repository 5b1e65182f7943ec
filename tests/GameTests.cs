/*
 * Tests that drive the game's scripts through the engine's Host: each one opens a scene, taps
 * objects, runs frames and checks the console log, PlayerPrefs, the active scene and component
 * fields. SceneTest.open resets all engine state, sends console output to the test's own log and
 * builds the scene with Scenes.build, the same way the example start does. Frames last 0.02 s, and
 * Host.Wait runs 50 of them for each second. Time, input and the object list are static, so the
 * tests must run one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest {

	protected StringWriter log = new StringWriter();

	protected void open (string scene) {
		// Reset comes first: it marks every old object destroyed and clears PlayerPrefs. Output is
		// redirected before Load, so the "scene" line and anything played while the scene wakes
		// land in this log.
		Host.Reset();
		Console.SetOut(log);
		Host.loader = Scenes.build;
		Host.Load(scene);
	}

	protected static void tap (string name) {
		Host.Tap(Host.Find(name));
	}

	protected static baseManager bases (string name) {
		return Host.Find(name).GetComponent<baseManager>();
	}

	protected static string scene {
		get { return SceneManager.GetActiveScene().name; }
	}
}

public class MenuTests : SceneTest {

	[Fact]
	public void PlayOpensLevelSelectBehindTheFadingOverlayAfterHalfASecond () {
		open("menu");
		// One frame with no touch, so every component has run Start before the tap's Began frame.
		Host.Frame();
		tap("MenuButton_01");
		Assert.Contains("sound menuTap", log.ToString());
		Assert.True(Host.Find("Canvas").active);
		// The touch began 22 frames (0.44 s) ago at this point. Fading at 2 a second, alpha passes
		// 0.5 after 0.25 s. The scene is expected to change between here and 0.54 s.
		Host.Wait(0.4f);
		Assert.True(Host.Find("Canvas").GetComponent<Renderer>().material.color.a > 0.5f);
		Assert.Equal("menu", scene);
		Host.Wait(0.1f);
		Assert.Equal("levelselect", scene);
	}

	[Fact]
	public void StoreButtonOpensTheStoreAndStaysOnTheMenu () {
		open("menu");
		tap("MenuButton_02");
		Host.Wait(1.0f);
		Assert.Contains("open https://play.google.com/store/apps/details?id=", log.ToString());
		Assert.Equal("menu", scene);
	}

	[Fact]
	public void ResetButtonWipesProgressAndOpensLevelSelect () {
		open("menu");
		// Set after open, because open's Reset clears PlayerPrefs.
		PlayerPrefs.SetInt("exp", 5000);
		tap("MenuButton_05");
		Host.Wait(0.6f);
		Assert.Equal(0, PlayerPrefs.GetInt("exp"));
		Assert.Equal("levelselect", scene);
	}

	[Fact]
	public void EscapeShowsAnInterstitialAndQuits () {
		open("menu");
		Host.Press(KeyCode.Escape, 3);
		// GetKeyDown holds only in the first of the 3 frames. Splitting on a text found n times
		// gives n + 1 parts, so 2 means the interstitial was shown exactly once.
		Assert.Equal(2, log.ToString().Split("interstitial shown").Length);
		Host.Wait(0.5f);
		// Scenes.build gives "quit" only the music objects.
		Assert.Equal("quit", scene);
	}
}

public class LevelSelectTests : SceneTest {

	[Fact]
	public void LevelButtonOpensItsSceneWithAnInterstitialAndSoundOn () {
		open("levelselect");
		Assert.Equal(1, PlayerPrefs.GetInt("soundEnabled"));
		// MenuButton_07 is the button with i = 6 in the grid, at (3, 3).
		tap("MenuButton_07");
		// 25 frames from the touch's start pass with no interstitial, and two more bring it.
		Host.Wait(0.46f);
		Assert.DoesNotContain("interstitial", log.ToString());
		Host.Wait(0.04f);
		Assert.Contains("interstitial shown", log.ToString());
		Assert.Equal("scene7", scene);
	}

	[Fact]
	public void EscapeOpensTheMenuWithoutAnInterstitial () {
		open("levelselect");
		Host.Press(KeyCode.Escape);
		Host.Wait(0.5f);
		Assert.Equal("menu", scene);
		Assert.DoesNotContain("interstitial", log.ToString());
	}
}

public class BattleTests : SceneTest {

	/// <summary>
	/// xUnit builds a new instance for each test, so every battle test starts from a freshly built
	/// scene1 that has already had one frame.
	/// </summary>
	public BattleTests () {
		open("scene1");
		Host.Frame();
	}

	[Fact]
	public void TapsHalfThenFullSelectAndTheDeactivatorClearsAll () {
		tap("homeBase");
		Assert.True(bases("homeBase").isHalfSelected);
		Assert.Equal(1, globalTouchManager.selectionLevel);
		Assert.True(bases("airBase").isHighlighted && bases("outlanderBase").isHighlighted);
		Assert.False(bases("enemyBase").isHighlighted);
		Assert.Equal(-4.35f, Host.Find("selectionCircle").transform.position.z, 3);
		tap("homeBase");
		Assert.True(bases("homeBase").isDoubleSelected);
		Assert.Equal(2, globalTouchManager.selectionLevel);
		tap("Deactivator");
		Assert.False(bases("homeBase").isHalfSelected || bases("homeBase").isDoubleSelected || bases("airBase").isHighlighted);
		Assert.Null(globalTouchManager.selectedBase);
		Assert.Equal(-12.0f, Host.Find("selectionCircle").transform.position.x);
	}

	[Fact]
	public void GroundTroopFollowsItsRouteBackwardsAndTakesTheOutlanderBase () {
		// Index 0 is at (0, -3) and index 1 at (-4, -4). A tank from node 0 to node 2 walks this
		// 2-0 route backwards.
		Transform[] waypoints = Host.Find("route2-0").GetComponent<pathManager>().waypoints;
		tap("homeBase");
		tap("outlanderBase");
		Host.Frame();
		GameObject troop = Host.Find("tank(Clone)");
		// homeBase has 20 units and was tapped once, so it sends 20 / 2 = 10 and keeps 10.
		Assert.Equal(10, troop.GetComponent<troopMover>().units);
		Assert.Equal(10, bases("homeBase").units);
		List<int> reached = new List<int>();
		// A destroyed object compares equal to null, so the loop ends on the frame the troop's
		// Destroy is carried out.
		while(troop != null){
			Host.Frame();
			// MoveTowards returns the target itself once it is within a step, so the distance is
			// exactly 0 on the frame a waypoint is reached.
			reached.AddRange(Array.FindAll(new[] {0, 1}, i => troop != null && Vector3.Distance(troop.transform.position, waypoints[i].position) == 0.0f && !reached.Contains(i)));
		}
		Assert.Equal(new[] {1, 0}, reached);
		Assert.Equal(baseManager.baseSide.captured, bases("outlanderBase").baseAlliance);
		// 6 defenders minus 10 attackers gives -6 + 10 = -4, so the base flips to captured with 4
		// units.
		Assert.Equal(4, bases("outlanderBase").units);
	}

	[Fact]
	public void GroundBaseSendsNothingOutOfReach () {
		tap("homeBase");
		tap("enemyBase");
		Host.Wait(0.1f);
		Assert.Contains("There is no way!", log.ToString());
		Assert.Null(Host.Find("tank(Clone)"));
		Assert.Equal(20, bases("homeBase").units);
		Assert.False(bases("homeBase").isHalfSelected);
	}

	[Fact]
	public void AerialTroopsFlyAnywhereFightAndReinforce () {
		tap("airBase");
		tap("enemyBase");
		// airBase sends 12 / 2 = 6. The straight flight of about 16.03 units takes about 8 s at
		// speed 2. 10 - 6 = 4 is not below 0, so the base stays enemy.
		Host.Wait(10.0f);
		Assert.Equal(baseManager.baseSide.enemy, bases("enemyBase").baseAlliance);
		Assert.Equal(4, bases("enemyBase").units);
		tap("airBase");
		tap("homeBase");
		Host.Wait(10.0f);
		// The 6 units left are halved to 3, which lands on homeBase's 20.
		Assert.Equal(23, bases("homeBase").units);
	}

	[Fact]
	public void EnemyTroopLoopsItsEngineAtHalfVolume () {
		globalTouchManager.objectTapped = Host.Find("outlanderBase");
		bases("enemyBase").canCreateTroops = true;
		Host.Wait(0.04f);
		Assert.Contains("sound tankEngine looping at volume 0.5", log.ToString());
	}

	[Fact]
	public void TakingTheLastEnemyBaseEndsTheLevelAndSavesExperience () {
		PlayerPrefs.SetInt("exp", 11990);
		tap("homeBase");
		tap("homeBase");
		tap("outlanderBase");
		// homeBase sends all 20, so outlanderBase has 20 - 6 = 14. Its roughly 10.4-unit path
		// takes about 5.2 s. Then all 14 go to enemyBase: 14 - 10 = 4.
		Host.Wait(7.0f);
		tap("outlanderBase");
		tap("outlanderBase");
		tap("enemyBase");
		Host.Wait(7.0f);
		Assert.True(gameManager.GameIsFinished);
		// The captured bases then hold 0 + 12 + 0 + 4 = 16 units.
		Assert.Equal(11990 + 12 + 4, PlayerPrefs.GetInt("exp"));
		Assert.Equal(3, PlayerPrefs.GetInt("rankIndex"));
		tap("airBase");
		Assert.False(bases("airBase").isHalfSelected);
	}

	[Fact]
	public void CloudDriftsTowardTheMiddleAndGoesPast25 () {
		GameObject cloud = Host.Find("cloud");
		Host.Wait(1.0f);
		Assert.True(cloud.transform.position.x < 10.0f);
		// Placed just short of -25, so one frame of drift takes the cloud past it.
		cloud.transform.position = new Vector3(-24.999f, 0.0f, 0.0f);
		Host.Frame();
		Assert.True(cloud == null);
	}

	[Fact]
	public void ScanLineWrapsBelowMinus7point5 () {
		GameObject line = Host.Find("scanLine");
		line.transform.position = new Vector3(0.0f, 0.0f, -7.49f);
		Host.Frame();
		Assert.Equal(7.5f, line.transform.position.z);
	}

	[Fact]
	public void SirenPlaneSoundsAndIsGoneAfter7point5Seconds () {
		Assert.Contains("sound siren once", log.ToString());
		Host.Wait(7.4f);
		Assert.NotNull(Host.Find("sirenPlane"));
		Host.Wait(0.2f);
		Assert.Null(Host.Find("sirenPlane"));
	}

	[Fact]
	public void WaveCircleWithoutTargetIsGoneAfter3SecondsAndKeptWithOne () {
		Host.Wait(2.9f);
		Assert.NotNull(Host.Find("waveCircle"));
		Host.Wait(0.2f);
		Assert.Null(Host.Find("waveCircle"));
		open("scene1");
		Host.Find("waveCircle").GetComponent<waveCircleManager>().target = Host.Find("enemyBase");
		Host.Wait(4.0f);
		Assert.NotNull(Host.Find("waveCircle"));
	}

	[Fact]
	public void ResetMaterialColorTurnsItWhite () {
		Assert.Equal("RGBA(1.000, 1.000, 1.000, 1.000)", Host.Find("Deactivator").GetComponent<Renderer>().material.color.ToString());
	}

	[Fact]
	public void RoutesAreDrawnRedInReverseModeAndGreenOtherwise () {
		Host.DrawGizmos();
		Assert.Contains("gizmo line (-10.00, 0.50, -2.00) to (-10.00, 0.50, 2.00) RGBA(0.000, 1.000, 0.000, 1.000)", log.ToString());
		Assert.Contains("gizmo line (6.00, 0.50, 1.00) to (3.00, 0.50, 0.00) RGBA(1.000, 0.000, 0.000, 1.000)", log.ToString());
	}
}

public class RankAndMusicTests : SceneTest {

	[Fact]
	public void RankStepsAt4000AndNegativeExpLeavesIt () {
		// No open here, so these writes go into whatever PlayerPrefs hold. 11999 and 12000 sit on
		// either side of the 3 × 4000 step.
		rankManager.updateRankState(11999);
		Assert.Equal(2, PlayerPrefs.GetInt("rankIndex"));
		rankManager.updateRankState(12000);
		Assert.Equal(3, PlayerPrefs.GetInt("rankIndex"));
		Assert.Equal("Captain [lvl 3]", PlayerPrefs.GetString("currentRank"));
		rankManager.updateRankState(-1);
		Assert.Equal(3, PlayerPrefs.GetInt("rankIndex"));
	}

	[Fact]
	public void OneMusicPlayerLivesThroughSceneLoadsAndStaysEnabled () {
		// Host.Reset clears only the engine's state and not the game's own statics, so this flag
		// is cleared by hand first.
		musicPlayerAlwaysAlive.initFirstInstance = false;
		open("menu");
		GameObject music = Host.Find("musicPlayerStatic");
		Host.Load("levelselect");
		Assert.Single(UnityEngine.Object.FindObjectsOfType<musicPlayer>());
		Assert.True(music == Host.Find("musicPlayerStatic") && music != null);
		music.GetComponent<AudioSource>().enabled = false;
		Host.Frame();
		Assert.True(music.GetComponent<AudioSource>().enabled);
	}
}
