/*
 * Hands out a random reward when the rewards manager reports a finished video ad. It first draws a
 * reward type, then, for weapons, a weapon id, each from a shuffle bag built from dictionaries
 * that Start fills from the inspector drop-rate arrays. A weapon drop is saved to the shared
 * player data and staged as a timed chest-opening coroutine. Stat-rune, rune and potion drops
 * update the player data, save it and show a text dialog instead. CleanupChestRewardObjects tears
 * down what the coroutine spawned, so it belongs after the chest reward panel is dismissed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using URandom;

public class WeaponsManager : MonoBehaviour {

    // This list is used to store weapon attributes
    public static List<EquipmentModel> WeaponList;

	public AdAndRewardsManager rewardsManager;

	/// <summary>
	/// Parallel arrays: entry i of each becomes the Name and resourceName of the model with id i,
	/// so resourceWeaponNames needs at least as many entries as weaponNames.
	/// </summary>
	public string[] weaponNames;
	public string[] resourceWeaponNames;

	// Additional inspector properties
	[Header("Exclude the default weapon from the array")]
	[Range(0,100)]
	public int[] weaponsDropRate;
	[Range(0,100)]
	public int[] randomItemTypeDropRate;

	// Shuffle bag class
	ShuffleBagCollection<float> thebag;
	Dictionary<float, int> wshufflebag;
	Dictionary<float, int> wshufflebagDropType;

	// Inspector objects
	public UIGrid weaponsGrid;
    public Transform parentTarget;
    public Transform weaponParent;
	public GameObject uiOverlay;
    public GameObject chestGO;
	public GameObject poofPrefab;
	public GameObject glowPrefab;
	public GameObject UIChestReward;
	public GameObject UIRewardNonWeaponDialog;
	public UnityEngine.UI.Text nonWeaponRewardDescription;


	// Local objects
	private GameObject poofFx;
	private GameObject bgGlowFX;
	private GameObject goWeapon;
    private SocialManager socialManager;

	private UnityRandom urand = new UnityRandom();

    private void OnEnable()
    {
		// Subscribed only while enabled, so a disabled manager hands out no ad rewards.
		rewardsManager.onRandomItemVideoAdComplete += GenerateRandomWeaponDrop;
    }

    private void OnDisable()
    {
		rewardsManager.onRandomItemVideoAdComplete -= GenerateRandomWeaponDrop;
    }

    // Use this for initialization
    void Start () 
	{
		WeaponList = new List<EquipmentModel>();

		// Add weapon names
		for(int i = 0; i < weaponNames.Length; i++)
		{
			EquipmentModel wm = new EquipmentModel();
			wm.id = i;
			wm.Name = weaponNames[i];
			wm.resourceName = resourceWeaponNames[i];

			WeaponList.Add(wm);
		}

		wshufflebag = new Dictionary<float, int>();
		wshufflebagDropType = new Dictionary<float, int>();
		for (int i = 0; i < weaponsDropRate.Length; i++)
		{
			// Shifting by one keeps key 0, the default weapon, out of the bag; for example drop
			// rates {30, 70} give keys 1 and 2 with weights 30 and 70.
			wshufflebag[i+1] = weaponsDropRate[i];
		}

		for (int i = 0; i < randomItemTypeDropRate.Length; i++)
		{
			// Keys here are the reward-type cases in GenerateRandomWeaponDrop; a drawn key above 3
			// matches no case and hands out nothing.
			wshufflebagDropType[i] = randomItemTypeDropRate[i];
		}
	}

	public void GenerateRandomWeaponDrop()
	{
		// The bag is rebuilt on every call from the dictionaries filled in Start, so those must
		// exist before the first ad reward arrives.
		thebag = urand.ShuffleBag(wshufflebagDropType);

        if (socialManager == null) // Test if pre-existing, if not then find in scene
        {
            // The lookup result is cached; if no SocialManager is in the scene it stays null and
            // the achievement increments below are skipped.
            socialManager = FindObjectOfType<SocialManager>();
        }

		int dropType = (int)thebag.Next();

		switch(dropType)
		{
			case 0:
				thebag = urand.ShuffleBag(wshufflebag);
				
				// weaponId is both the saved collection id and the WeaponList index in rewardsSequence.
				int weaponId = (int)thebag.Next();

				// A weapon already owned is not saved again but still plays the chest sequence;
				// the save is also skipped when collected_weapons is null.
				if (SceneManager.instance.playerData.collected_weapons != null && !SceneManager.instance.IsInPlayerWeaponsCollection(weaponId))
				{
					Debug.Log("Saving new weapon...");
					SceneManager.instance.playerData.collected_weapons.Add(weaponId);
					SceneManager.instance.isPlayerDataDirty = true;
					SceneManager.instance.SavePlayerData();
				}
				else Debug.Log("Is already in your weapon collection.");

				// Start sequence
				StartCoroutine(rewardsSequence(weaponId));
				break;

			case 1:
				string itemType = string.Empty;
				int qty = 0;

				// The integer overload excludes the upper bound, so each draw picks 0, 1 or 2 for
				// attack, defense or vitality runes.
				int upgradeIndex = UnityEngine.Random.Range(0, 3);
				Debug.Log("Random Stat Pull: " + upgradeIndex);

				if(upgradeIndex == 0) // Attack Runes
				{
					itemType = "Attack Runes";

                    // Below level 3 the grant is a flat 50; from level 3 on it is a sixth of that
                    // level's upgradeTable entry, so an entry of 300 gives 50 and 600 gives 100.
                    if (SceneManager.instance.playerData.weaponLevel < 3)
                    {
                        qty = 50;
                    }
                    else
                    {
                        qty = Mathf.Abs(SceneManager.instance.upgradeTable[SceneManager.instance.playerData.weaponLevel] / 6);
                    }

                    // Each of the three achievements advances by the same quantity the player
                    // receives.
                    if (socialManager)
                    {
                        socialManager.IncrementAchievement("<SWORD_COLLECTOR_ACHIEVEMENT_ID>", qty, null);
                        socialManager.IncrementAchievement("<SWORD_ADMIRER_ACHIEVEMENT_ID>", qty, null);
                        socialManager.IncrementAchievement("<SWORD_LOVER_ACHIEVEMENT_ID>", qty, null);
                    }

					SceneManager.instance.playerData.attackOrb += qty;
				}
				else if(upgradeIndex == 1) // Defense Runes
				{
					itemType = "Defense Runes";

                    if (SceneManager.instance.playerData.armorLevel < 3)
                    {
                        qty = 50;
                    }
                    else
                    {
                        qty = Mathf.Abs(SceneManager.instance.upgradeTable[SceneManager.instance.playerData.armorLevel] / 6);
                    }

                    if (socialManager)
                    {
                        socialManager.IncrementAchievement("<SHIELD_COLLECTOR_ACHIEVEMENT_ID>", qty, null);
                        socialManager.IncrementAchievement("<SHIELD_ADMIRER_ACHIEVEMENT_ID>", qty, null);
                        socialManager.IncrementAchievement("<SHIELD_LOVER_ACHIEVEMENT_ID>", qty, null);
                    }

					SceneManager.instance.playerData.defenseOrb += qty;
				}
				else
				{
					itemType = "Vitality Runes";

                    if (SceneManager.instance.playerData.healthLevel < 3)
                    {
                        qty = 50;
                    }
                    else
                    {
                        qty = Mathf.Abs(SceneManager.instance.upgradeTable[SceneManager.instance.playerData.healthLevel] / 6);
                    }

                    if (socialManager)
                    {
                        socialManager.IncrementAchievement("<HEART_COLLECTOR_ACHIEVEMENT_ID>", qty, null);
                        socialManager.IncrementAchievement("<HEART_ADMIRER_ACHIEVEMENT_ID>", qty, null);
                        socialManager.IncrementAchievement("<HEART_LOVER_ACHIEVEMENT_ID>", qty, null);
                    }

					SceneManager.instance.playerData.healthOrb += qty;
				}

				nonWeaponRewardDescription.text = "You got x" + qty + " " + itemType + " from the gift box!";

				UIRewardNonWeaponDialog.SetActive(true);
				glowPrefab.SetActive(true);

				uiOverlay.SetActive(true);

				// The dirty flag is set before every SavePlayerData call, in each branch that
				// changes player data.
				SceneManager.instance.isPlayerDataDirty = true;
				SceneManager.instance.SavePlayerData ();

				SceneManager.instance.UpdateRuneStorage();
			break;

			case 2:
				SceneManager.instance.playerData.runes += 2;

				nonWeaponRewardDescription.text = "You got x2 rune from the gift box!";

				UIRewardNonWeaponDialog.SetActive(true);
				glowPrefab.SetActive(true);

				uiOverlay.SetActive(true);

				SceneManager.instance.isPlayerDataDirty = true;
				SceneManager.instance.SavePlayerData ();

				SceneManager.instance.UpdateRuneQty();

			break;

			case 3: // Health Potion
				SceneManager.instance.playerData.healthPotion++;

				nonWeaponRewardDescription.text = "You got x1 health potion from the gift box!";

				UIRewardNonWeaponDialog.SetActive(true);
				glowPrefab.SetActive(true);

				uiOverlay.SetActive(true);

				SceneManager.instance.isPlayerDataDirty = true;
				SceneManager.instance.SavePlayerData ();

			break;

		}
	}

	/// <summary>
	/// Delays stage the reveal: overlay, one second, poof, 0.15 s, chest, two seconds, chest opens
	/// with the glow, one second, weapon, then the reward panel, about 4.15 s in all.
	/// </summary>
	IEnumerator rewardsSequence(int weaponIndex)
	{
        // Show overlay
        uiOverlay.SetActive(true);

        yield return new WaitForSeconds(1.0f);

		// Spawn poof fx
		poofFx = (GameObject)Instantiate(poofPrefab, parentTarget.position, parentTarget.rotation);
		poofFx.transform.parent = parentTarget;
		poofFx.SetActive(true);

		yield return new WaitForSeconds(0.15f);

		// Show chest
		chestGO.SetActive(true);

		yield return new WaitForSeconds(2.0f);

		// Open chest
		chestGO.GetComponent<Animation>().Play("open");

		// Show bg glow
		if(bgGlowFX == null)
        {
			// The glow is created once and reused on later drops; cleanup only hides it.
			bgGlowFX = (GameObject)Instantiate(glowPrefab, parentTarget.position, Quaternion.identity);
			bgGlowFX.transform.parent = parentTarget;
        }
		
		bgGlowFX.SetActive (true);

		yield return new WaitForSeconds(1.0f);

		// weaponIndex is the drawn bag key, used directly as the list index.
		EquipmentModel wepAttrib = WeaponList[weaponIndex];
			
		if(wepAttrib != null)
		{
			// Spawn weapon
			goWeapon = (GameObject)Instantiate(Resources.Load("weapons/" + wepAttrib.resourceName), weaponParent.position, weaponParent.rotation);
			goWeapon.transform.parent = weaponParent;
			goWeapon.transform.localScale = new Vector3 (1f, 1f, 1f);
			goWeapon.SetActive (true);
			// A loop count of -1 with Yoyo bobs the weapon between its spawn height and one unit
			// lower, two seconds each way, without end.
			goWeapon.transform.DOLocalMoveY (-1f, 2.0f, false).SetLoops (-1, LoopType.Yoyo).Play ();	

		}

		// Show weapon reward panel.
		UIChestReward.SetActive(true);

	}

	/// <summary>
	/// Hides the chest and the reused glow but destroys the poof and the spawned weapon, which the
	/// next sequence creates again.
	/// </summary>
	public void CleanupChestRewardObjects()
	{
		chestGO.SetActive(false);
        if (bgGlowFX)
        {
            bgGlowFX.SetActive(false);
        }

        Destroy(poofFx);
		Destroy(goWeapon);
	}

	public void FocusOnSelectedWeapon()
	{
	}
}
