/*
 * Schedules a single local Android notification for the moment the player's energy will be full
 * again, from a single component that survives scene loads. Assigning currentEnergy calls
 * scheduleNotification. That method reads a saved timestamp in Unix seconds from PlayerPrefs and
 * works out how many seconds of regeneration remain. It then replaces any pending notification
 * under one fixed id. Start cancels the pending notification, and nothing new is sent while
 * notifications are switched off, the timestamp key is absent or energy is at the maximum.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;

public class DSNotificationManager : MonoBehaviour 
{

	public static DSNotificationManager Instance;

	private const int ENERGY_REGEN_NOTIF_ID = 42;

	private int _currentEnergy;
	public int currentEnergy
	{
		get { return _currentEnergy; }
		// Every assignment reschedules, even when the value has not changed.
		set { _currentEnergy = value; scheduleNotification();}
	}

	private string timeStampKey = "energy_regen_ts_key";
	private string energyRegenProgressKey = "energy_regen_progress_ts_key";

	void Awake()
	{
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}
	// Use this for initialization
	void Start () 
	{
		cancelAllNotifications ();
	}

	public void scheduleNotification ()
	{
		// A default of 1 means notifications count as enabled when the setting was never saved.
		int notifSetting = PlayerPrefs.GetInt(SevenConstants.SETTING_NOTIF_TOGGLE, 1);
		if(notifSetting == 1)
		{
			if(PlayerPrefs.HasKey(timeStampKey) && _currentEnergy < SevenConstants.MAX_ENERGY_ALLOWED)
			{
				DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, 
					DateTimeKind.Utc);
				int lastTimeStamp, nowTimeStamp, energyToRecover, timeLeftToRecover;


				TimeSpan timeSpan = System.DateTime.UtcNow - epochStart;
				// Seconds since the Unix epoch, cast to int, so it can be compared with the saved
				// stamp in the same unit.
				nowTimeStamp = (int)timeSpan.TotalSeconds;
				lastTimeStamp = PlayerPrefs.GetInt(timeStampKey);
				energyToRecover = SevenConstants.MAX_ENERGY_ALLOWED - _currentEnergy;
				// For example, 3 missing energy at 10 minutes each gives 3 * 600 = 1800 seconds;
				// 300 seconds since the stamp then leaves 1500.
				timeLeftToRecover = energyToRecover * ((int)SevenConstants.TimeToRegenInMinutes * 60);

				// If the saved stamp is in the future, nothing is scheduled; a stamp of now leaves
				// the whole wait.
				if(nowTimeStamp >= lastTimeStamp)
				{
					int timeSinceLastRegen = nowTimeStamp - lastTimeStamp;
					// Clamped at zero. When the full wait has already passed, nothing is sent and
					// the existing notification is left as it is.
					timeLeftToRecover = timeLeftToRecover - timeSinceLastRegen < 0 ? 0 : timeLeftToRecover - timeSinceLastRegen;
					if(timeLeftToRecover > 0)
					{
						// Cancelling first keeps at most one pending notification under this id.
						cancelAllNotifications ();
						NotificationParams notiParams = new NotificationParams {
							Id = ENERGY_REGEN_NOTIF_ID,
							Delay = TimeSpan.FromSeconds(timeLeftToRecover),
							Title = "Dragon Sword",
							Message = "Hero! Your energy is now full. Continue your adventure.",
							Ticker = "Ticker",
							Sound = true,
							Vibrate = true,
							Light = true,
							SmallIcon = NotificationIcon.Star,
							SmallIconColor = new Color(0f, 0.5f, 0f),
							LargeIcon = "app_icon"
						};
						NotificationManager.SendCustom (notiParams);
					}
				}
			}
		}
	}

	private void scheduleNotificationiOS (DateTime fireDate) {
	}

	public void cancelAllNotifications ()
	{
		NotificationManager.Cancel (ENERGY_REGEN_NOTIF_ID);
	}
}
