/*
 * Shows the menu and in-game UI from the shared GameManager state. Button handlers mostly write
 * GameManager.Instance.mainstate, along with sounds, PlayerPrefs, time scale or scene loads, and
 * Update reads that state every frame to show the matching panel and hide the others. Update also
 * holds Time.timeScale at 1 during play or while the loading overlay is up, while pausing stops
 * time through a delayed call. Escape acts as a back step that depends on the current state. Other
 * scripts, such as LevelManager, reach this object through the static Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last GUIManager to wake wins, and reads made before any Awake return
	/// null.
	/// </summary>
	private static GUIManager instance;
	public static GUIManager Instance {
		get { return instance; }
	}

	int coinss;


	[Header("Objects")]
	public GameObject mainMenuObj;
	public GameObject WeaponsObj;
	public GameObject pauseObj;
	public GameObject missionObj;

	public GameObject howToPlayObj;
	public GameObject OptionsObj;
	public GameObject levelCompleteObj;
	public GameObject levelFailedObj;
	public GameObject quitObj;
	public GameObject gameHUDObj;
	public GameObject loadingObj;
	public GameObject TiltButton;
	public GameObject TouchButton;
	public GameObject getAmo;
	public GameObject headshot;
	public GameObject AmmoFail;
	public GameObject zoomImageObj;
	public GameObject zoomImageObjInAction;
	public GameObject totalCurrencyObj;
	public Text totalCurrency;
	public Text currencyGainedText,clipInGame,magazinesInGame;
	float panelTime;
	/// <summary>
	/// Recoloured by Start and OnZoom: black while zoomImageObj is showing or at scene start, white
	/// otherwise.
	/// </summary>
	public Text[] gamePlayTexts;
	public Text gamePlayBuyAmmo;
	/// <summary>
	/// Found and disabled by OnPause, then re-enabled by OnResume; it stays null until the first
	/// pause, which the null check in OnResume allows for.
	/// </summary>
	AS_ActionCamera actionCamera;
	void Awake ()
	{
		// Time.timeScale is global and survives scene loads, so a scene entered while time was
		// stopped starts running again here.
		Time.timeScale = 1;
		instance = this;
		// Keeps the device screen from dimming while this scene runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start ()
	{
		// Shows the loading overlay briefly at scene start; the hide is timed as 0.2 s of scaled
		// time.
		ActiveLoading (0.2f);

		for (int i = 0; i < gamePlayTexts.Length; i++) {
			gamePlayTexts [i].color = Color.black;
		}
	}

	public void ActiveLoading (float time)
	{
		loadingObj.SetActive (true);
		// Invoke counts scaled time, so the hide would never fire at timeScale 0; Update forces
		// timeScale to 1 while loadingObj is active to make sure it does.
		Invoke ("DeactiveLoadingScreen", time);
	}

	void DeactiveLoadingScreen ()
	{
		loadingObj.SetActive (false);
	}

	public void OnHowToPlay ()
	{
		SoundManager.Instance.onButtonClick();
		GameManager.Instance.mainstate = GameManager.MainStates.HOWTOPLAY;
	}

	public void OnOptions ()
	{
		// A missing Controls key reads as 1, so touch is the default and the touch button is the
		// one shown.
		if (PlayerPrefs.GetInt ("Controls", 1) == 0) {
			TiltButton.SetActive (true);
			TouchButton.SetActive (false);
		} else {
			TiltButton.SetActive (false);
			TouchButton.SetActive (true);
		}
		SoundManager.Instance.onButtonClick();
		GameManager.Instance.mainstate = GameManager.MainStates.OPTIONS;
	}

	public void OnRecords ()
	{
	
	}

	public void MoreApps ()
	{
		SoundManager.Instance.onButtonClick();
		// Opens a store page in the device's browser or store app.
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}

	public void share ()
	{
		SoundManager.Instance.onButtonClick();
		SocialNetworks.ShareURL ("Sniper Simulator", "https://play.google.com/store/apps/details?id=com.examplestudio.sniper.simulator");
	}

	public void OnShoot ()
	{
		// Firing always happens with time at normal speed.
		Time.timeScale = 1f;
		GunHanddle.instance.Shoot ();
	}

	public void OnZoom ()
	{
			Time.timeScale = 1;
			GunHanddle.instance.Zoom ();

			// The zoom image is checked after Zoom has run, so the text colour follows whatever
			// zoom state Zoom leaves behind.
			if (zoomImageObj.activeSelf) {
				for (int i = 0; i < gamePlayTexts.Length; i++) {
					gamePlayTexts [i].color = Color.black;
				}
			} else {
				for (int i = 0; i < gamePlayTexts.Length; i++) {
					gamePlayTexts [i].color = Color.white;
				}
			}
	}

	public void OnQuit ()
	{
		Application.Quit ();
	}

	public void OnQuitInGame ()
	{
		// The running coin total is saved to PlayerPrefs before the menu scene is loaded by name,
		// so coins from this level persist.
		PlayerPrefs.SetInt ("Totalcoins", ScoreManager.Instance.totalCoins);
		ActiveLoading (1);
		GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		Application.LoadLevel ("main menui");
	}

	public void OnRestart ()
	{
		Time.timeScale = 1;
		ActiveLoading (1);
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		// Level counters and the timer are reset before the gun is equipped, and the state is
		// already GAME, so the HUD appears on the next Update.
		LevelManager.Instance.Reset ();
		WeaponManager.Instance.EquipGun ();
	}

	public void OnResume ()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		// actionCamera is only set once OnPause has run, so this is skipped if the game was never
		// paused.
		if (actionCamera) {
			actionCamera.enabled = true;
		}
		Time.timeScale = 1;
	}

	public void OnPause ()
	{
		// Setting PAUSE makes Update show the pause panel on the next frame; time stops and the ad
		// is asked for a quarter second after the press.
		GameManager.Instance.mainstate = GameManager.MainStates.PAUSE;
		SoundManager.Instance.onButtonClick();
		Invoke ("pauseTimeScale", 0.25f);
		// The camera is looked up at pause time and cached so that OnResume can turn it back on.
		actionCamera = FindObjectOfType <AS_ActionCamera> ();
		if (actionCamera) {
			actionCamera.enabled = false;
		}
	}

	public void OnNext ()
	{
		MissionsManager.Instance.SetChapter ();
		GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
		SoundManager.Instance.onButtonClick();
	}

	public void pauseTimeScale ()
	{
		// Runs 0.25 s after OnPause through Invoke, which still fires because time only stops
		// here. If the player resumes within that quarter second, the GAME branch of Update puts
		// timeScale back to 1 on the next frame.
		Time.timeScale = 0;
		AdsManager.Instance.ShowUnityAdmobHeyzap ();
	}

	public void gameoverTimeScale ()
	{
		AdsManager.Instance.ShowUnityAdmobHeyzap ();


	}

	public void GameOver ()
	{
		Time.timeScale = 1;
		// Time is set to normal so the one-second delayed ad call can elapse. The state is then
		// set and the scene at build index 1 is loaded; in that state Update shows the failed
		// panel together with the currency total.
		Invoke ("gameoverTimeScale", 1f);
		GameManager.Instance.mainstate = GameManager.MainStates.LEVELFAILED;
		Application.LoadLevel (1);
	}

	public void LevelComplete ()
	{

		Time.timeScale = 1;
		// Same sequence as GameOver, except the state is LEVELCOMPLETE, so the complete panel is
		// shown instead.
		Invoke ("gameoverTimeScale", 1f);
		GameManager.Instance.mainstate = GameManager.MainStates.LEVELCOMPLETE;
		Application.LoadLevel (1);
	}

	public void onWeaponsScreen ()
	{
		SoundManager.Instance.onButtonClick();
		GameManager.Instance.mainstate = GameManager.MainStates.WEAPONS;
	}
	
	public void OnPlay ()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
		MissionsManager.Instance.SetChapter ();
		SoundManager.Instance.onButtonClick();
	}

	public void OnTilt ()
	{
		// 0 means tilt and 1 means touch; OnOptions reads the same key to choose which button to
		// highlight.
		PlayerPrefs.SetInt ("Controls", 0);
		PlayerPrefs.Save ();
		TiltButton.SetActive (true);
		TouchButton.SetActive (false);
	}

	public void OnTOuch ()
	{
		PlayerPrefs.SetInt ("Controls", 1);
		TiltButton.SetActive (false);
		TouchButton.SetActive (true);
	}

	public void StartLevel ()
	{
		SoundManager.Instance.onButtonClick();
		LevelManager.Instance.Reset();
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
	}

	public void BackTOMenu ()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		SoundManager.Instance.onButtonClick();
		Time.timeScale = 1f;
	}

	public void MsgDeactive ()
	{
		AmmoFail.SetActive (false);
	}

	void Update ()
	{
		// Keeps the delayed hide of the loading overlay running even when a pause had stopped
		// time.
		if (loadingObj.activeSelf) {
			Time.timeScale = 1;
		}

		totalCurrency.text = ScoreManager.Instance.totalCoins.ToString ();

		// In the editor, Q pauses play through Debug.Break.
		if (Input.GetKeyDown (KeyCode.Q)) {
			Debug.Break ();
		}

		// A single else-if chain per frame. In GAME, time is forced to 1 and Escape does nothing.
		// In other states, Escape goes back one screen, resumes from PAUSE, or leaves the end
		// screens through OnQuitInGame.
		if (GameManager.Instance.mainstate == GameManager.MainStates.GAME) {
			Time.timeScale = 1;
		} else if (Input.GetKeyDown (KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.MENU) {
			GameManager.Instance.mainstate = GameManager.MainStates.QUIT;
		} else if (Input.GetKeyDown (KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.QUIT) {
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		} else if (Input.GetKeyDown (KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.MISSION) {
			// In the mission screen, Escape first closes the start-task dialog if it is open; only
			// a second press returns to the menu.
			if (MissionsManager.Instance.startTaskObj.activeSelf) {
				MissionsManager.Instance.startTaskObj.SetActive (false);
			} else {
				GameManager.Instance.mainstate = GameManager.MainStates.MENU;
			}
		} else if (Input.GetKeyDown (KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.WEAPONS) {
			GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
		} else if (Input.GetKeyDown (KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.HOWTOPLAY) {
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		} else if (Input.GetKeyDown (KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.OPTIONS) {
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		} else if (Input.GetKeyDown (KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.PAUSE) {
			OnResume ();
		} else if (Input.GetKeyDown (KeyCode.Escape)) {
			if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELFAILED || GameManager.Instance.mainstate == GameManager.MainStates.LEVELCOMPLETE) {
				OnQuitInGame ();
			}
		}
		
		// Each state shows exactly one panel and hides the rest. The activeSelf guard means each
		// switch runs once on entering a state, not every frame. RECORD matches no branch, so the
		// panels stay as they are.
		if (GameManager.Instance.mainstate == GameManager.MainStates.GAME) {
			if (!gameHUDObj.activeSelf) {
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (true);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (false);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (false);
				totalCurrencyObj.SetActive (false);
			}
			
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.MENU) {
			if (!mainMenuObj.activeSelf) {
				Debug.Log ("Menu");
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (true);
				pauseObj.SetActive (false);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (false);
				totalCurrencyObj.SetActive (false);
			}
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.WEAPONS) {
			if (!WeaponsObj.activeSelf) {
				Debug.Log ("Menu");
				WeaponsObj.SetActive (true);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (false);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (false);
				// The weapons screen also shows the coin total and refreshes the weapon list and
				// selection each time it is entered.
				totalCurrencyObj.SetActive (true);
				WeaponManager.Instance.CheckWeapons (0);
				WeaponManager.Instance.SetWeapon ();
			}
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.PAUSE) {
				// Unlike the other branches, this one has no activeSelf guard, so it sets the
				// pause panels again every frame while paused.
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (true);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (false);
				totalCurrencyObj.SetActive (false);
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.MISSION) {
			if (!missionObj.activeSelf) {
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (false);
				missionObj.SetActive (true);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (false);
				totalCurrencyObj.SetActive (false);
			}
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.HOWTOPLAY) {
			if (!howToPlayObj.activeSelf) {
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (false);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (true);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (false);
				totalCurrencyObj.SetActive (false);
			}
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.OPTIONS) {
			if (!OptionsObj.activeSelf) {
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (false);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (true);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (false);
				totalCurrencyObj.SetActive (false);
			}
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.QUIT) {
			if (!quitObj.activeSelf) {
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (false);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (true);
				totalCurrencyObj.SetActive (false);
			}
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELCOMPLETE) {
			if (!levelCompleteObj.activeSelf) {
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (false);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (false);
				levelCompleteObj.SetActive (true);
				quitObj.SetActive (false);
				// Both end screens keep the coin total visible, so the reward added by
				// LevelManager.Check can be seen.
				totalCurrencyObj.SetActive (true);
			}
		} else if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELFAILED) {
			if (!levelFailedObj.activeSelf) {
				WeaponsObj.SetActive (false);
				gameHUDObj.SetActive (false);
				mainMenuObj.SetActive (false);
				pauseObj.SetActive (false);
				missionObj.SetActive (false);
				howToPlayObj.SetActive (false);
				OptionsObj.SetActive (false);
				levelFailedObj.SetActive (true);
				levelCompleteObj.SetActive (false);
				quitObj.SetActive (false);
				totalCurrencyObj.SetActive (true);
			}
		}
	}
}
