// Stand-in for Unity Ads (UnityEngine.Advertisements): no network is reached. Once initialized it is
// ready while ads can be had (not while the environment variable ADS_OFFLINE is 1); a shown video
// plays nothing and finishes at once.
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
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady()
		{
			return initialized && Environment.GetEnvironmentVariable("ADS_OFFLINE") != "1";
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			options.resultCallback?.Invoke(IsReady() ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
