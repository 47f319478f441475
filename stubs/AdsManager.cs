// Stand-in for the ad networks: an interstitial request is printed, no ad is shown.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	private static AdsManager instance;
	public static AdsManager Instance {
		get { return instance; }
	}

	void Awake ()
	{
		instance = this;
	}

	public void ShowUnityAdmobHeyzap ()
	{
		Debug.Log ("AdsManager.ShowUnityAdmobHeyzap");
	}
}
