/*
 * Builds the scene from the bottom up. Each object starts inactive and gets its components and
 * fields while nothing is awake. Only scene.SetActive(true) near the end runs Awake and OnEnable
 * down the tree, so each script's Awake already sees the references set here.
 * DSNotificationManager is the exception: it is a root object activated on its own, so it wakes
 * first. EngineHost.Frames then drives Start, Update and coroutines, and the closing log reads the
 * save that SceneManager loaded or created.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Does the engine's part for the world-map scene, as its scene file would: creates the objects with the game's
/// components, sets the fields the inspector would, activates them and runs a few seconds of frames.
/// </summary>
public static class Program
{
	/// <summary>
	/// Returns an inactive object, so a component added to it or to anything under it waits for
	/// activation before its Awake runs.
	/// </summary>
	static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// The widget is active itself, so it wakes together with its parent chain; under the still
	/// inactive scene root, that happens only at scene.SetActive(true).
	/// </summary>
	static T Widget<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Make(name, parent);
		go.SetActive(true);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Builds one upgrade button: a cost label plus ten bar sprites, all children of the button and
	/// all starting on the disabled bar sprite.
	/// </summary>
	static void Upgrade(string name, UpgradeManager.UpgradeType type, Transform parent)
	{
		GameObject button = Make(name, parent);
		button.SetActive(true);
		button.AddComponent<UIButton>();
		UpgradeManager upgrade = button.AddComponent<UpgradeManager>();
		upgrade.upgradeType = type;
		upgrade.upgradeCostLabel = Widget<UILabel>("cost", button.transform);
		upgrade.upgradeBars = new UISprite[10];
		for (int i = 0; i < upgrade.upgradeBars.Length; i++)
		{
			upgrade.upgradeBars[i] = Widget<UISprite>("bar" + i, button.transform);
			upgrade.upgradeBars[i].spriteName = "bar_upgrade_disabled";
		}
	}

	public static void Main()
	{
		// The temp folder survives Reset, so a later run finds the earlier save, and
		// SceneManager.Awake loads it and regenerates energy instead of creating a new player.
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "game-example"));
		GameObject scene = Make("World Map");
		Transform root = scene.transform;

		GameObject analytics = Make("AnalyticsManager", root);
		analytics.SetActive(true);
		AnalyticsManager analyticsManager = analytics.AddComponent<AnalyticsManager>();

		// It has no parent and is activated right after AddComponent, so its lifecycle methods
		// start here, before any object under World Map wakes.
		GameObject notifications = Make("DSNotificationManager");
		notifications.AddComponent<DSNotificationManager>();
		notifications.SetActive(true);

		GameObject sceneManagerGO = Make("SceneManager", root);
		sceneManagerGO.SetActive(true);
		SceneManager sceneManager = sceneManagerGO.AddComponent<SceneManager>();
		sceneManager.attackOrbLabel = Widget<UILabel>("attackOrbs", root);
		sceneManager.defenseOrbLabel = Widget<UILabel>("defenseOrbs", root);
		sceneManager.healthOrbLabel = Widget<UILabel>("healthOrbs", root);
		sceneManager.runesLabel = Widget<UILabel>("runes", root);
		sceneManager.energyRefillDialog = Make("EnergyRefillDialog", root);

		Upgrade("UpgradeAttack", UpgradeManager.UpgradeType.Attack, root);
		Upgrade("UpgradeDefense", UpgradeManager.UpgradeType.Defense, root);
		Upgrade("UpgradeHealth", UpgradeManager.UpgradeType.Health, root);

		GameObject settings = Make("GameSettings", root);
		settings.SetActive(true);
		GameSettingsManager settingsManager = settings.AddComponent<GameSettingsManager>();
		settingsManager.graphicToggle = Widget<UIToggle>("graphic", settings.transform);
		settingsManager.audioToggle = Widget<UIToggle>("audio", settings.transform);
		settingsManager.notificationToggle = Widget<UIToggle>("notification", settings.transform);

		GameObject social = Make("SocialManager", root);
		social.SetActive(true);
		SocialManager socialManager = social.AddComponent<SocialManager>();
		socialManager.analyticsManager = analyticsManager;
		socialManager.autoInit = true;

		GameObject ads = Make("AdAndRewardsManager", root);
		ads.SetActive(true);
		AdAndRewardsManager rewardsManager = ads.AddComponent<AdAndRewardsManager>();
		WeaponsManager weapons = ads.AddComponent<WeaponsManager>();
		weapons.rewardsManager = rewardsManager;
		weapons.weaponNames = new[] { "Wooden Sword", "Claymore", "Katana" };
		weapons.resourceWeaponNames = new[] { "sword1", "claymore", "katana" };
		weapons.weaponsDropRate = new[] { 60, 40 };
		weapons.randomItemTypeDropRate = new[] { 40, 30, 20, 10 };
		// Each resource name becomes an asset under "weapons/", so
		// Resources.Load("weapons/katana") finds the katana prefab.
		foreach (string weapon in weapons.resourceWeaponNames)
			EngineHost.Prefab(weapon, "weapons/" + weapon);
		weapons.weaponsGrid = Widget<UIGrid>("weaponsGrid", root);
		weapons.parentTarget = Make("chestTarget", root).transform;
		weapons.weaponParent = Make("weaponParent", root).transform;
		weapons.uiOverlay = Make("overlay", root);
		weapons.chestGO = Make("chest", root);
		weapons.chestGO.AddComponent<Animation>();
		weapons.poofPrefab = EngineHost.Prefab("poof");
		weapons.glowPrefab = Make("glow", root);
		weapons.UIChestReward = Make("chestReward", root);
		weapons.UIRewardNonWeaponDialog = Make("rewardDialog", root);
		weapons.nonWeaponRewardDescription = Widget<UnityEngine.UI.Text>("rewardDescription", root);

		// Activation cascades to every child whose own active flag is set. Objects that Make left
		// inactive, such as EnergyRefillDialog or chest, get no Awake.
		scene.SetActive(true);
		// 150 frames of 1/30 s advance Time.time by about 5 seconds.
		EngineHost.Frames(150, 1f / 30f);
		// A new PlayerModel has weaponLevel 0, which reads upgradeTable[0], that is 50.
		Debug.Log("Energy " + sceneManager.playerData.energy + ", upgrade costs " + sceneManager.upgradeTable[sceneManager.playerData.weaponLevel] + "; the world map ran " + Time.time.ToString("0.0") + " s.");
	}
}
