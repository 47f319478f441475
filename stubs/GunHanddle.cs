// Stand-in for the shooter kit's gun. Firing and what the bullet hits are the engine's physics and
// are not rebuilt: a shot is printed. Zoom swaps the HUD's zoom images as the kit's scope does.
using UnityEngine;

public class GunHanddle : MonoBehaviour
{
	public static GunHanddle instance;
	bool zoomed;

	void Awake ()
	{
		instance = this;
	}

	public void Shoot ()
	{
		Debug.Log ("GunHanddle.Shoot");
	}

	/// <summary>
	/// Toggles the scope: while zoomed zoomImageObj is hidden and zoomImageObjInAction shown.
	/// </summary>
	public void Zoom ()
	{
		zoomed = !zoomed;
		GUIManager.Instance.zoomImageObj.SetActive (!zoomed);
		GUIManager.Instance.zoomImageObjInAction.SetActive (zoomed);
	}
}
