/*
 * Drives the level's HUD and its outcome. Update counts down from TotalTime, and Lion calls
 * addscore on each kill and reducehealth while attacking. The round ends in gameover, when the
 * timer or the health bar reaches zero, or in gamecomplete, when kills reach
 * LionManager.totallions. Both endings set isgameover, which stops the countdown and blocks a
 * second gameover, and both bank the round's score and coins into PlayerPrefs. The pause, restart
 * and home buttons switch panels, Time.timeScale and ads, and other scripts reach this object
 * through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameGUI : MonoBehaviour {
	public static GameGUI instance;

	[Header ("GamePlay")]
	public GameObject gameplaypanel;
	public int totaltime;
	public Text timetext;
	public Text targettext;
	public int lionkilled;
	int score, coins;
	/// <summary>
	/// A value of 1 selects the timed mode with a kill target. Any other value runs the untimed
	/// mode, where the target text shows a bare kill count and only the health bar ends the round.
	/// </summary>
	public int levelnum = 1;

	[Header ("Pause")]
	public GameObject gamepausepanel;
	bool ispause;

	[Header ("GameOver")]
	public GameObject gameoverpanel;
	public Image healthbar;
	bool isgameover;

	[Header ("GameComplete")]
	public GameObject gamecompletepanel;
	public GameObject survivalpanel;

	[Header ("States")]
	public GameObject statespanel;
	public Text lionstatetext;
	public Text scorestatetext;
	public Text coinstatetext;

	void Awake () {
		Menu.isnextlevel = false;
		AdsManager.instance.hideBanner ();
		AdsManager.instance.loadInterstitial (0);
		totaltime = PlayerPrefs.GetInt ("TotalTime");
		// Assigned in Awake so that LionManager.Start, which reads instance, finds it after every
		// Awake has run.
		instance = this;
		if (levelnum == 1) {
			targettext.text = lionkilled.ToString () + "/" + PlayerPrefs.GetInt ("TotalLions").ToString ();
		}
		int num = PlayerPrefs.GetInt ("Played");
		num++;
		PlayerPrefs.SetInt ("Played", num);
		// Played counts level starts: every 20th start sets ShowRateUs and every 25th logs an
		// event, so the 100th start does both.
		if (num % 20 == 0) {
			PlayerPrefs.SetInt ("ShowRateUs", 1);
		}
		if (num % 25 == 0) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("Played", "played", num.ToString ());
		}
	}

	void Update () {
		if (!isgameover && levelnum == 1) {
			float t = totaltime - Time.timeSinceLevelLoad;

			// With TotalTime 90 and 30.4 s elapsed, t is 59.6 and the text shows 00:59. The check
			// below first passes once t drops under 1, so gameover fires as the display reaches
			// 00:00.
			int seconds = (int)(t % 60);

			int minutes = (int)(t / 60);


			timetext.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			if (seconds <= 0 && minutes <= 0) {
				gameover ();
			}
		}
	}

	public void addscore () {
		lionkilled++;
		score += 10;
		coins += 5;
		if (levelnum == 1) {
			targettext.text = lionkilled.ToString () + "/" + LionManager.instance.totallions.ToString ();

			if (lionkilled >= LionManager.instance.totallions) {
				// isgameover is set at once so the countdown stops. gamecomplete runs 2 s later by
				// name through Invoke, so renaming that method breaks this call.
				isgameover = true;
				Invoke ("gamecomplete", 2);

			}
		} else {
			targettext.text = lionkilled.ToString ();


		}
	}

	public void pausepressed () {
		Time.timeScale = 0;
		gameplaypanel.SetActive (false);
		gamepausepanel.SetActive (true);
		ispause = true;
		showstates ();
		AdsManager.instance.showBanner ();
	}

	public void resumepressed () {
		Time.timeScale = 1;
		gameplaypanel.SetActive (true);
		gamepausepanel.SetActive (false);
		ispause = false;
		statespanel.SetActive (false);
		AdsManager.instance.hideBanner ();
	}

	public void restartpressed () {
		Time.timeScale = 1;
		AdsManager.instance.showInterstitial (0);
		// gameover and gamecomplete already add the round's coins and score, so they are banked
		// here only when leaving from the pause screen.
		if (ispause) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + coins);
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + score);
		}
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void homepressed () {
		Time.timeScale = 1;
		AdsManager.instance.showInterstitial (0);
		if (ispause) {
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + coins);
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + score);
		}

		SceneManager.LoadScene (1);
	}

	void gameover () {
		isgameover = true;
		gameplaypanel.SetActive (false);
		gameoverpanel.SetActive (true);
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + coins);
		PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + score);
		showstates ();
		AdsManager.instance.showBanner ();
		if (levelnum == 1) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("Level1fail", "fail", (PlayerPrefs.GetInt ("Map1Index") + 1).ToString ());
		} else {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("Level2fail", "fail", 1);
		}

	}

	public void reducehealth () {
		// Each call removes a hundredth, so a full bar lasts 100 calls, and an attacking Lion
		// makes one call per second.
		healthbar.fillAmount -= 0.01f;
		if (healthbar.fillAmount <= 0 && !isgameover) {
			gameover ();
		}
	}

	public void gamecomplete () {
		isgameover = true;
		gameplaypanel.SetActive (false);
		gamecompletepanel.SetActive (true);
		int mapstate = PlayerPrefs.GetInt ("Map1State");
		// Progress advances only when the map just played, Map1Index, equals Map1State: state 4
		// becomes 5, while state 11 instead sets level2 and shows the survival panel. Replaying an
		// earlier map changes nothing.
		if (mapstate < 12 && PlayerPrefs.GetInt ("Map1Index") == mapstate) {
			if (mapstate < 11) {
				PlayerPrefs.SetInt ("Map1State", PlayerPrefs.GetInt ("Map1State") + 1);
			} else {
				PlayerPrefs.SetInt ("level2", 1);
				survivalpanel.SetActive (true);
			}
		}
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + coins);
		PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + score);
		showstates ();
		AdsManager.instance.showBanner ();
		if (levelnum == 1) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("Level1pass", "pass", (PlayerPrefs.GetInt ("Map1Index") + 1).ToString ());

		}
	}

	public void playsurvival () {
		Time.timeScale = 1;
		SceneManager.LoadScene (3);
	}

	public void nextlevel () {
		Time.timeScale = 1;
		SceneManager.LoadScene (1);
		Menu.isnextlevel = true;
	}

	void showstates () {
		statespanel.SetActive (true);
		lionstatetext.text = lionkilled.ToString ();
		scorestatetext.text = score.ToString ();
		coinstatetext.text = coins.ToString ();
	}
}
