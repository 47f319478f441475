/*
 * Tracks one attempt at a level: the required and current counts for main task, kills and
 * headshots, plus a countdown timer. While the state is GAME, Update refreshes the HUD texts and
 * counts the timer down. It calls Check either after 2 s once the main task and kills are met, or
 * when time runs out. Check runs once per Reset, marks each goal with a tick or a cross, awards
 * coins, and tells GUIManager whether the level was completed or failed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	private static LevelManager instance;
	public static LevelManager Instance {
		get { return instance; }
	}

	public int requiredMainTask;
	public int requiredKills;
	public int requiredheadShots;

	public int currMainTask, currKills, currheadShots;

	public GameObject mainTaskDone,headShot,hostageKilled;
	public Text killsTxt;
	public Text timerTxt;
	public float timerGame;
	float startTimer;

	void Awake ()
	{
		instance = this;
		// The inspector value is kept before any countdown, so Reset can restore it for every new
		// attempt.
		startTimer = timerGame;
	}

	/// <summary>
	/// Clears counters and rearms the one-shot Check and main-task pop-up for a new attempt; the
	/// timer gets its starting time back.
	/// </summary>
	public void Reset () 
	{
		currMainTask = 0;
		currKills = 0;
		currheadShots = 0;
		timerGame = startTimer;
		check = true;
		mainDone = true;
		mainTaskDone.SetActive (false);
		headShot.SetActive (false);
	}

	public bool mainDone = true;

	bool check = true;
	/// <summary>
	/// The check flag lets only the first call per attempt do anything, even though Update keeps
	/// scheduling this call every frame once the goals are met.
	/// </summary>
	public void Check() {
		if (check) {
			check = false;
			int coinsGained = 0;
			// A failed main task still lets kills and headshots earn coins. For example, with
			// indexChp 2 the multiplier is 3, so the main task pays 300, kills 150 and headshots
			// 150, for up to 600 coins.
			if (currMainTask >= requiredMainTask) {
				MissionsManager.Instance.ticks [0].SetActive (true);
				MissionsManager.Instance.cross [0].SetActive (false);
				MissionsManager.Instance.LevelComplete ();
				GUIManager.Instance.LevelComplete ();
				
				coinsGained += 100 * (MissionsManager.Instance.indexChp + 1);
			} else {
				MissionsManager.Instance.ticks [0].SetActive (false);
				MissionsManager.Instance.cross [0].SetActive (true);
				GUIManager.Instance.GameOver ();
			}

			if (currKills >= requiredKills) {
				coinsGained += 50 * (MissionsManager.Instance.indexChp + 1);
				MissionsManager.Instance.ticks [1].SetActive (true);
				MissionsManager.Instance.cross [1].SetActive (false);
			} else {
				MissionsManager.Instance.ticks [1].SetActive (false);
				MissionsManager.Instance.cross [1].SetActive (true);
			}

			if (currheadShots >= requiredheadShots) {
				coinsGained += 50 * (MissionsManager.Instance.indexChp + 1);
				MissionsManager.Instance.ticks [2].SetActive (true);
				MissionsManager.Instance.cross [2].SetActive (false);
			} else {
				MissionsManager.Instance.ticks [2].SetActive (false);
				MissionsManager.Instance.cross [2].SetActive (true);
			}
			ScoreManager.Instance.totalCoins += coinsGained;
			GUIManager.Instance.currencyGainedText.text = "Currency Gained +" + coinsGained.ToString ();
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Also hides the main-task and headshot pop-ups before the first frame.
		Reset ();
	}

	public void ShowPopUp(int num) {
		// The main-task pop-up shows once per attempt because of mainDone; the headshot and
		// hostage pop-ups only restart when they are not already visible. Any other num does
		// nothing.
		if (mainDone && num == 1) {
			mainDone = false;
			mainTaskDone.SetActive (true);
			Invoke ("HidePopUpMainTaskDone", 3);
		} 
		if(num == 2 && !headShot.activeSelf) {
			headShot.SetActive (true);
			Invoke ("HidePopUpHeadShot", 2);
		} 
		if(num == 3 && !hostageKilled.activeSelf) {
			hostageKilled.SetActive (true);
			Invoke ("HidePopUpHostage", 2);
		}
	}
		
	void HidePopUpHeadShot() {
		headShot.SetActive (false);
	}

	void HidePopUpMainTaskDone () {
		mainTaskDone.SetActive (false);
	}
	void HidePopUpHostage(){
		hostageKilled.SetActive (false);
	}
	void Update(){
		// All updates happen only in GAME, so the timer stops in pause and menu states.
		if (GameManager.Instance.mainstate == GameManager.MainStates.GAME) {



			if (currMainTask >= requiredMainTask && currKills >= requiredKills) {
				Invoke ("Check", 2);
			}
			if (GameManager.Instance.mainstate == GameManager.MainStates.GAME) {
				killsTxt.text = currKills + " / " + requiredKills;
				// The cast drops fractions, so 59.7 seconds left displays as 59.
				timerTxt.text = ScoreManager.Instance.GetTimeString ((int)timerGame);
				if (currMainTask >= requiredMainTask) {
					ShowPopUp (1);
				}
			}
			// The attempt ends when the time runs out: Check fails it unless the main task is done.
			timerGame -= Time.deltaTime;
			if (timerGame <= 0) {
				Check ();
			}
		}
	}
}
