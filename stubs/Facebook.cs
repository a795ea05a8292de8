// Plain stand-in for the Facebook SDK: init calls back at once, a login grants the permissions asked for and a share succeeds.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result);

	public interface ILoginResult
	{
	}

	public interface IShareResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken;

		public IEnumerable<string> Permissions { get; set; }
	}

	public static class FB
	{
		public static bool IsInitialized;
		public static bool IsLoggedIn;

		class Result : ILoginResult, IShareResult
		{
			public string Error { get; set; }
			public bool Cancelled { get; set; }
			public string RawResult { get; set; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			// onHideUnity and authResponse are ignored, and no app id is checked as the real SDK
			// requires.
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			IsLoggedIn = true;
			AccessToken.CurrentAccessToken = new AccessToken { Permissions = new List<string>(permissions) };
			if (callback != null)
				callback(new Result());
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Result result = new Result();
			// Error and Cancelled are never set, and RawResult only echoes the arguments as JSON
			// rather than a server response.
			result.RawResult = System.Text.Json.JsonSerializer.Serialize(new { link = contentURL?.ToString(), title = contentTitle, description = contentDescription });
			if (callback != null)
				callback(result);
		}
	}
}
