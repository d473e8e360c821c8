// Stand-in for the AdMob ad service: shows no ad, logs what was asked for, and reports an
// interstitial ad as closed at once.
using System;
using UnityEngine;

public class AdMobHandler {
	public static void SetBannerAdVisible(bool visible) {
		Debug.Log("AdMob banner " + (visible ? "shown" : "hidden"));
	}

	public static void ShowInterstitialAd(EventHandler adClosed) {
		Debug.Log("AdMob interstitial ad asked for");
		adClosed(null, EventArgs.Empty);
	}
}
