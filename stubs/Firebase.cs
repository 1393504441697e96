// Stand-in for Firebase Analytics: events are kept and printed, nothing is sent.
using System;
using System.Collections.Generic;

namespace Firebase.Analytics {
	public static class FirebaseAnalytics {
		public static readonly List<string> events = new ();

		public static void LogEvent (string name, string parameterName, string parameterValue) {
			events.Add (name + " " + parameterName + "=" + parameterValue);
			Console.WriteLine ("[analytics] " + events [^1]);
		}

		public static void LogEvent (string name, string parameterName, long parameterValue) => LogEvent (name, parameterName, parameterValue.ToString ());
	}
}
