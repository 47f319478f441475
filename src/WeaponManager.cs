using UnityEngine;

/// <summary>
/// Shows the weapons on the weapons panel and equips the chosen one in play.
/// </summary>
public class WeaponManager : MonoBehaviour
{
	private static WeaponManager instance;
	public static WeaponManager Instance {
		get { return instance; }
	}

	// One per gun of Guns, in the order gun1, gun2, gun3.
	public GameObject[] weapons;
	public Guns guns;
	int shownWeapon;

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Shows the weapon at index on the weapons panel and hides the others.
	/// </summary>
	public void CheckWeapons (int index)
	{
		shownWeapon = index;
		for (int i = 0; i < weapons.Length; i++) {
			weapons [i].SetActive (i == index);
		}
	}

	/// <summary>
	/// Makes the weapon on show the one carried into play.
	/// </summary>
	public void SetWeapon ()
	{
		PlayerPrefs.SetInt ("Weapon", shownWeapon);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Shows the chosen gun and hides the other two; before any choice it is gun2, as Guns starts.
	/// </summary>
	public void EquipGun ()
	{
		int weapon = PlayerPrefs.GetInt ("Weapon", 1);
		guns.gun1.SetActive (weapon == 0);
		guns.gun2.SetActive (weapon == 1);
		guns.gun3.SetActive (weapon == 2);
	}
}
