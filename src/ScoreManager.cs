using UnityEngine;

/// <summary>
/// Holds the coins total, read at Start from what OnQuitInGame saved, and formats the mission timer.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	private static ScoreManager instance;
	public static ScoreManager Instance {
		get { return instance; }
	}

	public int totalCoins;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		totalCoins = PlayerPrefs.GetInt ("Totalcoins");
	}

	/// <summary>
	/// Gives the seconds as "mm:ss".
	/// </summary>
	public string GetTimeString (int seconds)
	{
		return (seconds / 60).ToString ("00") + ":" + (seconds % 60).ToString ("00");
	}
}
