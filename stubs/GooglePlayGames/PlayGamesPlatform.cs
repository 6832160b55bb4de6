// Stand-in for the sign-in and leaderboard service: the local player signs in at once, scores stay
// in memory and nothing goes over the network.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance { get; private set; }
		const string localPlayer = "you";
		bool signedIn;
		Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate() {
			Instance = new PlayGamesPlatform();
			return Instance;
		}

		public void Authenticate() {
			signedIn = true;
		}

		public void SignOut() {
			signedIn = false;
		}

		public bool IsAuthenticated() {
			return signedIn;
		}

		/// <summary>Keeps the player's best score.</summary>
		public void ReportScore(long score) {
			if(signedIn) {
				scores.TryGetValue(localPlayer, out long best);
				scores[localPlayer] = Math.Max(best, score);
			}
		}

		/// <summary>The local player's rank: 1 + how many held scores are higher.</summary>
		public void LoadRank(Action<int> callback) {
			if(!signedIn) {
				return;
			}
			scores.TryGetValue(localPlayer, out long mine);
			int rank = 1;
			foreach(long score in scores.Values) {
				if(score > mine) {
					rank++;
				}
			}
			callback(rank);
		}

		public void ShowLeaderboardUI() {
			if(!signedIn) {
				return;
			}
			foreach(var pair in scores) {
				Debug.Log("leaderboard: " + pair.Key + " " + pair.Value);
			}
		}
	}
}
