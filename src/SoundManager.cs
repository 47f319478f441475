/*
 * Keeps the SoundManager last woken in Instance and plays its buttonClick source when
 * onButtonClick is called.
 */
using UnityEngine;

/// <summary>
/// Plays the interface sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager instance;
	public static SoundManager Instance {
		get { return instance; }
	}

	public AudioSource buttonClick;

	void Awake ()
	{
		instance = this;
	}

	public void onButtonClick ()
	{
		buttonClick.Play ();
	}
}
