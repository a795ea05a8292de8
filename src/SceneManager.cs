using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SevenSecurityUtil;

/// <summary>
/// The menu scenes' manager: loads or begins the player's save, regenerates and spends energy,
/// and shows the orb and rune counts.
/// </summary>
public class SceneManager : PlayerManager
{
	public static SceneManager instance;

	// Orb cost of the next upgrade for levels 0..9; level 10 (MAX) has an entry too, which the
	// rune gift's share reads.
	public int[] upgradeTable = { 50, 100, 200, 300, 450, 600, 800, 1000, 1300, 1600, 2000 };

	public UILabel attackOrbLabel;
	public UILabel defenseOrbLabel;
	public UILabel healthOrbLabel;
	public UILabel runesLabel;

	public GameObject energyRefillDialog;

	// Unix seconds of the last energy regeneration; DSNotificationManager reads the same key.
	const string timeStampKey = "energy_regen_ts_key";

	void Awake()
	{
		instance = this;

		string jsonEncData = ES2.Load<string>("_889arsvent32trl.dat?tag=" + SevenConstants.playerSaveKey);
		if (string.IsNullOrEmpty(jsonEncData))
		{
			playerData = new PlayerModel();
			playerData.energy = SevenConstants.MAX_ENERGY_ALLOWED;
			playerData.collected_weapons = new List<int>();
			isPlayerDataDirty = true;
			SavePlayerData();
		}
		else
		{
			playerData = JsonConvert.DeserializeObject<PlayerModel>(CommonUtils.Decrypt(jsonEncData));
			RegenerateEnergy();
		}

		UpdateRuneQty();
	}

	// Writes data that the screens marked dirty, such as an upgrade.
	void Update()
	{
		SavePlayerData();
	}

	static int NowTimeStamp()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// One point comes back for each full period since the stamp; the stamp moves on by the
	// periods used.
	void RegenerateEnergy()
	{
		if (playerData.energy < SevenConstants.MAX_ENERGY_ALLOWED && PlayerPrefs.HasKey(timeStampKey))
		{
			int period = (int)(SevenConstants.TimeToRegenInMinutes * 60);
			int lastTimeStamp = PlayerPrefs.GetInt(timeStampKey);
			int points = Mathf.Min((NowTimeStamp() - lastTimeStamp) / period, SevenConstants.MAX_ENERGY_ALLOWED - playerData.energy);
			if (points > 0)
			{
				playerData.energy += points;
				PlayerPrefs.SetInt(timeStampKey, lastTimeStamp + points * period);
				isPlayerDataDirty = true;
				SavePlayerData();
			}
		}
	}

	public bool HasEnergyToSpend(int n)
	{
		return playerData.energy >= n;
	}

	public void DeductEnergyAndSave(int n)
	{
		bool wasFull = playerData.energy >= SevenConstants.MAX_ENERGY_ALLOWED;
		playerData.energy -= n;

		// Stamped before saving: SavePlayerData hands the energy to DSNotificationManager, which
		// schedules from this stamp.
		if (playerData.energy < SevenConstants.MAX_ENERGY_ALLOWED && (wasFull || !PlayerPrefs.HasKey(timeStampKey)))
		{
			PlayerPrefs.SetInt(timeStampKey, NowTimeStamp());
		}

		isPlayerDataDirty = true;
		SavePlayerData();
	}

	public void ReloadEnergyAfterVideoPlayComplete()
	{
		playerData.energy = SevenConstants.MAX_ENERGY_ALLOWED;
		isPlayerDataDirty = true;
		SavePlayerData();
	}

	public bool IsInPlayerWeaponsCollection(int id)
	{
		return playerData.collected_weapons.Contains(id);
	}

	public void UpdateRuneStorage()
	{
		attackOrbLabel.text = playerData.attackOrb.ToString();
		defenseOrbLabel.text = playerData.defenseOrb.ToString();
		healthOrbLabel.text = playerData.healthOrb.ToString();
	}

	public void UpdateRuneQty()
	{
		runesLabel.text = playerData.runes.ToString();
	}

	public void ShowInAppReloadEnergyFromLevelSelect()
	{
		energyRefillDialog.SetActive(true);
	}
}
