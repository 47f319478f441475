/*
 * Checks each job of the game through the same scene that Program.Build makes and the same typed
 * commands the example reads, then inspects panels, states, saved values and printed lines. The
 * engine's objects, PlayerPrefs, Console and every Instance singleton are static, so the tests
 * cannot run in parallel. Each test first opens a scene, which builds it and runs one frame, and
 * then drives it with commands that each end in a frame. Results come from activeSelf, text fields
 * and the captured console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static GameManager.MainStates;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, through the scene as the example builds it and the frame loop.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Every line printed during one test lands here; xUnit builds a new instance per test, so each
	/// test starts with an empty log.
	/// </summary>
	readonly StringWriter printed = new StringWriter ();

	public JobTests ()
	{
		Console.SetOut (printed);
		// PlayerPrefs lives for the whole process, so without this, coins, chapters, controls or a
		// weapon saved by an earlier test would leak into this one.
		PlayerPrefs.DeleteAll ();
	}

	static void Open (string scene = "main menui")
	{
		Program.Build (scene);
		// Build only creates the objects; this frame runs every Awake and then every Start, which
		// sets the Instance properties below and loads saved values.
		Engine.Frame ();
	}

	static void Run (params string[] commands)
	{
		foreach (string command in commands) {
			// A command that throws comes back as text, which is ignored here, and no frame
			// follows it, so only the asserts after it can catch a failure.
			Program.Command (command);
		}
	}

	static GUIManager Gui {
		get { return GUIManager.Instance; }
	}

	static GameManager.MainStates State {
		get { return GameManager.Instance.mainstate; }
	}

	static LevelManager Level {
		get { return LevelManager.Instance; }
	}

	static MissionsManager Missions {
		get { return MissionsManager.Instance; }
	}

	[Fact]
	public void Job01_MenuSceneOpensOnTheMenuOnceLoadingHides ()
	{
		Open ();
		Assert.True (Gui.loadingObj.activeSelf);
		// Wait runs frames while passed < 0.2 in steps of 1/32, which is 7 frames; with Command's
		// own frame that makes 8, or 0.25 s of game time.
		Program.Command ("wait 0.2");
		Assert.False (Gui.loadingObj.activeSelf);
		Assert.Equal (MENU, State);
		Assert.True (Gui.mainMenuObj.activeSelf);
	}

	[Fact]
	public void Job02_EachStateShowsItsOnePanel ()
	{
		Open ();
		var panels = new Dictionary<GameManager.MainStates, GameObject> {
			{ WEAPONS, Gui.WeaponsObj }, { GAME, Gui.gameHUDObj }, { LEVELFAILED, Gui.levelFailedObj },
			{ LEVELCOMPLETE, Gui.levelCompleteObj }, { PAUSE, Gui.pauseObj }, { HOWTOPLAY, Gui.howToPlayObj },
			{ OPTIONS, Gui.OptionsObj }, { MISSION, Gui.missionObj }, { QUIT, Gui.quitObj }, { MENU, Gui.mainMenuObj }
		};
		foreach (var shown in panels) {
			// Command parses the state name through Enum.Parse and then runs a frame, so the
			// panels are checked one frame after each change.
			Program.Command ("GameManager.mainstate " + shown.Key);
			foreach (GameObject panel in panels.Values) {
				Assert.Equal (ReferenceEquals (panel, shown.Value), panel.activeSelf);
			}
			Assert.Equal (shown.Key == WEAPONS || shown.Key == LEVELCOMPLETE || shown.Key == LEVELFAILED, Gui.totalCurrencyObj.activeSelf);
		}
	}

	[Fact]
	public void Job03_EscapeGoesBackFromEachScreen ()
	{
		Open ();
		// Each pair is the state before Escape and the state expected after it.
		var back = new[] { (MENU, QUIT), (QUIT, MENU), (WEAPONS, MISSION), (HOWTOPLAY, MENU), (OPTIONS, MENU), (PAUSE, GAME), (LEVELFAILED, MENU), (LEVELCOMPLETE, MENU) };
		foreach (var (from, to) in back) {
			GameManager.Instance.mainstate = from;
			// A pressed key is seen by Input.GetKeyDown only in Command's one frame, because the
			// frame clears the keys at its end, so each Escape acts once.
			Program.Command ("key Escape");
			Assert.Equal (to, State);
		}
		Assert.Contains ("Application.LoadLevel main menui", printed.ToString ());
		Run ("GUIManager.OnPlay", "key Escape");
		Assert.Equal (MISSION, State);
		Assert.False (Missions.startTaskObj.activeSelf);
		Run ("key Escape", "key Q");
		Assert.Equal (MENU, State);
		Assert.Contains ("Debug.Break", printed.ToString ());
	}

	[Fact]
	public void Job04_HowToPlay ()
	{
		Open ();
		Program.Command ("GUIManager.OnHowToPlay");
		Assert.True (Gui.howToPlayObj.activeSelf);
		Assert.Contains ("AudioSource.Play buttonClick", printed.ToString ());
	}

	[Fact]
	public void Job05_OptionsShowTouchUntilTiltIsChosen ()
	{
		Open ();
		Program.Command ("GUIManager.OnOptions");
		Assert.True (Gui.OptionsObj.activeSelf);
		Assert.True (Gui.TouchButton.activeSelf);
		Assert.False (Gui.TiltButton.activeSelf);
		Program.Command ("GUIManager.OnTilt");
		// The default passed here is the opposite of the expected value, so the check fails if
		// OnTilt saved nothing.
		Assert.Equal (0, PlayerPrefs.GetInt ("Controls", 1));
		Assert.True (Gui.TiltButton.activeSelf);
		Program.Command ("GUIManager.OnTOuch");
		Assert.Equal (1, PlayerPrefs.GetInt ("Controls", 0));
		Assert.True (Gui.TouchButton.activeSelf);
	}

	[Fact]
	public void Job06_MoreAppsOpensTheStoreAndShareUsesTheShareSheet ()
	{
		Open ();
		Run ("GUIManager.MoreApps", "GUIManager.share");
		Assert.Contains ("Application.OpenURL https://", printed.ToString ());
		Assert.Contains ("SocialNetworks.ShareURL ", printed.ToString ());
	}

	[Fact]
	public void Job07_PlayOpensTheMissionScreenOnTheFirstChapter ()
	{
		Open ();
		Program.Command ("GUIManager.OnPlay");
		Assert.True (Gui.missionObj.activeSelf);
		Assert.True (Missions.startTaskObj.activeSelf);
		// DeleteAll removed UnlockedChapter, so SetChapter gets GetInt's default of 0.
		Assert.Equal (0, Missions.indexChp);
	}

	[Fact]
	public void Job08_StartLevelResetsCountersAndShowsTheHud ()
	{
		Open ();
		// Kills are set to 2 first, so the reset to 0 by StartLevel can be seen.
		Run ("GUIManager.OnPlay", "LevelManager.currKills 2", "GUIManager.StartLevel");
		Assert.Equal (0, Level.currKills);
		Assert.True (Gui.gameHUDObj.activeSelf);
	}

	[Fact]
	public void Job09_WeaponsScreenShowsTheFirstWeaponAndTheCoins ()
	{
		Open ();
		// The coins are set after Open's frame, so ScoreManager.Start has already read PlayerPrefs
		// and does not overwrite 250.
		Run ("ScoreManager.totalCoins 250", "GUIManager.OnPlay", "GUIManager.onWeaponsScreen");
		Assert.True (Gui.WeaponsObj.activeSelf);
		Assert.True (Gui.totalCurrencyObj.activeSelf);
		Assert.Equal ("250", Gui.totalCurrency.text);
		Assert.True (WeaponManager.Instance.weapons [0].activeSelf);
		Assert.False (WeaponManager.Instance.weapons [1].activeSelf);
		Program.Command ("key Escape");
		Assert.Equal (MISSION, State);
	}

	[Fact]
	public void Job10_HudShowsKillsAndTheTimerCountingDown ()
	{
		Open ("myScene");
		// Build set requiredKills to 3 and timerGame to 60, which shows as "01:00".
		Assert.Equal ("0 / 3", Level.killsTxt.text);
		Assert.Equal ("01:00", Level.timerTxt.text);
		// With Open's frame, 32 frames of waiting and the frames of both commands, 35 frames,
		// about 1.09 s, have run when the timer is read.
		Run ("wait 1", "LevelManager.currMainTask 1");
		Assert.Equal ("00:58", Level.timerTxt.text);
		Assert.True (Level.mainTaskDone.activeSelf);
	}

	[Fact]
	public void Job11_ShootFiresAndZoomTurnsTheHudTextsWhite ()
	{
		Open ("myScene");
		Run ("GUIManager.OnShoot", "GUIManager.OnZoom");
		Assert.Contains ("GunHanddle.Shoot", printed.ToString ());
		// Color has no Equals override, so Assert.Equal compares its four floats through the
		// struct's default field-by-field equality.
		Assert.Equal (Color.white, Level.timerTxt.color);
		Program.Command ("GUIManager.OnZoom");
		Assert.Equal (Color.black, Level.timerTxt.color);
	}

	[Fact]
	public void Job12_PauseStopsTheCameraAndAsksForAnAd ()
	{
		Open ("myScene");
		AS_ActionCamera camera = UnityEngine.Object.FindObjectOfType<AS_ActionCamera> ();
		Program.Command ("GUIManager.OnPause");
		Assert.True (Gui.pauseObj.activeSelf);
		Assert.False (camera.enabled);
		// The ad is expected only after later frames have run, not within OnPause's own frame.
		Assert.DoesNotContain ("AdsManager", printed.ToString ());
		Program.Command ("wait 0.25");
		Assert.Contains ("AdsManager.ShowUnityAdmobHeyzap", printed.ToString ());
		Assert.Equal (0, Time.timeScale);
		Program.Command ("GUIManager.OnResume");
		Assert.Equal (GAME, State);
		Assert.Equal (1, Time.timeScale);
		Assert.True (camera.enabled);
	}

	[Fact]
	public void Job13_LevelCompleteAwardsCoinsByChapterAndUnlocksTheNext ()
	{
		Open ("myScene");
		// Chapter 2 is set before the tasks are met; LevelComplete then saves 2 + 1 = 3, which
		// SetChapter reads back below.
		Program.Command ("MissionsManager.indexChp 2");
		Run ("LevelManager.currMainTask 1", "LevelManager.currKills 3", "LevelManager.currheadShots 1");
		Program.Command ("wait 2");
		Assert.True (Gui.levelCompleteObj.activeSelf);
		// The marks follow the order main task, kills, headshots, so all three ticks mean all
		// three goals were met.
		Assert.All (Missions.ticks, tick => Assert.True (tick.activeSelf));
		Assert.Equal (600, ScoreManager.Instance.totalCoins);
		Assert.Equal ("Currency Gained +600", Gui.currencyGainedText.text);
		Assert.Contains ("Application.LoadLevel 1", printed.ToString ());
		Program.Command ("wait 1");
		Assert.Contains ("AdsManager.ShowUnityAdmobHeyzap", printed.ToString ());
		Program.Command ("MissionsManager.SetChapter");
		Assert.Equal (3, Missions.indexChp);
	}

	[Fact]
	public void Job14_TimeRunsOutOnAFailedAttemptWithItsBonusCoins ()
	{
		Open ("myScene");
		Run ("LevelManager.currKills 3", "LevelManager.currheadShots 1");
		Program.Command ("wait 60");
		Assert.True (Gui.levelFailedObj.activeSelf);
		// The main task was never done, so its cross shows, while the kills goal of 3 was met and
		// its tick shows.
		Assert.True (Missions.cross [0].activeSelf);
		Assert.True (Missions.ticks [1].activeSelf);
		Assert.Equal (100, ScoreManager.Instance.totalCoins);
	}

	[Fact]
	public void Job15_RestartGivesTheTimeBackAndEquipsTheChosenGun ()
	{
		Open ("myScene");
		// CheckWeapons 2 followed by SetWeapon saves Weapon = 2, which EquipGun turns into gun3.
		Run ("WeaponManager.CheckWeapons 2", "WeaponManager.SetWeapon", "LevelManager.currKills 2", "wait 60", "GUIManager.OnRestart");
		Assert.True (Gui.gameHUDObj.activeSelf);
		Assert.Equal (0, Level.currKills);
		Assert.Equal ("01:00", Level.timerTxt.text);
		Assert.True (WeaponManager.Instance.guns.gun3.activeSelf);
		Program.Command ("wait 5");
		Assert.Equal (GAME, State);
	}

	[Fact]
	public void Job16_NextOpensTheUnlockedChapter ()
	{
		Open ("myScene");
		Run ("LevelManager.currMainTask 1", "LevelManager.currKills 3");
		// Chapter 0 was completed, so the unlocked chapter that Next opens is 1.
		Run ("wait 2", "GUIManager.OnNext");
		Assert.Equal (MISSION, State);
		Assert.Equal (1, Missions.indexChp);
		Assert.True (Missions.startTaskObj.activeSelf);
	}

	[Fact]
	public void Job17_QuitInGameSavesTheCoinsForTheMenuScene ()
	{
		Open ("myScene");
		Run ("ScoreManager.totalCoins 120", "GUIManager.OnQuitInGame");
		Assert.True (Gui.mainMenuObj.activeSelf);
		Assert.Contains ("Application.LoadLevel main menui", printed.ToString ());
		// Open starts a new scene through NewScene, but PlayerPrefs is kept, so the 120 coins
		// return only if OnQuitInGame saved them.
		Open ();
		Assert.Equal (120, ScoreManager.Instance.totalCoins);
	}

	[Fact]
	public void Job18_QuitEndsTheProgram ()
	{
		bool quit = false;
		Application.quitting += () => quit = true;
		Open ();
		Program.Command ("GUIManager.OnQuit");
		Assert.True (quit);
	}

	[Fact]
	public void Job19_OnlyGun2IsActiveAtTheStart ()
	{
		Open ();
		Guns guns = WeaponManager.Instance.guns;
		Assert.False (guns.gun1.activeSelf);
		// Nothing is saved under Weapon, and the default of 1 in EquipGun stands for gun2.
		Assert.True (guns.gun2.activeSelf);
		Assert.False (guns.gun3.activeSelf);
	}

	[Fact]
	public void Job20_AmmoMessageHides ()
	{
		Open ("myScene");
		Gui.AmmoFail.SetActive (true);
		Program.Command ("GUIManager.MsgDeactive");
		Assert.False (Gui.AmmoFail.activeSelf);
	}

	// The rules the jobs rest on.

	[Fact]
	public void GameplaySceneOpensOnTheHudAndDeleteAllWipesSavedValues ()
	{
		PlayerPrefs.SetInt ("Totalcoins", 5);
		Program.Build ("myScene");
		// The flag is set between Build and the first frame, before any Awake or Start runs;
		// expecting 0 coins means the stored 5 is gone by the time ScoreManager.Start reads
		// Totalcoins.
		UnityEngine.Object.FindObjectOfType<GameManager> ().isDeleteAll = true;
		Engine.Frame ();
		Assert.True (Gui.gameHUDObj.activeSelf);
		Assert.Equal (0, ScoreManager.Instance.totalCoins);
	}

	[Fact]
	public void CheckEndsAnAttemptOnceHoweverOftenItIsQueued ()
	{
		Open ("myScene");
		Run ("LevelManager.currMainTask 1", "LevelManager.currKills 3");
		// Check is called once more after the attempt has ended; a second award or load would
		// break the 150 total or the single match.
		Run ("wait 5", "LevelManager.Check");
		Assert.Equal (150, ScoreManager.Instance.totalCoins);
		Assert.Single (Regex.Matches (printed.ToString (), "Application.LoadLevel 1"));
	}

	[Fact]
	public void MainTaskPopUpShowsOnceAnAttemptOthersAgainOnceHidden ()
	{
		Open ("myScene");
		Run ("LevelManager.currMainTask 1", "wait 3");
		Assert.False (Level.mainTaskDone.activeSelf);
		// The pop-ups are shown, hidden by the wait, and then shown again, which must work for
		// kinds 2 and 3.
		Run ("LevelManager.ShowPopUp 2", "LevelManager.ShowPopUp 3", "wait 2");
		Assert.False (Level.headShot.activeSelf);
		Assert.False (Level.hostageKilled.activeSelf);
		Run ("LevelManager.ShowPopUp 2", "LevelManager.ShowPopUp 3");
		Assert.True (Level.headShot.activeSelf);
		Assert.True (Level.hostageKilled.activeSelf);
		// Starting a new attempt makes the main task pop-up available again.
		Run ("GUIManager.StartLevel", "LevelManager.currMainTask 1");
		Assert.True (Level.mainTaskDone.activeSelf);
	}

	[Fact]
	public void OptionsShowTiltOnceSaved ()
	{
		// Saved before Open, so the options screen starts with tilt chosen.
		PlayerPrefs.SetInt ("Controls", 0);
		Open ();
		Program.Command ("GUIManager.OnOptions");
		Assert.True (Gui.TiltButton.activeSelf);
		Assert.False (Gui.TouchButton.activeSelf);
	}

	[Fact]
	public void TimeStringIsMinutesAndSeconds ()
	{
		Open ();
		Assert.Equal ("00:59", ScoreManager.Instance.GetTimeString (59));
		// 75 / 60 = 1 and 75 % 60 = 15, each padded to two digits.
		Assert.Equal ("01:15", ScoreManager.Instance.GetTimeString (75));
	}
}
