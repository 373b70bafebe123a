// Stand-in for the Google Play Games plug-in, not the plug-in itself: no games service can be reached, so
// sign-in is refused; the leaderboard and achievement UIs it is asked for are logged and counted.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance;
		public int leaderboardsShown, achievementsShown;

		public ILocalUser localUser => this;

		// Makes Play Games the platform behind Social.
		public static PlayGamesPlatform Activate() {
			Social.Active = Instance = new PlayGamesPlatform();
			Debug.Log("Play Games: activated");
			return Instance;
		}

		public void Authenticate(Action<bool> callback) {
			Debug.Log("Play Games: no games service to sign in to");
			callback(false);
		}

		public void ShowLeaderboardUI() {
			leaderboardsShown++;
			Debug.Log("Play Games: leaderboard UI asked for");
		}

		public void ShowAchievementsUI() {
			achievementsShown++;
			Debug.Log("Play Games: achievements UI asked for");
		}
	}
}
