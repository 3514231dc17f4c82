// Stand-in for the Heyzap ad SDK, a plain one: no ad is served, each call prints an [ads] line. A
// fetched video is available until it is shown; showing it tells the listener "show", then
// "incentivized_result_complete".
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) { Host.Say("ads", "started"); }
}

public static class HZIncentivizedAd
{
	public delegate void AdDisplayListener(string adState, string adTag);

	static readonly HashSet<string> fetched = new HashSet<string>();
	static AdDisplayListener listener;

	public static void setDisplayListener(AdDisplayListener l) { listener = l; }

	public static void fetch(string tag)
	{
		fetched.Add(tag);
		Host.Say("ads", "video fetched: " + tag);
	}

	public static bool isAvailable(string tag) { return fetched.Contains(tag); }

	public static void show(string tag)
	{
		if (!fetched.Remove(tag)) return;
		Host.Say("ads", "video shown: " + tag);
		if (listener == null) return;
		listener("show", tag);
		listener("incentivized_result_complete", tag);
	}
}

public static class HZBannerAd
{
	public const string POSITION_BOTTOM = "bottom";
	public static void show(string position) { Host.Say("ads", "banner shown: " + position); }
	public static void hide() { Host.Say("ads", "banner hidden"); }
}

public static class HZInterstitialAd
{
	public static void show(string tag) { Host.Say("ads", "interstitial shown: " + tag); }
}
