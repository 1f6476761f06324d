// Stand-in for the leaderboard and achievement service: connects at once and keeps scores and achievements in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LeaderboardServiceHandler : ILeaderboardHandler {
	LeaderboardManager manager;
	readonly Dictionary<string, int> scores = new Dictionary<string, int>();
	readonly Dictionary<string, string> achievements = new Dictionary<string, string>();

	public void Init(LeaderboardManager manager, Action<bool> onConnection) {
		this.manager = manager;
		Debug.Log("LeaderboardServiceHandler > connected");
		if (onConnection != null) onConnection(true);
	}

	/// <summary>Answers at once: the best score reported for the leaderboard with rank 1, or 0 and rank 0 when none.</summary>
	public void UpdateScoresForMap(string leaderboardId) {
		int score;
		bool has = scores.TryGetValue(leaderboardId, out score);
		manager.OnMapScoreLoaded(leaderboardId, score, has ? 1 : 0);
	}

	public void ReportMapScore(string leaderboardId, int score) {
		int best;
		if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
	}

	public void ReportAchievementProgress(string achievementId, int progress, int total) {
		if (achievements.ContainsKey(achievementId) && achievements[achievementId] == "done") return;
		achievements[achievementId] = progress >= total ? "done" : progress + "/" + total;
	}

	public void ApplyAchievement(string achievementId) { achievements[achievementId] = "done"; }

	public void ShowLeaderboardUI() {
		Debug.Log("LeaderboardServiceHandler > leaderboards: " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores.Select(s => s.Key + " " + s.Value + " (rank 1)"))));
	}

	public void ShowAchievementUI() {
		Debug.Log("LeaderboardServiceHandler > achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements.Select(a => a.Key + " " + a.Value))));
	}
}
