/*
 * Plays the game through Program.Boot and Program.Act, as the console host does, and checks the
 * scene's objects, texts, PlayerPrefs and printed output. The engine state and Time are static,
 * and PlayerPrefs lives in a file in the working folder. For that reason each test starts by
 * wiping the prefs and capturing Console output, and tests never run in parallel. The helpers find
 * objects by name, and Log hands back what was printed since its last call. Time passes only
 * through "wait", at 30 frames a second, so every timing here comes down to frame counts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game, played as the player plays it through the start's scenes and actions.
/// </summary>
public class GameTests {
	/// <summary>
	/// xUnit makes a fresh instance for each test, so each test captures into its own writer.
	/// </summary>
	StringWriter log = new StringWriter ();
	/// <summary>
	/// Destroying these four removes every Enemy-tagged object of a level. The hostage is tagged
	/// hostage, so it is left alone.
	/// </summary>
	static readonly string[] killAll = { "destroy Gunman", "destroy Guard", "destroy Soldier", "destroy Robber" };

	/// <summary>
	/// DeleteAll empties both the cached dictionary and the file, so every int reads 0 until a test
	/// sets it.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Console.SetOut (log);
	}

	/// <summary>
	/// Boot drops everything except PlayerPrefs and runs one frame, so Awake and Start have run
	/// before the first action.
	/// </summary>
	static void Play (int scene, params string[] actions) {
		Program.Boot (scene);
		Act (actions);
	}

	static void Act (params string[] actions) {
		foreach (string a in actions) {
			Program.Act (a);
		}
	}

	static GameObject Find (string name) {
		return Program.Find (name);
	}

	/// <summary>
	/// Find returns null for a missing name, so asking about a destroyed object here throws.
	/// </summary>
	static bool Shown (string name) {
		return Find (name).activeInHierarchy;
	}

	static string Text (string name) {
		return Find (name).GetComponent<Text> ().text;
	}

	static int Health () {
		return Find ("Player").GetComponent<PlayerHeathScript> ().health;
	}

	/// <summary>
	/// Clearing the buffer lets each check see only the output since the last call.
	/// </summary>
	string Log () {
		string s = log.ToString ();
		log.GetStringBuilder ().Clear ();
		return s;
	}

	[Fact]
	public void ObjectiveHoldsTimeUntilOkThenCountsDown () {
		// Three seconds pass before BtnOk and the clock still reads 90. Once OK is clicked, 10.5 s
		// (315 frames) takes all three texts to 79.
		Play (3, "wait 3");
		Assert.StartsWith ("The robber has robbed the bank", Text ("objectiveText"));
		Assert.Equal ("90", Text ("timeText"));
		Act ("click BtnOk", "wait 10.5");
		Assert.False (Shown ("objective"));
		Assert.All (new[] { "timeText", "mainTimeText", "timeText2" }, t => Assert.Equal ("79", Text (t)));
	}

	[Fact]
	public void EveryLevelShowsItsOwnObjective () {
		// Scenes builds one layout for levels 3 to 14, so these texts can differ only through the
		// loaded level number.
		for (int n = 3; n <= 14; n++) {
			Play (n);
			Assert.NotEqual ("", Text ("objectiveText"));
		}
		Play (6);
		Assert.StartsWith ("Robbers are trying to rob the mall", Text ("objectiveText"));
		Play (12);
		Assert.StartsWith ("The gangster is in the army dress", Text ("objectiveText"));
	}

	[Fact]
	public void TimeOutFailsTheLevel () {
		// The hostage and the robber are removed because either one would fail the level near 30
		// s. Zoom is turned on so the test can check that failure hides the scope.
		Play (3, "destroy Hostage", "destroy Robber", "click BtnOk", "click Zoom True", "wait 89");
		Assert.False (Shown ("dia_failed"));
		// Earlier output is discarded so that the ad check sees only what the failure printed.
		Log ();
		Act ("wait 2");
		Assert.True (Shown ("dia_failed"));
		Assert.False (Shown ("btn_pause") || Shown ("timebar") || Shown ("Slider") || Shown ("Scope"));
		Assert.False (Find ("Player").GetComponent<FPSInputController> ().enabled);
		Assert.Contains ("AdMob interstitial", Log ());
	}

	[Theory]
	[InlineData ("Gunman", "0 0 15", "wait 4")]
	[InlineData ("Guard", "25 0 0", "wait 1.5")]
	[InlineData ("Soldier", "-25 0 0", "wait 1.5")]
	public void EnemiesChaseShootAndGoBackToPatrol (string name, string playerAt, string wait) {
		// Each player spot lies within the chase range of 30: 25 from the Gunman and 15 from the
		// Guard and the Soldier. Closing to 10 at speed 4 takes 15 / 4 = 3.75 s and 5 / 4 = 1.25
		// s, and each wait covers that. One hit of 15 leaves 85.
		Play (3, "destroy Hostage", "destroy Robber", "click BtnOk", "move Player " + playerAt, wait);
		GameObject enemy = Find (name);
		Animator animator = enemy.GetComponent<Animator> ();
		Animation anim = enemy.GetComponent<Animation> ();
		Assert.InRange (Vector3.Distance (enemy.transform.position, Find ("Player").transform.position), 9.8f, 10);
		Assert.False (enemy.GetComponent<AIChecking> ().enabled);
		Assert.True (anim == null || anim.IsPlaying ("stand_Fshot"));
		Assert.True (animator == null || animator.GetBool ("fire"));
		Assert.Contains ("(sound) firesound", Log ());
		Assert.Equal (85, Health ());
		Assert.Equal (85, Find ("Slider").GetComponent<Slider> ().value);
		// At (0,0,-40) the player is beyond every enemy's range of 30. Each wait of 0.034 rounds
		// to one frame (1.02), so the flash is sampled frame by frame.
		Act ("move Player 0 0 -40");
		bool flashed = false;
		for (int i = 0; i < 6; i++) {
			Act ("wait 0.034");
			flashed |= Shown (name + "Flash");
		}
		Assert.True (flashed);
		Assert.True (enemy.GetComponent<AIChecking> ().enabled);
		Assert.False (animator != null && animator.GetBool ("fire"));
	}

	[Fact]
	public void HitsLandAtMostOnceASecondAndNoHealthFails () {
		Play (3, "click BtnOk");
		PlayerHeathScript player = Find ("Player").GetComponent<PlayerHeathScript> ();
		// The second hit falls within the same second and leaves health unchanged. Pausing stops
		// scaled time, so the hits after 2 s of pause and after 0.9 s of play still count as
		// inside the first second.
		player.PlayerHealth (15);
		player.PlayerHealth (15);
		Act ("click Btn_Paused", "wait 2");
		player.PlayerHealth (15);
		Act ("click Btn_Resume", "wait 0.9");
		player.PlayerHealth (15);
		Assert.Equal (85, Health ());
		// This makes 1.1 s of scaled time, so the hit of 85 lands and health reaches 0. The
		// failure dialog shows only after the next frames run.
		Act ("wait 0.2");
		player.PlayerHealth (85);
		Assert.False (Shown ("dia_failed"));
		Act ("wait 0.1");
		Assert.True (Shown ("dia_failed"));
	}

	[Fact]
	public void RobberReachingTheEscapePointFailsTheLevel () {
		// The robber needs 30 s to cover 60 units at speed 2: it has not arrived at 29 s and has
		// arrived at 30 s.
		Play (3, "destroy Hostage", "click BtnOk", "wait 29");
		Assert.False (Shown ("dia_failed"));
		Act ("wait 1");
		Assert.True (Shown ("dia_failed"));
		Assert.InRange (Vector3.Distance (Find ("Robber").transform.position, Find ("EscapePoint").transform.position), 0, 1.5f);
	}

	[Fact]
	public void HostageDiesAfterThirtySecondsAndTheLevelFails () {
		// Death starts between 29.9 and 30.1 s, the failure follows about a second later, and the
		// hostage object is gone by then.
		Play (3, "destroy Robber", "click BtnOk", "wait 29.9");
		Animation anim = Find ("Hostage").GetComponent<Animation> ();
		Assert.False (anim.IsPlaying ("death backward"));
		Act ("wait 0.2");
		Assert.True (anim.IsPlaying ("death backward"));
		Assert.False (Shown ("dia_failed"));
		Act ("wait 1");
		Assert.True (Shown ("dia_failed"));
		Assert.Null (Find ("Hostage"));
	}

	[Fact]
	public void KillingEveryEnemyBanksTheScoreAndUnlocksLevels () {
		// 100 already banked plus the level's score of 600 makes 700. The second run plays level
		// 3, which must not lower the unlocked count of 3 that level 5 set.
		PlayerPrefs.SetInt ("totalScore", 100);
		Play (5, "click BtnOk", "click ScoreShow 600", "click Zoom True");
		Act (killAll);
		Act ("wait 0.9");
		Assert.False (Shown ("dia_success"));
		Act ("wait 0.2");
		Assert.True (Shown ("dia_success"));
		Assert.Equal (700, PlayerPrefs.GetInt ("totalScore"));
		Assert.Equal (3, PlayerPrefs.GetInt ("unlockedLevels"));
		Assert.False (Find ("RedCar").GetComponent<AIChecking> ().enabled);
		Assert.True (Find ("Hostage").GetComponent<RunScript> ().enabled && Find ("Hostage").GetComponent<AIChecking> ().enabled);
		Assert.False (Find ("Player").GetComponent<FPSInputController> ().enabled || Find ("Player").GetComponent<CharacterMotor> ().enabled);
		Assert.False (Shown ("Scope"));
		Play (3, "click BtnOk");
		Act (killAll);
		Act ("wait 1.1");
		Assert.True (Shown ("dia_success"));
		Assert.Equal (3, PlayerPrefs.GetInt ("unlockedLevels"));
	}

	[Fact]
	public void ScoreAndDistanceAreShown () {
		// The same score of 250 appears in two texts, one with a label and one bare.
		Play (3, "click BtnOk", "click ScoreShow 250", "click DistanceShow 40");
		Assert.Equal ("Score: 250", Text ("uiScore"));
		Assert.Equal ("Distance: 40", Text ("uiDistance"));
		Assert.Equal ("250", Text ("ScoreText"));
	}

	[Fact]
	public void PauseStopsTimeAndShowsChartboostThenAdMob () {
		// 1.5 s after OK reads 88. The 5 s spent paused do not count, and 1 s after resuming reads
		// 87. The first pause shows Chartboost and the next shows AdMob.
		Play (3, "click BtnOk", "wait 1.5", "click Btn_Paused", "wait 5");
		Assert.True (Shown ("dia_pause"));
		Assert.Equal ("88", Text ("timeText"));
		Assert.Contains ("Chartboost interstitial", Log ());
		Act ("click Btn_Resume", "wait 1");
		Assert.False (Shown ("dia_pause"));
		Assert.Equal ("87", Text ("timeText"));
		Act ("click Btn_Paused");
		string ads = Log ();
		Assert.Contains ("AdMob interstitial", ads);
		Assert.DoesNotContain ("Chartboost", ads);
	}

	[Fact]
	public void DialogsWaitForOkAndStopAtTheEnd () {
		// Before OK, none of the three dialogs can open. Once the failure dialog is up, neither
		// pause nor success opens over it.
		Play (3, "click Btn_Paused", "click Dia_Success", "click Dia_Failed");
		Assert.False (Shown ("dia_pause") || Shown ("dia_success") || Shown ("dia_failed"));
		Act ("click BtnOk", "click Dia_Failed", "click Btn_Paused", "click Dia_Success");
		Assert.True (Shown ("dia_failed"));
		Assert.False (Shown ("dia_pause") || Shown ("dia_success"));
	}

	[Theory]
	[InlineData ("Btn_Restart", 3)]
	[InlineData ("Btn_Next", 4)]
	[InlineData ("Btn_MainMenu", 1)]
	[InlineData ("BtnLevels", 2)]
	public void SceneButtonsShowLoadingThenLoad (string button, int scene) {
		Play (3, "click BtnOk", "click Btn_Paused");
		// Click is called without running a frame, so the state it leaves is checked at once. The
		// load itself happens at the end of the next frame: 0.1 s is 3 frames.
		Program.Click (button, null);
		Assert.True (Shown ("loading"));
		Assert.Equal (1, Time.timeScale);
		Act ("wait 0.1");
		Assert.Equal (scene, Application.loadedLevel);
		Assert.Equal (button == "Btn_Restart", Log ().Contains ("Leadbolt interstitial"));
	}

	[Fact]
	public void ZoomShowsTheScopeAndPauseTakesItOff () {
		// The camera starts with a field of view of 60. Zooming narrows it, and pausing restores
		// it.
		Play (3, "click BtnOk", "click Zoom True");
		Camera camera = Find ("MainCamera").GetComponent<Camera> ();
		Assert.True (Shown ("Scope"));
		Assert.True (camera.fieldOfView < 60);
		Act ("click Btn_Paused");
		Assert.False (Shown ("Scope"));
		Assert.Equal (60, camera.fieldOfView);
	}

	[Fact]
	public void ReturnSavesNumberedScreenshots () {
		// The files persist in the working folder, so they are deleted first. The counter stored
		// under "Screen" survives Boot and numbers the files 0 and 1.
		File.Delete ("transport0.png");
		File.Delete ("transport1.png");
		Play (3, "key Return");
		Play (3, "key Return");
		Assert.True (File.Exists ("transport0.png") && File.Exists ("transport1.png"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Screen"));
	}

	[Fact]
	public void OneSoundManagerStaysAtTheCamera () {
		// Restart rebuilds level 3, and with it a second SoundManager. Only the first one may
		// remain, and it sits at the camera's (0, 1.6, 0).
		Play (3, "click BtnOk");
		GameObject first = Find ("SoundManager");
		Act ("click Btn_Restart", "wait 0.1");
		Assert.Single (Engine.objects, g => g.name == "SoundManager");
		Assert.Same (first, Find ("SoundManager"));
		Assert.Equal (Find ("MainCamera").transform.position, first.transform.position);
	}

	[Fact]
	public void TargetJumpsEvery301Frames () {
		// 9.967 s rounds to 299 frames; with the boot frame that makes 300, and the target has not
		// moved. The 301st frame moves it by (24, 0, 10). A further 300 frames leave it there, and
		// the frame after those moves it again.
		Play (3, "wait 9.967");
		Assert.Equal (new Vector3 (0, 0, 100), Find ("Target").transform.position);
		Engine.Frame (1f / 30);
		Assert.Equal (new Vector3 (24, 0, 110), Find ("Target").transform.position);
		Act ("wait 10");
		Assert.Equal (new Vector3 (24, 0, 110), Find ("Target").transform.position);
		Engine.Frame (1f / 30);
		Assert.Equal (new Vector3 (48, 0, 120), Find ("Target").transform.position);
	}

	[Fact]
	public void BrowsingWrapsThroughTheVehicles () {
		// The prices come from Scenes, and the price of 0 reads Free.
		PlayerPrefs.SetInt ("totalScore", 700);
		Play (2);
		Assert.Equal ("700", Text ("totalCash"));
		Assert.Equal ("Free", Text ("price"));
		Act ("click Show_Next");
		Assert.Equal ("500", Text ("price"));
		Assert.Equal ("Gun2", Find ("Plane").GetComponent<Renderer> ().material.mainTexture.name);
		Act ("key RightArrow", "key RightArrow");
		Assert.Equal ("1000", Text ("price"));
		Assert.Equal ("Best", Text ("handling"));
		Assert.Equal (3, PlayerPrefs.GetInt ("SelectedTruck"));
		Act ("click Show_Next");
		Assert.Equal ("Gun1", Find ("Plane").GetComponent<Renderer> ().material.mainTexture.name);
		Act ("key LeftArrow");
		// Exactly one vehicle is active at a time.
		Assert.Equal (new[] { "Vehicle4" }, Find ("VehicleSelection").GetComponent<VehicleSelection> ().GOList.Where (g => g.activeInHierarchy).Select (g => g.name));
		Act ("click Show_Previous");
		Assert.True (Shown ("Vehicle3"));
		Assert.Equal (2, PlayerPrefs.GetInt ("SelectedTruck"));
	}

	[Fact]
	public void LockedVehiclesAreBoughtOnlyAboveTheirPrice () {
		// Buying needs more than the price: 500 cannot buy the vehicle priced 500, while 501 buys
		// it and leaves 1. Playing while the vehicle is locked opens the dialog and stays in scene
		// 2.
		PlayerPrefs.SetInt ("totalScore", 500);
		Play (2, "click Show_Next");
		Assert.True (Shown ("Padlock"));
		Act ("click Play", "click Show_Next");
		Assert.True (Shown ("diaBusLocked"));
		Assert.Equal (2, Application.loadedLevel);
		Assert.True (Shown ("Vehicle2"));
		Act ("click ButtonOK", "click UnlockButton");
		Assert.True (Shown ("diaBusLocked"));
		Assert.Equal (500, PlayerPrefs.GetInt ("totalScore"));
		PlayerPrefs.SetInt ("totalScore", 501);
		Act ("click ButtonOK", "click UnlockButton");
		Assert.False (Shown ("Padlock") || Shown ("diaBusLocked"));
		Assert.Equal (1, PlayerPrefs.GetInt ("totalScore"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicle2"));
		Act ("click Show_Next");
		Assert.True (Shown ("Padlock"));
		Act ("click Show_Previous");
		Assert.False (Shown ("Padlock"));
	}

	[Fact]
	public void PlayLoadsTheLevelAndBackTheMainMenu () {
		// BackButton loads scene 1, which Build leaves empty. Nothing was kept across the load, so
		// no objects remain.
		Play (2, "click Play", "wait 0.1");
		Assert.Equal (3, Application.loadedLevel);
		Assert.True (Shown ("objective"));
		Play (2, "click BackButton");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Empty (Engine.objects);
		Assert.Contains ("not part of this project", Log ());
	}

	[Fact]
	public void EntryAdsTakeTurns () {
		// The turn between AdMob and Unity Ads survives Boot, so the ads alternate from one entry
		// to the next.
		Play (2);
		Assert.Contains ("AdMob interstitial", Log ());
		Play (2);
		string ads = Log ();
		Assert.Contains ("Unity Ads video", ads);
		Assert.DoesNotContain ("AdMob", ads);
		Play (2);
		Assert.Contains ("AdMob interstitial", Log ());
	}

	[Fact]
	public void UtilsScaleToTheScreenAndSeeTheBackKey () {
		// From the 800 by 480 base, 400 scales by 1.6 to 640 and 240 scales by 1.5 to 360. The
		// size is put back afterwards because Screen is static.
		Screen.width = 1280;
		Screen.height = 720;
		Assert.Equal (640, Utils.getX (400));
		Assert.Equal (360, Utils.getY (240));
		Screen.width = 800;
		Screen.height = 480;
		Engine.Press (KeyCode.Escape);
		Assert.True (new Utils ().isBackKeyPressed ());
		// Frame clears the pressed keys, so Escape counts for one frame only.
		Engine.Frame (1f / 30);
		Assert.False (new Utils ().isBackKeyPressed ());
	}
}
