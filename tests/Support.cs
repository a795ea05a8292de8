using System;
using System.IO;
using Newtonsoft.Json;
using SevenSecurityUtil;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh scene with its own folder for PlayerPrefs and saves, and builds its objects as a scene file would.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
	}

	/// <summary>
	/// A GameObject built inactive; activate it once its components and fields are set.
	/// </summary>
	protected static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// A component on an active child of parent (which is still inactive, so nothing has woken yet).
	/// </summary>
	protected static T Add<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Make(name, parent);
		go.SetActive(true);
		return go.AddComponent<T>();
	}

	protected static void Run(float seconds, float dt = 0.1f)
	{
		EngineHost.Frames((int)Math.Round(seconds / dt), dt);
	}

	/// <summary>
	/// The player's save as the game writes it.
	/// </summary>
	protected static PlayerModel SavedPlayer()
	{
		string saved = ES2.Load<string>("_889arsvent32trl.dat?tag=" + SevenConstants.playerSaveKey);
		return saved.Length == 0 ? null : JsonConvert.DeserializeObject<PlayerModel>(CommonUtils.Decrypt(saved));
	}

	/// <summary>
	/// The world map's SceneManager with its labels, up on the scene with the given save (or none).
	/// </summary>
	protected static SceneManager WorldMap(PlayerModel save = null)
	{
		if (save != null)
		{
			PlayerManager saver = new GameObject("saver").AddComponent<PlayerManager>();
			saver.playerData = save;
			saver.isPlayerDataDirty = true;
			saver.SavePlayerData();
			UnityEngine.Object.Destroy(saver.gameObject);
		}
		GameObject root = Make("SceneManager");
		SceneManager scene = root.AddComponent<SceneManager>();
		scene.attackOrbLabel = Add<UILabel>("attack", root.transform);
		scene.defenseOrbLabel = Add<UILabel>("defense", root.transform);
		scene.healthOrbLabel = Add<UILabel>("health", root.transform);
		scene.runesLabel = Add<UILabel>("runes", root.transform);
		scene.energyRefillDialog = Make("refill", root.transform);
		root.SetActive(true);
		return scene;
	}
}
