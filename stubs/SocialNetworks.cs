// Stand-in for the device's share sheet: what would be shared is printed.
using UnityEngine;

public static class SocialNetworks
{
	public static void ShareURL (string title, string url)
	{
		Debug.Log ("SocialNetworks.ShareURL " + title + " " + url);
	}
}
