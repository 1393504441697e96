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
		Game.open ();
	}

	protected static void play (params string[] lines) {
		foreach (string line in lines) {
			Assert.DoesNotContain ("can't", Game.run (line));
		}
	}

	protected static string text (string name) => GameObject.Find (name).GetComponent<Text> ().text;
}
