/*
 * Runs the main menu. On Start it shows the saved coin count, has the leaderboard post the best
 * score, and opens the rate panel once if ShowRateUs is 1, clearing that flag. When the static
 * isnextlevel is set, it also jumps to the level map. Play copies the chosen level's time, lion
 * count and health into PlayerPrefs from the arrays at Map.index, then loads scene 2. Survival
 * loads scene 3 only once level2 is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
	public static bool isnextlevel;
	public Text coinstext;
	public GameObject ratepanel, mapscreen;
	public ScreenTracer screentracer;

	[Header ("Levels")]
	public int[] leveltime;
	public int[] levellions;
	public float[] levelhealth;

	void Start () {
		showcoins ();
		Leaderboard.instance.directscorepost ();
		if (PlayerPrefs.GetInt ("ShowRateUs") == 1) {
			PlayerPrefs.SetInt ("ShowRateUs", 0);
			ratepanel.SetActive (true);
		}
		if (isnextlevel) {
			screentracer.nextscreen (mapscreen);
		}
	}

	public void playpressed () {
		PlayerPrefs.SetInt ("Map1Index", Map.index);
		PlayerPrefs.SetInt ("TotalTime", leveltime [Map.index]);
		PlayerPrefs.SetInt ("TotalLions", levellions [Map.index]);
		PlayerPrefs.SetFloat ("TotalHealth", levelhealth [Map.index]);
		SceneManager.LoadScene (2);
	}

	public void survivalpressed () {
		if (PlayerPrefs.GetInt ("level2") == 1) {
			SceneManager.LoadScene (3);
		}
	}

	public void purchasecomplete (int amount) {
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + amount);
		showcoins ();
	}

	void showcoins () {
		coinstext.text = PlayerPrefs.GetInt ("Coins").ToString ();
	}
}
