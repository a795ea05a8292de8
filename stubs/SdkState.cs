// Plain stand-in support: clears the static state the SDK stand-ins keep, for EngineHost.Reset between runs.
using System.Collections.Generic;

internal static class SdkState
{
	internal static void Reset()
	{
		UnityEngine.Advertisements.Advertisement.isSupported = true;
		UnityEngine.Advertisements.Advertisement.isInitialized = false;
		AdColony.OnV4VCResult = null;
		AdColony.zones = new List<string>();
		Facebook.Unity.FB.IsInitialized = false;
		Facebook.Unity.FB.IsLoggedIn = false;
		Facebook.Unity.AccessToken.CurrentAccessToken = null;
		GooglePlayGames.PlayGamesPlatform.instance = null;
		Assets.SimpleAndroidNotifications.NotificationManager.pending.Clear();
		Messenger.eventTable.Clear();
	}
}
