using UnityEngine;

/// <summary>
/// Keeps the chapter being played, the furthest unlocked chapter and the result panel's marks.
/// </summary>
public class MissionsManager : MonoBehaviour
{
	private static MissionsManager instance;
	public static MissionsManager Instance {
		get { return instance; }
	}

	// Result marks for the main task, kills and headshots, in that order.
	public GameObject[] ticks;
	public GameObject[] cross;
	public GameObject startTaskObj;
	public int indexChp;

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Takes the furthest unlocked chapter and opens its task panel.
	/// </summary>
	public void SetChapter ()
	{
		indexChp = PlayerPrefs.GetInt ("UnlockedChapter");
		startTaskObj.SetActive (true);
	}

	public void LevelComplete ()
	{
		PlayerPrefs.SetInt ("UnlockedChapter", indexChp + 1);
		PlayerPrefs.Save ();
	}
}
