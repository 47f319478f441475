/*
 * Holds the single MainStates value that GUIManager and LevelManager read and write. On Awake it
 * can wipe PlayerPrefs, and on Start it chooses GAME for the scene named myScene and MENU for any
 * other scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	private static GameManager instance;
	public static GameManager Instance {
		get { return instance; }
	}

	public enum MainStates
	{
		MENU,WEAPONS,GAME,LEVELFAILED,LEVELCOMPLETE,PAUSE,HOWTOPLAY,OPTIONS,RECORD,MISSION,QUIT
	};
	public MainStates mainstate;
	public bool isDeleteAll;
	void Awake()
	{
		instance = this;
		if (isDeleteAll) {
			PlayerPrefs.DeleteAll ();
		}
	}
	
	// Use this for initialization
	void Start () {
		if (Application.loadedLevelName == "myScene") {
			Debug.Log ("inapp");
			mainstate = MainStates.GAME;
		} else {
			mainstate = MainStates.MENU;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
