/*
 * Drives the hunt scene through the host's text commands and checks the level rules. These cover
 * the per-level settings, lion patrols, shots, kills and respawns, and zoom. They also cover
 * completion and unlocks, running out of time, pausing, and which exits bank the winnings. The
 * expected numbers follow Menu's tables as Game fills them: index 0 gets 90 seconds, 3 lions and
 * health 20.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HuntTests : Play {
	[Fact]
	public void levelplaysitstimelionsandhealth () {
		hunt (0, 10);
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (90, PlayerPrefs.GetInt ("TotalTime"));
		Assert.Equal (20f, PlayerPrefs.GetFloat ("TotalHealth"));
		// levellions [0] is 3 + 0.
		Assert.Equal ("0/3", text ("Target"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Played"));
		play ("wait 24.8");
		// 01:05 is the 65 seconds left of 90 after about 25 seconds of play.
		Assert.Equal ("01:05", text ("Time"));
	}

	[Fact]
	public void lionsroambetweenthepatrolpoints () {
		hunt (4, 10);
		GameObject[] lions = Enumerable.Range (1, 4).Select (i => GameObject.Find ("Lion" + i)).ToArray ();
		// name [4] is the digit after "Lion", so each lion is checked against its own spawn.
		Assert.All (lions, l => Assert.True (Vector3.Distance (l.transform.position, GameObject.Find ("Spawn" + l.name [4]).transform.position) < 1));
		play ("wait 30");
		Vector3[] was = lions.Select (l => l.transform.position).ToArray ();
		play ("wait 5");
		// The patrol points lie at x ±20, so after 30 seconds every lion stays inside ±23.
		Assert.All (lions, l => Assert.InRange (l.transform.position.x, -23, 23));
		// Each lion must have covered more than 3 units in the last 5 seconds.
		Assert.All (lions, l => Assert.True (Vector3.Distance (l.transform.position, was [l.name [4] - '1']) > 3));
		Assert.All (lions, l => Assert.True (l.GetComponent<Animation> ().IsPlaying ("walk") || l.GetComponent<Animation> ().IsPlaying ("run")));
	}

	[Fact]
	public void ashothurtsthenkillsalionwhichisreplaced () {
		hunt (2, 10);
		play ("aim Lion1", "key F", "wait 0.5", "aim Lion1", "GunManager fire");
		// One shot does not kill: the count stays at 0 of levellions [2] = 5.
		Assert.Equal ("0/5", text ("Target"));
		play ("wait 1");
		shoot ("Lion1");
		Assert.Equal ("1/5", text ("Target"));
		play ("wait 0.6", "GameGUI pausepressed");
		// The killed lion is back at its spawn point after 0.6 seconds.
		Assert.True (Vector3.Distance (GameObject.Find ("Lion1").transform.position, GameObject.Find ("Spawn1").transform.position) < 1);
		// One kill is worth a score of 10 and 5 coins.
		Assert.Equal ("10", text ("Score"));
		Assert.Equal ("5", text ("CoinsWon"));
		// Damage 60 exceeds both the 40 that Game gives each lion and this level's health of 20,
		// so Lion2 ends in its death clip.
		play ("GameGUI resumepressed", "Lion2 damage 5", "Lion2 damage 60", "wait 0.6");
		Assert.True (GameObject.Find ("Lion2").GetComponent<Animation> ().IsPlaying ("death"));
	}

	[Fact]
	public void zoomtogglesthescope () {
		hunt (0, 10);
		play ("key Z");
		// Zoom narrows the field of view from Camera's default 60 to 40.
		Assert.Equal (40, GameObject.Find ("Camera").GetComponent<Camera> ().fieldOfView);
		Assert.True (shown ("Scope"));
		play ("GunManager zoom");
		Assert.Equal (60, GameObject.Find ("Camera").GetComponent<Camera> ().fieldOfView);
		Assert.False (shown ("Scope"));
	}

	[Fact]
	public void thelastkillcompletesthelevel () {
		hunt (0, 60);
		shoot ("Lion1");
		shoot ("Lion1");	// still dying: no second kill
		shoot ("Lion2");
		shoot ("Lion3");
		Assert.False (shown ("Complete"));
		// Complete appears only after a short wait, not on the killing shot.
		play ("wait 0.6");
		Assert.True (shown ("Complete"));
		// Only completing the twelfth level unlocks survival.
		Assert.False (shown ("SurvivalUnlocked"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Map1State"));
		// Three kills give 3 × 5 coins and 3 × 10 score.
		Assert.Equal (15, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (30, PlayerPrefs.GetInt ("Score"));
		Assert.Contains ("Level1pass pass=1", Firebase.Analytics.FirebaseAnalytics.events);
	}

	[Fact]
	public void onlythenewestlevelunlocksandthetwelfthunlockssurvival () {
		PlayerPrefs.SetInt ("Map1State", 2);
		PlayerPrefs.SetInt ("Gun1Power", 60);
		play ("ScreenTracer nextscreen Levels", "Map levelpressed 0", "ScreenTracer nextscreen Guns", "Menu playpressed");
		shoot ("Lion1");
		shoot ("Lion2");
		shoot ("Lion3");
		play ("wait 1");
		Assert.True (shown ("Complete"));
		// Finishing index 0 leaves a higher Map1State of 2 unchanged.
		Assert.Equal (2, PlayerPrefs.GetInt ("Map1State"));
		play ("GameGUI homepressed");
		hunt (11, 60);
		// levellions [11] is 14, so the shots cycle through the four lions 14 times.
		for (int i = 0; i < 14; i++) {
			shoot ("Lion" + (i % 4 + 1));
		}
		play ("wait 1");
		Assert.True (shown ("SurvivalUnlocked"));
		Assert.Equal (1, PlayerPrefs.GetInt ("level2"));
		Assert.Equal (11, PlayerPrefs.GetInt ("Map1State"));
	}

	[Fact]
	public void timeupendsthelevelandbanksonce () {
		hunt (0, 60);
		shoot ("Lion1");
		play ("wait 89");
		Assert.True (shown ("GameOver"));
		// The lion count shown is the one kill made.
		Assert.Equal ("1", text ("Lions"));
		play ("wait 5");
		// Five more seconds change nothing, so the winnings were banked once.
		Assert.Equal (5, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (10, PlayerPrefs.GetInt ("Score"));
	}

	[Fact]
	public void pausestopstimeandresumegoeson () {
		hunt (0, 10);
		play ("wait 10", "GameGUI pausepressed");
		Assert.True (shown ("Pause"));
		Assert.True (AdsManager.instance.bannershown);
		float left = Time.timeSinceLevelLoad;
		play ("wait 5");
		// The clock stands still while paused; in Engine.frame that means timeScale is 0.
		Assert.Equal (left, Time.timeSinceLevelLoad);
		play ("GameGUI resumepressed", "wait 5");
		Assert.True (shown ("Gameplay"));
		Assert.False (AdsManager.instance.bannershown);
		// 01:14 is 74 of 90 seconds left after about 16 seconds of unpaused play.
		Assert.Equal ("01:14", text ("Time"));
	}

	[Fact]
	public void restarthomenextlevelandsurvivalbankfrompauseonly () {
		hunt (0, 60);
		shoot ("Lion1");
		play ("GameGUI pausepressed", "GameGUI restartpressed");
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
		// Restarting from pause banks the one kill's 5 coins and counts a second play.
		Assert.Equal (5, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Played"));
		shoot ("Lion1");
		shoot ("Lion2");
		shoot ("Lion3");
		play ("wait 1", "GameGUI nextlevel");
		Assert.True (shown ("Levels"));
		Assert.True (GameObject.Find ("Level2").GetComponent<Animator> ().enabled);
		// 5 coins from before plus 15 for three kills; the newest level, Level2, is animated.
		Assert.Equal (20, PlayerPrefs.GetInt ("Coins"));
		play ("Menu playpressed");
		shoot ("Lion1");
		play ("GameGUI homepressed");
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
		// Leaving mid-play by home banks nothing for that kill, so the coins stay at 20.
		Assert.Equal ("20", text ("Coins"));
		play ("Menu playpressed", "GameGUI playsurvival");
		Assert.Equal (3, SceneManager.GetActiveScene ().buildIndex);
	}
}
