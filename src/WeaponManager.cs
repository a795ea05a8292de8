/*
 * Replaces the default weapon with one loaded from Resources under "weapons/" and reports the
 * matching WeaponAttributes through onWeaponMounted. Start reads the equipped weapon name from
 * PlayerPrefs and mounts it unless the stored value is empty or "default".
 */
using UnityEngine;

[System.Serializable]
public class WeaponAttributes
{
	public string weaponName;
	public float trailHeight;
	public Color startColor;
	public Color endColor;
}

public class WeaponManager:MonoBehaviour {

	public GameObject defaultWeapon;
	public WeaponAttributes[] weaponList;

	/// <summary>
	/// Raised on every mount without a null check, so a subscriber must be attached before Start
	/// mounts a weapon, or raising it throws a NullReferenceException.
	/// </summary>
	public event System.Action<WeaponAttributes> onWeaponMounted;

	void Start(){
		string eqId = PlayerPrefs.GetString (
			SevenConstants.PLAYER_EQUIPPED_WEAPON_RESOURCE_NAME, "default");
		if (eqId != null && eqId.Length > 0 && !eqId.Equals ("default")) {
			MountWeapon(eqId);
		}
	}

	//Mount weapon via resource name
	void MountWeapon(string resourceName){

		defaultWeapon.SetActive (false);

		GameObject weapon = Instantiate (
			                    Resources.Load ("weapons/" + resourceName),
			                    transform.position,
			                    transform.rotation) as GameObject;
		weapon.transform.parent = gameObject.transform;
		// Setting the parent through transform.parent keeps the world scale, so the local scale is
		// reset to 1 afterwards.
		weapon.transform.localScale = new Vector3(1, 1, 1);
		weapon.SetActive (true);

		//Determine index
		int weapIndex = 0;
		// If no entry matches the resource name, weapIndex stays 0 and the first entry's
		// attributes are reported.
		for (int i = 0; i < weaponList.Length; i++) {
			if (weaponList[i].weaponName == resourceName) {
				weapIndex = i;
				break;
			}
		}
		onWeaponMounted (weaponList[weapIndex]);


	}

	//Mount weapon via index
	void MountWeapon (int weaponIndex)
	{

		defaultWeapon.SetActive (false);

		GameObject weapon = Instantiate (
			Resources.Load ("weapons/" + weaponList [weaponIndex].weaponName),
			transform.position,
			transform.rotation) as GameObject;
		weapon.transform.parent = gameObject.transform;
		weapon.transform.localScale = new Vector3 (1, 1, 1);
		weapon.SetActive (true);
		onWeaponMounted (weaponList [weaponIndex]);
	}
}
