/*
 * Connects the game to Google Play Games sign-in, achievements and leaderboards, Facebook sharing
 * and links to the studio's social pages. Awake always starts the Facebook SDK, while Play Games
 * is activated and signed into from Start only when autoInit is set. Most report and UI methods
 * check authentication; when signed out they call Login and run the action in its callback
 * whatever the sign-in result was. Facebook posting logs in with read permissions when needed, and
 * authCallback calls PostToFB again so the share resumes. Share outcomes and page visits are
 * logged through analyticsManager.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

using Facebook;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Facebook.Unity;
using System.Collections.Generic;

public class SocialManager : MonoBehaviour 
{
	/// <summary>
	/// Must be assigned, since UnlockAchievement, shareCallback and both page-visit methods call it
	/// without a null check.
	/// </summary>
	public AnalyticsManager analyticsManager;
	public bool autoInit = false;
	void Awake()
	{
		initFB ();
	}
	// Use this for initialization
	void Start () {
		if (autoInit)
		{
			Init ();
		}	
	}
	public void Init()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		// Activating makes Play Games the Social.Active platform, so the Social calls below go
		// through it.
		PlayGamesPlatform.Activate();
		// The sign-in result is ignored here.
		Login (success => {
		});
	}
	public void Login(Action<bool> callback)
	{
		Social.localUser.Authenticate(callback);
	}
	public void Logout()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

	public void IncrementAchievement(string achievement_id, float steps, System.Action<bool> cb)
	{
		if(Social.Active.localUser.authenticated)
		{
			// Does nothing when signed out, and cb is then never invoked; steps is truncated, so
			// 2.7 becomes 2.
			PlayGamesPlatform.Instance.IncrementAchievement(achievement_id, (int)steps, cb);
		}
	}
	public void UnlockAchievement(string achievement_id)
	{
		if(Social.Active.localUser.authenticated)
		{
			// Makes no sign-in attempt, and records analytics only when the report succeeds.
			Social.ReportProgress(achievement_id, 100.0, success => {
				if(success)
				{
					analyticsManager.LogAchievement(achievement_id);
				}
			});
		}
	}

	public void UnlockAchievement(string achievement_id, System.Action<bool> callback)
	{
		if(!Social.Active.localUser.authenticated)
		{
			// The report runs even when sign-in failed, because success is not checked.
			Login(success => {
			Social.ReportProgress(achievement_id, 100.0, callback);
			});
		}
		else
		{
			Social.ReportProgress(achievement_id, 100.0, callback);
		}
	}
	public void SubmitScore(string leaderboard_id, long score)
	{
		if(!Social.Active.localUser.authenticated)
		{
			Login(success => {
				// A null callback means the result of the report is never observed.
				Social.ReportScore (score, leaderboard_id, null);
			});
		}
		else
		{
			Social.ReportScore (score, leaderboard_id, null);
		}
	}
	public void SubmitScore(string leaderboard_id, long score, Action<bool> callback)
	{
		if(!Social.Active.localUser.authenticated)
		{
			Login(success => {
				Social.ReportScore (score, leaderboard_id, callback);
			});
		}
		else
		{
			Social.ReportScore (score, leaderboard_id, callback);
		}
	}

	public void ShowLeaderBoardsUI()
	{
		if(!Social.Active.localUser.authenticated)
		{
			Login(success => {
				Social.ShowLeaderboardUI();
			});
		}
		else
		{
			Social.ShowLeaderboardUI();
		}
	}

	public void ShowAchievementsUI()
	{
		if(!Social.Active.localUser.authenticated)
		{
			Login(success => {
				Social.ShowAchievementsUI();
			});
		}
		else
		{
			Social.ShowAchievementsUI();
		}
	}
	#region Facebook
	private void initFB()
	{
		if (!FB.IsInitialized) 
		{
			// onHideUnity is registered so that game time pauses while Facebook UI covers the
			// game.
			FB.Init(fbInitCallback, onHideUnity, null);
		
		} 
		else 
		{
			FB.ActivateApp();
		}
	}

	private void fbInitCallback()
	{
		if (FB.IsInitialized) 
		{
			FB.ActivateApp();
		}
		else
		{
			Debug.Log("Failed to initialize FB SDK");
		}
	}

	private void onHideUnity(bool isGameShown)
	{
		// isGameShown false sets timeScale 0, freezing time-based updates; true restores normal
		// speed.
		Time.timeScale = !isGameShown ? 0 : 1;
	}

	public void PostToFB()
	{
		if (FB.IsInitialized) 
		{
			if (FB.IsLoggedIn) 
			{
				string sLevel = "Join Ryu's adventure in this tiny spherical world!";
				// Falls back to the generic text when no GameManager instance exists.
				if(GameManager.instance != null)
				{
					sLevel = "Awesome! You dished out " + GameManager.instance.TotalDamageInLevel + " total damage in Act " + MadLevelManager.MadLevel.currentLevelName;
				}
				
				string linkURL = "https://play.google.com/store/apps/details?id=com.examplestudio.dragonsword";
				FB.ShareLink(new System.Uri(linkURL), "Dragon Sword", sLevel, null, shareCallback);
			}
			else
			{
				Debug.Log("FB Not yet logged in. Logging in...");
        		List<string> permissions = new List<string>() { "public_profile", "email", "user_friends" };
				// authCallback calls PostToFB again after a successful login, continuing the
				// share.
				FB.LogInWithReadPermissions(permissions, new FacebookDelegate<ILoginResult>(authCallback));
			}
		}
		else
		{
			Debug.Log("FB has not yet initialized.");
		}
	}

	private void shareCallback(IShareResult result) {
     if (result == null) {
       return;
     }
     // Checked in order: error, cancelled, non-empty raw result, otherwise empty; each outcome
     // logs a different label.
     if (!String.IsNullOrEmpty(result.Error)) {
       Debug.Log(result.Error);
		analyticsManager.LogEvent("Social", "FBShare", "Error");
     } else if (result.Cancelled) {
       Debug.Log("Cancelled Response:\n" + result.RawResult);
		analyticsManager.LogEvent("Social", "FBShare", "Cancelled");
     } else if (!String.IsNullOrEmpty(result.RawResult)) {
       Debug.Log("Success Response:\n" + result.RawResult);
		analyticsManager.LogEvent("Social", "FBShare", "Success");
     } else {
       Debug.Log("Empty Response\n");
		analyticsManager.LogEvent("Social", "FBShare", "Empty");
     }
   }
	private void authCallback (ILoginResult result) {
    // The outcome is judged by FB.IsLoggedIn rather than by the result object.
    if (FB.IsLoggedIn) {
        AccessToken aToken = AccessToken.CurrentAccessToken;
      	foreach (string perm in aToken.Permissions) 
      	{
        	Debug.Log(perm);
      	}
      	PostToFB();
    } else {
      Debug.Log("User cancelled login");
    }
  }

	#endregion

	#region Studio
		public void VisitTwitterPage ()
		{
			// The event is logged before the browser opens the page.
			analyticsManager.LogEvent("Social", "Visit Twitter", "Follow?");
			Application.OpenURL("https://twitter.com/examplestudio");
		}
		public void VisitFacebookPage ()
		{
			analyticsManager.LogEvent("Social", "Visit Facebook", "Like?");
			Application.OpenURL ("https://www.facebook.com/example-studio/");
		}
	#endregion
}
