/*
 * Drives one stat-upgrade button (Attack, Defense or Health) using the level and orb counts held
 * in SceneManager.instance.playerData. Start draws the cost label and then lights one bar per
 * level reached. OnUpgradeStat spends orbs when the level is below 10 and enough orbs are stored:
 * it lights the next bar, raises the level, flags the player data as changed, requests
 * achievements and redraws the cost. At level 10 or above, the cost label reads MAX and the button
 * is disabled.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour {


	public enum UpgradeType{
		Attack,
		Defense,
		Health
	}

	public UpgradeType upgradeType;

	public UILabel upgradeCostLabel;
	/// <summary>
	/// Indexed by level: bar i is lit once the level is above i, so the array needs one sprite for
	/// each level that can be reached.
	/// </summary>
	public UISprite[] upgradeBars;


	/// <summary>
	/// Cached in Start; UpdateUpgradeCost disables it once the stat is maxed.
	/// </summary>
	private UIButton _button;

	private SocialManager socialManager;

	// Use this for initialization
	void Start () {


		_button = GetComponent<UIButton>();

		UpdateUpgradeCost();

		UpdateBarsOnUpgradeLevel();



	}



	/// <summary>
	/// Lights bars 0 to level-1 and leaves the rest as they are; for example, level 3 lights bars
	/// 0, 1 and 2. The default branch is reached only if upgradeType holds a value outside the
	/// three named ones.
	/// </summary>
	void UpdateBarsOnUpgradeLevel()
	{

		int upgradeLevel;
		string barSpriteName;

		switch(upgradeType)
		{
		case UpgradeType.Attack:
			upgradeLevel = SceneManager.instance.playerData.weaponLevel;
			barSpriteName = "bar_upgrade_attack";
			break;

		case UpgradeType.Defense:
			upgradeLevel = SceneManager.instance.playerData.armorLevel;
			barSpriteName = "bar_upgrade_defense";
			break;
		case UpgradeType.Health:
			upgradeLevel = SceneManager.instance.playerData.healthLevel;
			barSpriteName = "bar_upgrade_health";
			break;

		default:
			upgradeLevel = 1;
			barSpriteName = "bar_upgrade_disabled";
			break;

		}

		for( int index = 0; index < upgradeLevel; index++)
		{
			upgradeBars[index].spriteName = barSpriteName;

		}
	}

	/// <summary>
	/// A level above 9 shows MAX. Otherwise the label shows upgradeTable[level], the cost of going
	/// from that level to the next; for example, weaponLevel 4 shows upgradeTable[4].
	/// UpdateRuneStorage is called after every redraw, including after each purchase.
	/// </summary>
	void UpdateUpgradeCost()
	{
		switch(upgradeType)
		{
		case UpgradeType.Attack:

			if(SceneManager.instance.playerData.weaponLevel >9)
			{
				upgradeCostLabel.text = "MAX";
				_button.isEnabled = false;
			}else{

				upgradeCostLabel.text = SceneManager.instance.upgradeTable[SceneManager.instance.playerData.weaponLevel].ToString();
			}
			break;

		case UpgradeType.Defense:


			if(SceneManager.instance.playerData.armorLevel >9)
			{
				upgradeCostLabel.text = "MAX";
				_button.isEnabled = false;
			}else{

				upgradeCostLabel.text = SceneManager.instance.upgradeTable[SceneManager.instance.playerData.armorLevel].ToString();
			}

			break;

		case UpgradeType.Health:


			if(SceneManager.instance.playerData.healthLevel >9)
			{
				upgradeCostLabel.text = "MAX";
				_button.isEnabled = false;
			}else{

				upgradeCostLabel.text = SceneManager.instance.upgradeTable[SceneManager.instance.playerData.healthLevel].ToString();
			}


			break;
		}


		SceneManager.instance.UpdateRuneStorage();
	}




	/// <summary>
	/// Each case follows the same pattern with its own level and orb field. The success path plays
	/// the pop-up sound; failing the level or orb check plays the error sound instead.
	/// </summary>
	public void OnUpgradeStat()
	{

		if(socialManager == null)
		{
			socialManager = FindObjectOfType<SocialManager>();
		}

		switch(upgradeType)
		{


		case UpgradeType.Attack:
	
			// These locals are declared in the Attack section and assigned again in the later
			// sections, because all sections of a switch share one scope.
			int upgradeLevel = SceneManager.instance.playerData.weaponLevel;
			int orbNeeds = SceneManager.instance.upgradeTable[upgradeLevel];
			int orbInStorage = SceneManager.instance.playerData.attackOrb;

			// If upgradeTable[2] were 50 with weaponLevel 2 and 60 attack orbs, the check passes:
			// orbs drop to 10 and weaponLevel becomes 3, which also requests the level-3
			// achievement.
			if((upgradeLevel < 10) && (orbInStorage >= orbNeeds) )
			{

				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayPoperUpClick();
				}

				SceneManager.instance.playerData.attackOrb = orbInStorage - orbNeeds;
				// Lights the bar at the old level index, which matches UpdateBarsOnUpgradeLevel
				// lighting every index below the new level.
				upgradeBars[upgradeLevel].spriteName = "bar_upgrade_attack";
				SceneManager.instance.playerData.weaponLevel++;

				// Flags the player data as changed on SceneManager.
				SceneManager.instance.isPlayerDataDirty = true;

				if(socialManager)
				{
					// The first-upgrade achievement is requested on every successful upgrade;
					// upgradeLevel+1 is the new level.
					socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_FIRST_UPGRADE");
					if((upgradeLevel+1) == 3)
					{
						socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_ATTACK_LEVEL_3", null);
					}

					if((upgradeLevel+1) == 5)
					{
						socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_ATTACK_LEVEL_5", null);
					}
				}

				// Runs after the level increment, so reaching level 10 switches the label to MAX
				// and disables the button.
				UpdateUpgradeCost();

			}
			else
			{
				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayButtonErrorClick();
				}
			}

			break;
		case UpgradeType.Defense:

			// Same flow as Attack, using armorLevel and defenseOrb.
			upgradeLevel = SceneManager.instance.playerData.armorLevel;
			orbNeeds = SceneManager.instance.upgradeTable[upgradeLevel];
			orbInStorage = SceneManager.instance.playerData.defenseOrb;
			if((upgradeLevel < 10) && (orbInStorage >= orbNeeds) )
			{

				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayPoperUpClick();
				}
				SceneManager.instance.playerData.defenseOrb = orbInStorage - orbNeeds;
				upgradeBars[upgradeLevel].spriteName = "bar_upgrade_defense";
				SceneManager.instance.playerData.armorLevel++;

				SceneManager.instance.isPlayerDataDirty = true;

				if(socialManager)
				{

					socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_FIRST_UPGRADE");
					if((upgradeLevel+1) == 3)
					{
						socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_DEFENSE_LEVEL_3", null);
					}

					if((upgradeLevel+1) == 5)
					{
						socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_DEFENSE_LEVEL_5", null);
					}
				}

				UpdateUpgradeCost();

			}
			else
			{
				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayButtonErrorClick();
				}
			}

			break;
		case UpgradeType.Health:

			// Same flow, using healthLevel and healthOrb.
			upgradeLevel = SceneManager.instance.playerData.healthLevel;
			orbNeeds = SceneManager.instance.upgradeTable[upgradeLevel];
			orbInStorage = SceneManager.instance.playerData.healthOrb;
			if((upgradeLevel < 10) && (orbInStorage >= orbNeeds) )
			{

				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayPoperUpClick();
				}
				SceneManager.instance.playerData.healthOrb = orbInStorage - orbNeeds;
				upgradeBars[upgradeLevel].spriteName = "bar_upgrade_health";
				SceneManager.instance.playerData.healthLevel++;

				SceneManager.instance.isPlayerDataDirty = true;

				if(socialManager)
				{

					socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_FIRST_UPGRADE");
					if((upgradeLevel+1) == 3)
					{
						socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HEALTH_LEVEL_3", null);
					}

					if((upgradeLevel+1) == 5)
					{
						socialManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HEALTH_LEVEL_5", null);
					}
				}

				UpdateUpgradeCost();
			}
			else
			{
				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayButtonErrorClick();
				}
			}

			break;
		}
	}
}
