// Stand-in for the Heyzap ad service (interstitial ads): a fetched ad is available until it is shown;
// showing only says so.
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start (string publisherId, int flags) { }
}

public static class HZInterstitialAd
{
	static readonly HashSet<string> fetched = new HashSet<string> ();
	public static void fetch (string tag) => fetched.Add (tag);
	public static bool isAvailable (string tag) => fetched.Contains (tag);
	public static void show (string tag)
	{
		fetched.Remove (tag);
		Host.Say ("Heyzap: showed interstitial ad " + tag);
	}
}
