/*
 * Plays survival mode as a player would: survival stays shut until level 2 is recorded, then lions
 * are shot and keep attacking until the game ends and saves coins and score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SurvivalTests : Play {
	[Fact]
	public void lionsattacktheplayeruntilhealthrunsout () {
		// With fresh prefs, survival does not open and the scene stays at build index 1.
		play ("Menu survivalpressed");
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
		PlayerPrefs.SetInt ("level2", 1);
		PlayerPrefs.SetInt ("Gun1Power", 60);
		play ("Menu survivalpressed");
		Assert.Equal (3, SceneManager.GetActiveScene ().buildIndex);
		Lion lion = GameObject.Find ("Lion1").GetComponent<Lion> ();
		Assert.Equal (50, lion.totalhealth);
		shoot ("Lion1");
		Assert.Equal ("1", text ("Target"));
		play ("wait 1");
		// One second after the shot, the same Lion object reports 60 total health instead of 50.
		Assert.Equal (60, lion.totalhealth);
		play ("wait 30");
		Assert.True (lion.GetComponent<Animation> ().IsPlaying ("attack"));
		Assert.True (Vector3.Distance (lion.transform.position, GameObject.Find ("Camera").transform.position) < 3);
		float health = GameObject.Find ("Health").GetComponent<UnityEngine.UI.Image> ().fillAmount;
		// The player's health is partly drained, neither full nor empty.
		Assert.InRange (health, 0.01f, 0.99f);
		play ("wait 40");
		Assert.True (shown ("GameOver"));
		play ("wait 5");
		Assert.Equal (5, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (10, PlayerPrefs.GetInt ("Score"));
	}
}
