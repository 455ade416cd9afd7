// Stand-in for the MoPub ads plug-in: it shows no ad; it records each call for the Player to print.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnGpEndId = "interstitial-gameplay-end";
	public static string _interstitialOnSelectionId = "interstitial-selection";
	public static string _interstitialOnGpExitId = "interstitial-exit";

	public static void initBanner(string adUnitId, MoPubAdPosition position) { Engine.Say("ad initBanner " + adUnitId + " " + position); }
	public static void loadAd(string adUnitId) { Engine.Say("ad loadAd " + adUnitId); }
	public static void showAd(string adUnitId) { Engine.Say("ad showAd " + adUnitId); }
	public static void showBanner() { Engine.Say("ad showBanner"); }
}
