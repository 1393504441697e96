/*
 * Signs in to Google Play Games and posts the PlayerPrefs Score to the leaderboard_id board.
 * leader_score caches the last score posted, so only a higher Score is reported. It is updated
 * only in a successful callback, so a failed post is tried again on the next call.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Leaderboard : MonoBehaviour {
	public static Leaderboard instance;
	void Awake () {
		instance = this;
		// Errors from activation and silent sign-in are caught and ignored, leaving the player
		// signed out.
		try {
			PlayGamesPlatform.Activate ();
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
					}
				});
			}
		} catch (System.Exception) { }
		if (!PlayerPrefs.HasKey ("leader_score")) {
			PlayerPrefs.SetInt ("leader_score", 0);
		}

	}

	public void directscorepost () {
		if (PlayerPrefs.GetInt ("Score") > PlayerPrefs.GetInt ("leader_score") && Social.localUser.authenticated) {
			Social.ReportScore (PlayerPrefs.GetInt ("Score"), leaderboard_id, (bool s) => {
				if (s) {
					PlayerPrefs.SetInt ("leader_score", PlayerPrefs.GetInt ("Score"));
					Firebase.Analytics.FirebaseAnalytics.LogEvent ("boardopen_direct", "boardopen", 1);
				}
			});
		}
	}
	public string leaderboard_id;


	public void ShowLeaderBoard () {
		// There are four paths. A higher score is posted, after signing in if needed, and the
		// board opens only if the post succeeds; otherwise the board opens directly, again after
		// sign-in if needed.
		if (PlayerPrefs.GetInt ("Score") > PlayerPrefs.GetInt ("leader_score")) {
			if (Social.localUser.authenticated) {
				Social.ReportScore (PlayerPrefs.GetInt ("Score"), leaderboard_id, (bool s) => {
					if (s) {
						PlayerPrefs.SetInt ("leader_score", PlayerPrefs.GetInt ("Score"));
						Social.ShowLeaderboardUI ();
						Firebase.Analytics.FirebaseAnalytics.LogEvent ("boardopen", "boardopen", 1);
					}
				});
			} else if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
						Social.ReportScore (PlayerPrefs.GetInt ("Score"), leaderboard_id, (bool s) => {
							if (s) {
								PlayerPrefs.SetInt ("leader_score", PlayerPrefs.GetInt ("Score"));
								Social.ShowLeaderboardUI ();
								Firebase.Analytics.FirebaseAnalytics.LogEvent ("boardopen", "boardopen", 1);
							}
						});
					}
				});
			}
		} else if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("boardopen", "boardopen", 1);
		} else if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ShowLeaderboardUI ();
					Firebase.Analytics.FirebaseAnalytics.LogEvent ("boardopen", "boardopen", 1);
				}
			});
		}
	}
}
