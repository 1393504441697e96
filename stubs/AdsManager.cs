// Stand-in for the ad network's manager: it shows no ads, it keeps and prints what the game asked of it.
using System;
using System.Collections.Generic;

public class AdsManager {
	public static AdsManager instance = new AdsManager ();
	public bool bannershown;
	public List<string> asked = new ();

	public void showBanner () {
		bannershown = true;
		say ("banner shown");
	}

	public void hideBanner () {
		bannershown = false;
		say ("banner hidden");
	}

	public void loadInterstitial (int index) => say ("interstitial " + index + " loaded");
	public void showInterstitial (int index) => say ("interstitial " + index + " shown");

	void say (string what) {
		asked.Add (what);
		Console.WriteLine ("[ads] " + what);
	}
}
