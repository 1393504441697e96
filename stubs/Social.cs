// Stand-in for Play Games sign-in and Unity's Social API: sign-in succeeds, and a local board keeps each
// board's reported scores; showing the board prints it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public static class PlayGamesPlatform {
		public static void Activate () { }
	}
}

namespace UnityEngine.SocialPlatforms {
	public class LocalUser {
		public bool authenticated;

		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			callback (true);
		}
	}
}

namespace UnityEngine {
	public static class Social {
		public static LocalUser localUser = new LocalUser ();
		public static readonly Dictionary<string, List<long>> board = new ();

		public static void ReportScore (long score, string board, Action<bool> callback) {
			if (!Social.board.ContainsKey (board)) {
				Social.board [board] = new List<long> ();
			}
			Social.board [board].Add (score);
			callback (true);
		}

		public static void ShowLeaderboardUI () {
			foreach (var b in board) {
				Console.WriteLine ("[board] " + b.Key + ": " + string.Join (", ", b.Value));
			}
		}
	}
}
