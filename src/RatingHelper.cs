/*
 * Decides when to show a rate-the-game dialog and handles its two buttons, keeping its state in
 * PlayerPrefs. Start loads a play counter and a has-rated flag. Each ShowRatingDialog call either
 * shows the dialog, when the counter is exactly 5 and the player has not rated, or raises and
 * saves the counter. remindMeLater resets the counter to 1, and onRateUsPressed saves the rated
 * flag and opens a store link for the platform; both hide this object. The SocialManager used for
 * analytics is stored only when the dialog is shown, so the button handlers log only after that.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RatingHelper : MonoBehaviour {

	/// <summary>
	/// The first instance to run Awake sets this; later instances leave it unchanged.
	/// </summary>
	public static RatingHelper Instance;
	public GameObject bgOverlay,dialogueContainer, imgAvatar;
	public Image dialogOverlayGradient;
	public string ANDROID_LINK = "https://play.google.com/store/apps/details?id=com.telderen.dragonsword";
	public string IOS_LINK = "https://itunes.apple.com/us/app/dragon-sword-epic-adventure/id1147943088?ls=1&mt=8";

	private AnalyticsManager analyticsManager;
	private string KEY_PLAY_AFTER_5_SUCCESS = "ds_player_after_5_completed_levels";
	private string KEY_PLAYER_HAS_RATED = "ds_player_has_rated";

	private bool canPlay, hasRated;
	/// <summary>
	/// A new player starts at 1. From 1, four ShowRatingDialog calls raise it to 5, and the fifth
	/// call shows the dialog.
	/// </summary>
	private int playCount = 1;
	private SocialManager socialManager;

	void Awake () 
	{
		if(Instance==null)
		{
			Instance = this;
		}
	}

	void Start () 
	{
		playCount = PlayerPrefs.GetInt(KEY_PLAY_AFTER_5_SUCCESS,1);
		int rated = PlayerPrefs.GetInt(KEY_PLAYER_HAS_RATED,0);
		// Uses equality, not >=, so 5 is the only counter value that enables the dialog.
		canPlay = playCount==5?true:false;
		hasRated = rated==1?true:false;
	}

	public void remindMeLater()
	{
		if(socialManager)
			socialManager.analyticsManager.LogEvent("Rate","Remind Later","Rate Playstore");
		playCount = 1;
		canPlay = false;
		PlayerPrefs.SetInt(KEY_PLAY_AFTER_5_SUCCESS, playCount);
		gameObject.SetActive(false);
	}

	public void onRateUsPressed()
	{
		if(socialManager)
			socialManager.analyticsManager.LogEvent("Rate","Rate Us","Rate Playstore");
		PlayerPrefs.SetInt(KEY_PLAYER_HAS_RATED,1);
		hasRated = true;
		string url = ANDROID_LINK;
		// Every platform other than the iPhone player uses the Android link.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			url = IOS_LINK;
		Application.OpenURL(url);
		gameObject.SetActive(false);
	}

	public void ShowRatingDialog(SocialManager _sm)
	{
		if(hasRated)
			return;

		if(canPlay && !hasRated)
		{
			socialManager = _sm;
			bgOverlay.SetActive(true);
			dialogueContainer.SetActive(true);
			// The gradient and avatar are activated before tweening. Then the gradient fades in
			// and the avatar slides to local x 155, both over 0.3 seconds.
			if(!dialogOverlayGradient.gameObject.activeSelf)
				dialogOverlayGradient.gameObject.SetActive(true);
			dialogOverlayGradient.DOFade(1f,0.3f).SetEase(Ease.InExpo);
			if(!imgAvatar.activeSelf)
				imgAvatar.SetActive(true);
			imgAvatar.transform.DOLocalMoveX(155f,0.3f).SetEase(Ease.InExpo);
		}
		else
		{
			// Once the counter reaches 5, canPlay becomes true and later calls take the branch
			// above, so the counter stops rising until remindMeLater resets it.
			playCount++;
			canPlay = playCount==5?true:false;
			PlayerPrefs.SetInt(KEY_PLAY_AFTER_5_SUCCESS, playCount);
		}
	}
}
