// Stand-in for the Google Play Games SDK: scores, steps and progress kept in memory and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		private static PlayGamesPlatform instance;

		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, int> steps = new Dictionary<string, int>();
		public Dictionary<string, double> progress = new Dictionary<string, double>();

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			// Overwrites with the last score, even a lower one; a Play Games leaderboard keeps the
			// best.
			scores[board] = score;
			Debug.Log("PlayGamesPlatform: score " + score + " on " + board);
			if (callback != null) callback(true);
		}

		public void IncrementAchievement (string id, int steps, Action<bool> callback) {
			int old;
			this.steps.TryGetValue(id, out old);
			this.steps[id] = old + steps;
			Debug.Log("PlayGamesPlatform: achievement " + id + " +" + steps);
			if (callback != null) callback(true);
		}

		public void ReportProgress (string id, double progress, Action<bool> callback) {
			this.progress[id] = progress;
			Debug.Log("PlayGamesPlatform: achievement " + id + " progress " + progress);
			if (callback != null) callback(true);
		}

		/// <summary>
		/// Only logs; Play Games opens its leaderboards screen.
		/// </summary>
		public void ShowLeaderboardUI () {
			Debug.Log("PlayGamesPlatform: show leaderboards");
		}

		public void ShowAchievementsUI () {
			Debug.Log("PlayGamesPlatform: show achievements");
		}
	}
}
