/*
 * Exercises the world map's energy, notifications, ads, gift box, upgrades and stage selection.
 * Each test builds its objects inactive, sets the fields a scene would, activates them and steps
 * frames with Run, so Awake and Start see a complete setup. Saves are written through WorldMap
 * before the scene comes up and read back with SavedPlayer, so assertions check what was
 * persisted. The PlayerPrefs key in Stamp holds the Unix time from which energy regeneration is
 * counted.
 */
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using GooglePlayGames;
using MadLevelManager;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class WorldMapTests : EngineTest
{
	/// <summary>
	/// Unix seconds, compared against Now() in the tests.
	/// </summary>
	const string Stamp = "energy_regen_ts_key";

	static int Now()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	static PlayerModel Save(int energy)
	{
		return new PlayerModel { energy = energy, collected_weapons = new List<int>() };
	}

	// The world map's ad object with its gift box; weights are set before Start, as in the inspector.
	static WeaponsManager Gift(int[] types, params int[] drops)
	{
		GameObject go = Make("ads");
		go.AddComponent<AnalyticsManager>();
		WeaponsManager w = go.AddComponent<WeaponsManager>();
		w.rewardsManager = go.AddComponent<AdAndRewardsManager>();
		w.weaponNames = new[] { "default", "A", "B" };
		w.resourceWeaponNames = new[] { "d", "a", "b" };
		// With no drops given, the weights {0, 1} make weapon id 2 ("B") the only possible drop,
		// while passing 1, 0 selects id 1 ("A").
		w.weaponsDropRate = drops.Length > 0 ? drops : new[] { 0, 1 };
		w.randomItemTypeDropRate = types;
		w.parentTarget = Make("target", go.transform).transform;
		w.weaponParent = Make("hand", go.transform).transform;
		w.uiOverlay = Make("overlay", go.transform);
		w.chestGO = Make("chest", go.transform);
		w.chestGO.AddComponent<Animation>();
		w.poofPrefab = EngineHost.Prefab("poof");
		w.glowPrefab = Make("glow", go.transform);
		w.UIChestReward = Make("reward", go.transform);
		w.UIRewardNonWeaponDialog = Make("dialog", go.transform);
		w.nonWeaponRewardDescription = Add<UnityEngine.UI.Text>("text", go.transform);
		go.SetActive(true);
		// One frame lets Start run with the weights already assigned.
		Run(0.1f);
		return w;
	}

	[Fact]
	public void QualityPopupShowsAndSetsTheLevel()
	{
		GameObject go = Make("quality");
		UIQualitySettingsManager q = go.AddComponent<UIQualitySettingsManager>();
		UIPopupList p = q.qualitySettingsPopupList = Add<UIPopupList>("popup", go.transform);
		go.SetActive(true);
		Run(0.1f);
		Assert.Equal(QualitySettings.names[QualitySettings.GetQualityLevel()], p.value);
		// Setting the popup by name must select that index, here at index 1 and at the last index.
		foreach (int i in new[] { 1, QualitySettings.names.Length - 1 })
		{
			p.value = QualitySettings.names[i];
			q.OnValueChange();
			Assert.Equal(i, QualitySettings.GetQualityLevel());
		}
	}

	[Fact]
	public void EnergyReminderIsClearedAtStartAndScheduledFromTheStampUnlessOff()
	{
		// Id 42 is the id the energy reminder uses later, and a reminder queued before start must
		// be cleared.
		NotificationManager.pending[42] = new NotificationParams { Id = 42 };
		Make("notif").AddComponent<DSNotificationManager>().gameObject.SetActive(true);
		Run(0.1f);
		Assert.Empty(NotificationManager.pending);

		// Notifications off: the save has 3 energy missing and a 120 s old stamp, yet nothing may
		// be scheduled.
		PlayerPrefs.SetInt(SevenConstants.SETTING_NOTIF_TOGGLE, 0);
		PlayerPrefs.SetInt(Stamp, Now() - 120);
		SceneManager s = WorldMap(Save(17));
		Assert.Empty(NotificationManager.pending);

		PlayerPrefs.SetInt(SevenConstants.SETTING_NOTIF_TOGGLE, 1);
		s.isPlayerDataDirty = true;
		s.SavePlayerData();
		// 3 missing × 300 s less the 120 s since the stamp
		Assert.InRange(NotificationManager.pending[42].Delay.TotalSeconds, 778, 780);

		// From full energy the stage stamps now: the whole wait of 5 × 300 s is left.
		s.playerData.energy = 20;
		s.DeductEnergyAndSave(5);
		Assert.InRange(NotificationManager.pending[42].Delay.TotalSeconds, 1499, 1500);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RewardedAdsRefillDoubleTwiceAndGift(bool unityAds)
	{
		// Runs with Unity Ads supported and unsupported, which changes the analytics label checked
		// below.
		Advertisement.isSupported = unityAds;
		SceneManager s = WorldMap(Save(3));
		InGameEnergyManager e = Add<InGameEnergyManager>("energy", s.transform);
		e.energyLabel = Add<UILabel>("label", e.transform);
		// Type weights {0, 0, 0, 1} make every gift a health potion, so one gift ad adds exactly
		// one.
		AdAndRewardsManager ads = Gift(new[] { 0, 0, 0, 1 }).rewardsManager;
		Assert.Equal("3/20", e.energyLabel.text);

		ads.ShowEnergyRefillAd();
		Assert.Equal(SevenConstants.MAX_ENERGY_ALLOWED, SavedPlayer().energy);
		Assert.Equal("20/20", e.energyLabel.text);
		Assert.Contains("Analytics: Video Ads" + (unityAds ? "" : " AC") + "/Play/Refill Ad", EngineHost.log);

		int n = 0;
		ads.onDoubleRewardAdComplete += () => n++;
		for (int i = 0; i < 3; i++)
			ads.ShowDoubleRewardsAd();
		// Three requests, and the test expects only two completions.
		Assert.Equal(2, n);

		ads.ShowRandomGatchaAd();
		Assert.Equal(1, SavedPlayer().healthPotion);
	}

	[Fact]
	public void GiftBoxWeaponIsSavedAndRevealedInTheChest()
	{
		WorldMap(Save(20));
		EngineHost.Prefab("a", "weapons/a");
		EngineHost.Prefab("b", "weapons/b");
		// Type weights {1, 0, 0, 0} always give a weapon, and the prefabs registered above back
		// the resource names a and b.
		WeaponsManager w = Gift(new[] { 1, 0, 0, 0 });
		w.GenerateRandomWeaponDrop();
		Assert.Equal(new[] { 2 }, SavedPlayer().collected_weapons);
		// The reward UI must still be hidden at 4 s and shown by 4.5 s, with the chest open and
		// the weapon clone in the hand.
		Run(4f);
		Assert.False(w.UIChestReward.activeSelf);
		Run(0.5f);
		Assert.True(w.UIChestReward.activeSelf);
		Assert.True(w.chestGO.activeSelf);
		Assert.True(w.chestGO.GetComponent<Animation>().IsPlaying("open"));
		Assert.Equal("b(Clone)", w.weaponParent.GetChild(0).name);

		// A second gift object with drop weights 1, 0 appends weapon id 1 after the earlier 2.
		Gift(new[] { 1, 0, 0, 0 }, 1, 0).GenerateRandomWeaponDrop();
		Assert.Equal(new[] { 2, 1 }, SavedPlayer().collected_weapons);
	}

	[Fact]
	public void GiftBoxRunesByLevelAndPotion()
	{
		PlayerModel p = WorldMap().playerData;
		Assert.Equal("0", SceneManager.instance.runesLabel.text);
		WeaponsManager w = Gift(new[] { 0, 1 });
		// Random picks the orb: draw until each has had its share.
		Func<int> draws = () =>
		{
			int k = 0;
			p.attackOrb = p.defenseOrb = p.healthOrb = 0;
			// Each call adds orbs to one randomly chosen stat, and drawing stops once all three
			// are non-zero, so k counts the draws.
			while ((p.attackOrb == 0 || p.defenseOrb == 0 || p.healthOrb == 0) && k++ < 200)
				w.GenerateRandomWeaponDrop();
			return k;
		};
		int n = draws();
		PlayerModel m = SavedPlayer();
		// At level 0 each draw gives 50 orbs, so n draws total 50 × n.
		Assert.Equal(50 * n, m.attackOrb + m.defenseOrb + m.healthOrb);
		p.weaponLevel = p.armorLevel = p.healthLevel = 10;
		n = draws();
		m = SavedPlayer();
		// At level 10 each draw gives 2000 / 6, which integer division makes 333.
		Assert.Equal(2000 / 6 * n, m.attackOrb + m.defenseOrb + m.healthOrb);

		Gift(new[] { 0, 0, 1 }).GenerateRandomWeaponDrop();
		Gift(new[] { 0, 0, 0, 1 }).GenerateRandomWeaponDrop();
		m = SavedPlayer();
		// One rune gift is expected to leave 2 runes and one potion gift 1 potion, with the runes
		// label showing the saved count.
		Assert.Equal(new[] { 2, 1 }, new[] { m.runes, m.healthPotion });
		Assert.Equal("2", SceneManager.instance.runesLabel.text);
	}

	[Fact]
	public void UpgradeSpendsOrbsUnlocksAchievementsAndStopsAtMax()
	{
		GameObject so = Make("social");
		SocialManager sm = so.AddComponent<SocialManager>();
		sm.analyticsManager = so.AddComponent<AnalyticsManager>();
		sm.autoInit = true;
		so.SetActive(true);
		PlayerModel save = Save(20);
		save.weaponLevel = 2;
		save.attackOrb = 250;
		PlayerModel p = WorldMap(save).playerData;
		GameObject go = Make("upgrade");
		UIButton b = go.AddComponent<UIButton>();
		UpgradeManager u = go.AddComponent<UpgradeManager>();
		u.upgradeCostLabel = Add<UILabel>("cost", go.transform);
		u.upgradeBars = new UISprite[10];
		for (int i = 0; i < 10; i++)
			u.upgradeBars[i] = Add<UISprite>("bar", go.transform);
		go.SetActive(true);
		Run(0.1f);
		// At level 2 the next upgrade costs 200, bars 0 and 1 are filled and bar 2 has no sprite.
		Assert.Equal("200", u.upgradeCostLabel.text);
		Assert.Equal("bar_upgrade_attack", u.upgradeBars[1].spriteName);
		Assert.Null(u.upgradeBars[2].spriteName);

		u.OnUpgradeStat();
		u.OnUpgradeStat();
		// The first call spends 200 of 250 orbs to reach level 3, and the second costs 300, more
		// than the 50 left, so nothing changes.
		Assert.Equal(new[] { 3, 50 }, new[] { p.weaponLevel, p.attackOrb });
		Assert.Equal("bar_upgrade_attack", u.upgradeBars[2].spriteName);
		Assert.Equal("300", u.upgradeCostLabel.text);
		Run(0.1f);
		// After a frame the save holds the upgrade, and both achievements are fully unlocked.
		Assert.Equal(new[] { 3, 50 }, new[] { SavedPlayer().weaponLevel, SavedPlayer().attackOrb });
		Dictionary<string, double> a = PlayGamesPlatform.Instance.achievements;
		Assert.Equal(100.0, a["YOUR_ACHIEVEMENT_ID_FIRST_UPGRADE"]);
		Assert.Equal(100.0, a["YOUR_ACHIEVEMENT_ID_ATTACK_LEVEL_3"]);

		p.weaponLevel = 9;
		p.attackOrb = 1600;
		u.OnUpgradeStat();
		// From level 9 the last upgrade costs all 1600 orbs, and at level 10 the label reads MAX
		// and the button is disabled.
		Assert.Equal(new[] { 10, 0 }, new[] { p.weaponLevel, p.attackOrb });
		Assert.Equal("MAX", u.upgradeCostLabel.text);
		Assert.False(b.isEnabled);
		u.OnUpgradeStat();
		Assert.Equal(10, p.weaponLevel);
	}

	static StageSelectItem Stage(string name, int energy)
	{
		GameObject go = Make(name);
		StageSelectItem s = go.AddComponent<StageSelectItem>();
		s.mapListItemName = name;
		s.listItemEnergyReq = energy;
		s.normalColor = Color.yellow;
		s.disabledOverlay = Make("lock", go.transform);
		s.lblStageNo = Add<UILabel>("no", go.transform);
		s.lblStageTitle = Add<UILabel>("title", go.transform);
		s.lblEnergyReq = Add<UILabel>("req", go.transform);
		s.spriteStar1 = Add<UISprite>("s1", go.transform);
		s.spriteStar2 = Add<UISprite>("s2", go.transform);
		s.spriteStar3 = Add<UISprite>("s3", go.transform);
		go.SetActive(true);
		return s;
	}

	[Fact]
	public void StageSelectShowsStarsAndLockAndSpendsEnergyOrOffersRefill()
	{
		// The profile is set before any stage item starts, since the items read it when they come
		// up.
		MadLevelProfile.SetLevelBoolean("Act1", "star_1", true);
		MadLevelProfile.SetLocked("Act2", true);
		SceneManager s = WorldMap(Save(7));
		Make("fade").AddComponent<TransitionManager>().gameObject.SetActive(true);
		StageSelectItem a = Stage("Act1", 5), c = Stage("Act3", 10);
		Assert.Equal(new[] { a.normalColor, a.disabledColor }, new[] { a.spriteStar1.color, a.spriteStar2.color });
		Assert.True(Stage("Act2", 5).disabledOverlay.activeSelf);
		Assert.False(a.disabledOverlay.activeSelf);

		// Act3 needs 10 energy but only 7 remain, so the refill dialog opens, nothing is spent and
		// no stamp is written.
		c.LoadSelectedLevel();
		Assert.True(s.energyRefillDialog.activeSelf);
		Assert.Equal(7, s.playerData.energy);
		Assert.False(PlayerPrefs.HasKey(Stamp));

		// Act1 needs 5, so 2 is saved and the stamp is set to about now. After the transition the
		// scene loads and the cost is kept in PlayerPrefs.
		a.LoadSelectedLevel();
		Assert.Equal(2, SavedPlayer().energy);
		Assert.InRange(PlayerPrefs.GetInt(Stamp), Now() - 2, Now());
		Run(0.6f);
		Assert.Equal("Act1", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt(SevenConstants.LEVEL_ENERGY_REQ));
	}

	static bool ActEnabled(string name, bool first)
	{
		GameObject go = Make(name);
		UIButton b = go.AddComponent<UIButton>();
		StageMapItem m = go.AddComponent<StageMapItem>();
		m.mapItemName = name;
		m.isFirstAct = first;
		go.SetActive(true);
		return b.isEnabled;
	}

	[Fact]
	public void WorldMapActIsLockedUntilItsProfileFlagIsSet()
	{
		MadLevelProfile.SetProfileBoolean("act2", true);
		// The first act is open regardless of the profile, and later acts open only when a profile
		// boolean with their name is set.
		Assert.Equal(new[] { true, true, false }, new[] { ActEnabled("act1", true), ActEnabled("act2", false), ActEnabled("act3", false) });
	}

	[Fact]
	public void NewPlayerStartsFullAndEnergyRegeneratesFromTheStampUpToMax()
	{
		Assert.Equal(20, WorldMap().playerData.energy);
		Assert.Equal(20, SavedPlayer().energy);

		// 17 minutes is 1020 s, and at 300 s per point that restores 3, giving 8. The stamp moves
		// forward 900 s, keeping the 120 s remainder toward the next point.
		int old = Now() - 17 * 60;
		PlayerPrefs.SetInt(Stamp, old);
		WorldMap(Save(5));
		Assert.Equal(new[] { 8, old + 900 }, new[] { SavedPlayer().energy, PlayerPrefs.GetInt(Stamp) });

		// Ten hours would restore far more than 15 points, but energy stops at the maximum of 20.
		PlayerPrefs.SetInt(Stamp, Now() - 36000);
		WorldMap(Save(5));
		Assert.Equal(20, SavedPlayer().energy);
	}
}
