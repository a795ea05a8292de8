/*
 * Offers three kinds of rewarded video ad (energy refill, double reward and random gacha prize),
 * trying Unity Ads first and falling back to AdColony, then hands out the matching reward when
 * playback completes. Start initializes both networks. Each Show method records the kind of ad in
 * videoAdType just before showing it. Both networks' completion callbacks lead into
 * onSuccessfulPlayAdHandler, which reads videoAdType to pick the reward: energy refill goes to
 * SceneManager and InGameEnergyManager, and the other two raise events. Double-reward ads are also
 * capped by a per-instance play counter.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class AdAndRewardsManager : MonoBehaviour {

	public GameObject go;

	private string gameId ="YOUR_UNITY_ADS_GAME_ID";

	public string zoneId="rewardedVideo";


	/////Id for adColony


	private string _appID = "YOUR_ADCOLONY_APP_ID";
	private string _storeDef = "version:1.0,store:google";
	private string adColonyRewardedZoneID = "YOUR_ADCOLONY_ZONE_ID";

	//Enable On Test mode or not
	private bool enableTestMode;

	/// <summary>
	/// Built once in initUnityAds and reused for every Unity show, so each Unity result is routed
	/// to HandleShowResult.
	/// </summary>
	private ShowOptions options;

	private string zoneID = "rewardedVideo";


	/// <summary>
	/// Shared state between the Show methods and the completion handler: it is set before a video
	/// starts and read only when a result arrives, so calling another Show method before that
	/// result changes which reward is given.
	/// </summary>
	private UnityAdType videoAdType;

	public event System.Action onRandomItemVideoAdComplete;

	public event System.Action onDoubleRewardAdComplete;

	/// <summary>
	/// Counts double-reward shows that were started. Nothing in this class resets it, so the cap
	/// lasts as long as this component does.
	/// </summary>
	private int doubleRewardPlayTimeCount;



	private int maxPlayTime = 2;


		
	/// <summary>
	/// Looked up lazily by logEvent rather than assigned in the inspector.
	/// </summary>
	private AnalyticsManager analytics;


	/// <summary>
	/// Initialization only runs where the platform supports Unity Ads, but options is built in
	/// every case so that Show calls always carry a result callback.
	/// </summary>
	void initUnityAds()
	{
		///Used after deploy
		if(Advertisement.isSupported)
		{
			gameId = "YOUR_UNITY_ADS_GAME_ID";
			Advertisement.Initialize(gameId, enableTestMode);
		}


		options = new ShowOptions();

		options.resultCallback = HandleShowResult;

	}




	void initAdColony()
	{

		_appID = "YOUR_ADCOLONY_APP_ID";
		_storeDef = "version:1.0,store:google";
		adColonyRewardedZoneID = "YOUR_ADCOLONY_ZONE_ID";

		///Production
		_storeDef = "version:1.0,store:google";
		_appID = "YOUR_ADCOLONY_APP_ID";
		adColonyRewardedZoneID = "YOUR_ADCOLONY_ZONE_ID";
		// The result handler is assigned before Configure, so AdColony results are routed here
		// from the start.
		AdColony.OnV4VCResult = OnAdColonyRewardedVideoResult;

		AdColony.Configure(_storeDef, _appID, new string[] { adColonyRewardedZoneID });
	}


	/// <summary>
	/// The zone name and amount that AdColony reports are ignored; the reward is chosen only from
	/// videoAdType, the same as for Unity results.
	/// </summary>
	private void OnAdColonyRewardedVideoResult (bool success, string name, int amount) {

		if (success) {

			onSuccessfulPlayAdHandler();
		}
		else{
			Debug.LogWarning("V4VC FAILED!");
		}

	}


	/// <summary>
	/// Both networks are set up here, so the Show methods depend on Start having run first.
	/// </summary>
	void Start()
	{
		initUnityAds();
		initAdColony();

		Debug.Log("Parent: " + gameObject.name);
	}


	/// <summary>
	/// While no AnalyticsManager has been found, FindObjectOfType is retried on every call. If none
	/// exists, the event is dropped without an error.
	/// </summary>
	void logEvent(string category , string action, string label)
	{
		if(analytics == null)
		{
			analytics = FindObjectOfType<AnalyticsManager>();
		}


		if(analytics)
		{
			analytics.LogEvent(category, action, label);
		}
	}


	/// <summary>
	/// Plays the click sound, logs the play and shows the ad on whichever network is ready,
	/// checking Unity first. If neither network is ready, it plays the error sound and nothing is
	/// shown.
	/// </summary>
	public void ShowEnergyRefillAd()
	{
		///Try unity ad first
		if (Advertisement.isInitialized && Advertisement.IsReady(zoneID))
		{
			if(SoundManager.Instance)
			{
				SoundManager.Instance.PlayButtonClick();
			}

			logEvent("Video Ads", "Play" , "Refill Ad");

			videoAdType = UnityAdType.UNITY_AD_ENERGY_REFILL;

			Advertisement.Show(zoneID, options);
		}
		else if(AdColony.IsV4VCAvailable(adColonyRewardedZoneID))
		{
			if(SoundManager.Instance)
			{
				SoundManager.Instance.PlayButtonClick();
			}

			logEvent("Video Ads AC", "Play" , "Refill Ad");
			videoAdType = UnityAdType.UNITY_AD_ENERGY_REFILL;
			AdColony.ShowV4VC(false, adColonyRewardedZoneID);
		}
		else{

			if(SoundManager.Instance)
			{
				SoundManager.Instance.PlayButtonErrorClick();
			}

			Debug.Log("Refill Video is not ready :(");

		}

	}


	public void ShowDoubleRewardsAd()
	{

		// With maxPlayTime 2, the first two calls (count 0 and 1) can show an ad. From the third
		// call on, this method does nothing at all, not even the error sound.
		if(doubleRewardPlayTimeCount < maxPlayTime)
		{

			///Try unity ad first

			if (Advertisement.isInitialized && Advertisement.IsReady(zoneID))
			{
				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayButtonClick();
				}

				logEvent("Video Ads", "Play" , "Double Reward Ad");

				// The counter goes up when the show is requested, not when it finishes, so a
				// skipped or failed video still uses one of the allowed plays.
				doubleRewardPlayTimeCount++;
				videoAdType = UnityAdType.UNITY_AD_DOUBLE_REWARD;
				Advertisement.Show(zoneID, options);
			}
			else if (AdColony.IsV4VCAvailable(adColonyRewardedZoneID))
			{
				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayButtonClick();
				}

				logEvent("Video Ads AC", "Play" , "Double Reward Ad");

				// The AdColony path uses the same counter, so the cap covers both networks
				// together.
				doubleRewardPlayTimeCount++;
				videoAdType = UnityAdType.UNITY_AD_DOUBLE_REWARD;
				AdColony.ShowV4VC(false, adColonyRewardedZoneID);
			}
			else{

				if(SoundManager.Instance)
				{
					SoundManager.Instance.PlayButtonErrorClick();
				}

				Debug.Log("Refill Video is not ready :(");
			}
		}
			
	}

	/// <summary>
	/// Follows the same network order and sound handling as ShowEnergyRefillAd, tagged as the
	/// random reward.
	/// </summary>
	public void ShowRandomGatchaAd()
	{

		///Try unity ad first
		if (Advertisement.isInitialized && Advertisement.IsReady(zoneID))
		{
			if(SoundManager.Instance)
			{
				SoundManager.Instance.PlayButtonClick();
			}

			logEvent("Video Ads", "Play" , "Random Gatcha Ad");
			videoAdType = UnityAdType.UNITY_AD_RANDOM_REWARD;
			Advertisement.Show(zoneID, options);
		}
		else if (AdColony.IsV4VCAvailable(adColonyRewardedZoneID))
		{
			if(SoundManager.Instance)
			{
				SoundManager.Instance.PlayButtonClick();
			}

			logEvent("Video Ads AC", "Play" , "Random Gatcha Ad");
			videoAdType = UnityAdType.UNITY_AD_RANDOM_REWARD;
			AdColony.ShowV4VC(false, adColonyRewardedZoneID);
		}
		else{

			if(SoundManager.Instance)
			{
				SoundManager.Instance.PlayButtonErrorClick();
			}

			Debug.Log("Getcha Video is not ready :(");

		}


	}

	/// <summary>
	/// Only a Finished result grants a reward; Skipped and Failed are only logged.
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
				onSuccessfulPlayAdHandler();
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}
	}


	/// <summary>
	/// Picks the reward from the ad kind recorded last. Energy refill updates the scene's energy
	/// and the energy bar, each only if that singleton exists; random and double rewards are passed
	/// on to subscribers through their events.
	/// </summary>
	void onSuccessfulPlayAdHandler()
	{
		///WHen user finish watching video, reward the player

		if(videoAdType == UnityAdType.UNITY_AD_ENERGY_REFILL)
		{
			///Reload Energy
			if(SceneManager.instance)
			{
				SceneManager.instance.ReloadEnergyAfterVideoPlayComplete();
			}


			///Update Energy Bar
			if(InGameEnergyManager.Instance)
			{
				InGameEnergyManager.Instance.OnVideoAdRewardsComplete();
			}
		}
		else if(videoAdType == UnityAdType.UNITY_AD_RANDOM_REWARD)
		{

			////Reward event send
			onRandomItemVideoAdComplete();
		}
		else if(videoAdType == UnityAdType.UNITY_AD_DOUBLE_REWARD)
		{

			////Reward event send
			onDoubleRewardAdComplete();
		}


	}



	/// <summary>
	/// Tags the pending reward for ads from both networks, not only Unity ones.
	/// </summary>
	private enum UnityAdType
	{
		UNITY_AD_ENERGY_REFILL,
		UNITY_AD_DOUBLE_REWARD,
		UNITY_AD_RANDOM_REWARD
	}
}
