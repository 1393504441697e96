using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test is a new launch of the game, played through the example's scenes as a player would.
public class Play {
	protected Play () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Menu.isnextlevel = false;
		Map.index = 0;
		typeof (InappPurchase).GetField ("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Social.localUser.authenticated = false;
		Firebase.Analytics.FirebaseAnalytics.events.Clear ();
		UnityEngine.Purchasing.UnityPurchasing.testpays = false;
		Game.open ();
	}

	protected static void play (params string[] lines) {
		foreach (string line in lines) {
			Assert.DoesNotContain ("can't", Game.run (line));
		}
	}

	// plays level mapstate + 1, the newest, with gun 1 at that power
	protected static void hunt (int mapstate, int power) {
		PlayerPrefs.SetInt ("Map1State", mapstate);
		PlayerPrefs.SetInt ("Gun1Power", power);
		play ("ScreenTracer nextscreen Levels", "ScreenTracer nextscreen Guns", "Menu playpressed");
	}

	protected static void shoot (string lion) => play ("aim " + lion, "key F", "wait 1.5");

	protected static bool shown (string name) => GameObject.Find (name);

	protected static string text (string name) => GameObject.Find (name).GetComponent<Text> ().text;
}
