// Plain stand-in for Unity Ads: ready once initialized; a shown ad finishes at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// A run sets isSupported to false to make Unity Ads unavailable.
		public static bool isSupported = true;
		public static bool isInitialized;

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady(string zone)
		{
			return isInitialized;
		}

		public static void Show(string zone, ShowOptions options)
		{
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}
