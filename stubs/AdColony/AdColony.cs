// Stand-in for the AdColony SDK: no network is reached. A configured zone has a video while ads can
// be had (not while the environment variable ADS_OFFLINE or ADCOLONY_OFFLINE is 1); showing it plays
// nothing and ends the video at once, fully watched.
using System;
using System.Collections.Generic;

public static class AdColony
{
	static readonly HashSet<string> zones = new HashSet<string>();

	/// <summary>
	/// Raised with true when a video has been watched to its end.
	/// </summary>
	public static Action<bool> OnVideoFinished;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		zones.UnionWith(zoneIds);
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return zones.Contains(zoneId) && Environment.GetEnvironmentVariable("ADS_OFFLINE") != "1"
			&& Environment.GetEnvironmentVariable("ADCOLONY_OFFLINE") != "1";
	}

	public static bool ShowVideoAd(string zoneId)
	{
		if (!IsVideoAvailable(zoneId))
		{
			return false;
		}
		OnVideoFinished?.Invoke(true);
		return true;
	}
}
