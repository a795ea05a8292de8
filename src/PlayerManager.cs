/*
 * Holds scene-wide player state behind a static instance, along with references to the player,
 * touch joysticks, camera and UI buttons for other scripts to read. PlayTransition starts a
 * coroutine that plays the attached UIPlayTween, waits half a second, plays it again, then clears
 * the busy flag. SavePlayerData writes playerData only when the dirty flag is set, as encrypted
 * JSON stored through ES2.
 */
using System.Collections;
using UnityEngine;
using Newtonsoft.Json;
using SevenSecurityUtil;

/// <summary>
/// This class stores global data accessible from all scripts
/// </summary>
public class PlayerManager : MonoBehaviour 
{
	#region Instance
	/// <summary>
	/// Assigned by the first instance to run Awake; later instances log a warning and leave it
	/// unchanged.
	/// </summary>
	public static PlayerManager use;
	#endregion

	#region Player data
	public PlayerModel playerData;
	/// <summary>
	/// Set after playerData changes; SavePlayerData clears it, so repeated calls without a change
	/// write once.
	/// </summary>
	public bool isPlayerDataDirty;
	#endregion

	#region Player
	public GameObject mPlayer;
	public SevenPlayer mSevenPlayer;
	public WarriorScript heroscript;

	public GameObject shockwavePrefab;
	public GameObject shockwaveTarget;

	public UI2DSprite uis;
	#endregion

	#region UI Stuff
	public Joystick moveTouchPad;
	public Joystick jumpTouchPad;
	public Joystick attackTouchPad;

	public Transform spawnStart;

	public GameObject playerPrefab;

	public SevenCamera mCamera;

	public GameObject btnToWorldMap;
	public GameObject btnToWorldMapStageClear;
	#endregion

	#region Transition
	UIPlayTween transitionUITween;
	#endregion

	#region Others
	public int playerFaceDirection = 1;
	public int saveSlot = -1;

	public string EquipmentXmlFile = string.Empty;
	public string ConsumableXmlFile = string.Empty;
	public string QuestprogressXmlFile = string.Empty;
	public string ItemXmlFile = string.Empty;
	public string SaveSlotSaveFile = string.Empty;

	/// <summary>
	/// Makes PlayTransition return early until the coroutine ends.
	/// </summary>
	private bool isPlayingTransition = false;
	#endregion

	void Awake()
	{
		if (use)
		{
			Debug.LogWarning("Only one instance of the GlobalScript script in a scene is allowed");
			return;
		}

		use = this;
	}

	void Start()
	{
		transitionUITween = GetComponent<UIPlayTween>();
	}

	#region PlayerData
	public void PlayTransition()
	{
		if (isPlayingTransition)
		{
			return;
		}
		else
		{
			if (!isPlayingTransition)
			{
				isPlayingTransition = true;
			}

			// Started by name, so the same string can stop it.
			this.StopCoroutine("_playTransition");
			this.StartCoroutine("_playTransition");
		}
	}

	IEnumerator _playTransition()
	{
		if (transitionUITween != null)
		{
			transitionUITween.Play(true);	
		}
		
		yield return new WaitForSeconds (0.5f);

		if (transitionUITween != null)
		{
			transitionUITween.Play(true);
		}

		isPlayingTransition = false;
	}

	public void SavePlayerData()
	{
		if (isPlayerDataDirty)
		{
			// Cleared before writing, so it stays false even if the save throws.
			isPlayerDataDirty = false;

			if (DSNotificationManager.Instance)
			{
			    DSNotificationManager.Instance.currentEnergy = playerData.energy;
			}

			var json = JsonConvert.SerializeObject(playerData);
			string encrypted = CommonUtils.Encrypt(json);

            ES2.Save<string>(encrypted, "_889arsvent32trl.dat?tag=" + SevenConstants.playerSaveKey);
		}
	}
    #endregion
}
