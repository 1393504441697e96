/*
 * Checks the menu scene: the coin display and best-score posting, and the level map opening up to
 * the newest level. It also checks the gun shop's buying, upgrading and equipping, coin packs
 * through the store, and the leaderboard. The last test covers the play counter that triggers the
 * rating panel. Prices and powers come from the values Game gives each GunSelection and the store.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Firebase.Analytics.FirebaseAnalytics;

public class MenuTests : Play {
	[Fact]
	public void menushowscoinsandpostsonlyahigherbestscore () {
		PlayerPrefs.SetInt ("Coins", 70);
		PlayerPrefs.SetInt ("Score", 40);
		Game.open ();
		Assert.Equal ("70", text ("Coins"));
		// The best score of 40 is recorded and reported to the best_hunters board.
		Assert.Equal (40, PlayerPrefs.GetInt ("leader_score"));
		Assert.Equal (40, Social.board ["best_hunters"] [^1]);
		int reported = Social.board ["best_hunters"].Count;
		PlayerPrefs.SetInt ("Score", 30);
		Game.open ();
		// A lower score of 30 reports nothing new.
		Assert.Equal (reported, Social.board ["best_hunters"].Count);
	}

	[Fact]
	public void levelmapopensuptothenewestlevel () {
		PlayerPrefs.SetInt ("Map1State", 2);
		play ("ScreenTracer nextscreen Levels");
		// Map1State 2 opens Level1 to Level3 and leaves Locked4 onward in place.
		Assert.True (shown ("Level3") && !shown ("Level4") && !shown ("Locked3") && shown ("Locked4"));
		Assert.True (GameObject.Find ("Level3").GetComponent<Animator> ().enabled);
		play ("Map levelpressed 1");
		Assert.True (GameObject.Find ("Level2").GetComponent<Animator> ().enabled);
		// Choosing index 1 moves the animation from Level3 to Level2.
		Assert.False (GameObject.Find ("Level3").GetComponent<Animator> ().enabled);
		play ("Menu playpressed");
		Assert.Equal (1, PlayerPrefs.GetInt ("Map1Index"));
	}

	[Fact]
	public void gunshopbuysupgradesandequips () {
		PlayerPrefs.SetInt ("Coins", 1100);
		play ("ScreenTracer nextscreen Guns", "Gun2 buygun", "Gun2 gunupdatepressed");
		// 1100 − 1000 for Gun2 − 100 for its first upgrade leaves 0.
		Assert.Equal ("0", text ("Coins"));
		Assert.True (shown ("Gun2Open") && shown ("Gun2Fill1") && !shown ("Gun2Fill2"));
		// The next upgrade step costs updateprice [1] = 200.
		Assert.Equal ("200", text ("Gun2Price"));
		Assert.Contains ("Gun2Unlock unlock=1", events);
		Assert.Contains ("Gun2update_2 update=1", events);
		play ("Gun2 equippressed");
		Assert.True (shown ("Gun2Equipped") && shown ("Gun1Equip"));
		play ("Menu playpressed");
		Assert.True (shown ("Gun2") && !shown ("Gun1"));
		// Gun2 starts at power 30 (20·2 − 10), and one upgrade brings its damage to 40.
		Assert.Equal (40, GameObject.Find ("Gun2").GetComponent<Gun> ().damage);
	}

	[Fact]
	public void shopwantsenoughcoinsandstopsatthetopstep () {
		PlayerPrefs.SetInt ("Coins", 999);
		play ("ScreenTracer nextscreen Guns", "Gun2 buygun");
		Assert.True (shown ("LowCoin"));
		play ("ScreenTracer nextscreen Guns", "Gun1 gunupdatepressed", "Gun1 gunupdatepressed", "Gun1 gunupdatepressed", "Gun1 gunupdatepressed");
		Assert.True (shown ("LowCoin"));
		// Gun1's first three steps cost 100 + 200 + 300 = 600, leaving 399, which is short of the
		// fourth step's 400.
		Assert.Equal (399, PlayerPrefs.GetInt ("Coins"));
		PlayerPrefs.SetInt ("Coins", 900);
		play ("ScreenTracer nextscreen Guns", "Gun1 gunupdatepressed", "Gun1 gunupdatepressed");
		Assert.Equal (0, PlayerPrefs.GetInt ("Coins"));
		// 400 + 500 spends all 900 and takes Gun1 from power 10 to 60 in five steps.
		Assert.Equal (60, PlayerPrefs.GetInt ("Gun1Power"));
		// At the top step the upgrade button and price are hidden.
		Assert.True (shown ("Gun1Fill5") && !shown ("Gun1Upgrade") && !shown ("Gun1Price"));
	}

	[Fact]
	public void coinpacksaredeclinedunlesspaid () {
		InappPurchase store = GameObject.Find ("Store").GetComponent<InappPurchase> ();
		Assert.Equal ("Initialized", store.errormsg);
		play ("Store BuyConsumable 1");
		// The stub store declines unless testpays is set.
		Assert.Contains ("PaymentDeclined", store.errormsg);
		Assert.Equal ("0", text ("Coins"));
		UnityPurchasing.testpays = true;
		play ("Store BuyConsumable 1");
		// Index 1 is the 5000-coin pack.
		Assert.Equal ("5000", text ("Coins"));
	}

	[Fact]
	public void leaderboardsignsinreportsandshows () {
		Assert.True (Social.localUser.authenticated);
		PlayerPrefs.SetInt ("Score", 90);
		play ("Leaderboard ShowLeaderBoard");
		Assert.Equal (90, PlayerPrefs.GetInt ("leader_score"));
		Assert.Contains ("boardopen boardopen=1", events);
	}

	[Fact]
	public void everytwentiethplayasksforaratingandplaysarelogged () {
		PlayerPrefs.SetInt ("Played", 99);
		hunt (0, 10);
		play ("wait 90");
		// Played goes from 99 to 100 on this play.
		Assert.Contains ("Played played=100", events);
		Assert.Contains ("Level1fail fail=1", events);
		play ("GameGUI homepressed");
		Assert.True (shown ("RateUs"));
		// Menu.Start shows RateUs and clears the flag, so it appears once.
		Assert.Equal (0, PlayerPrefs.GetInt ("ShowRateUs"));
	}
}
