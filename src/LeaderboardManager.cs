using UnityEngine;
using System;

/// <summary>
/// Talks to the leaderboard service: keeps each map's score and rank as the service answers them,
/// reports map scores and achievements, and opens the service's screens.
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
	[Serializable]
	public class MapHighscoreBinding
	{
		public GameManager.MapType mapType;
		public string leaderboardId;
		public int score;
		public int rank;
	}

	public MapHighscoreBinding[] mapHighscores;

	ILeaderboardHandler handler;

	void Awake()
	{
		handler = new LeaderboardServiceHandler();
		handler.Init( this, OnConnection );
	}

	void OnConnection( bool connected )
	{
		Debug.Log( "LeaderboardManager > connected: " + connected );
		if( !connected ) return;

		foreach( MapHighscoreBinding binding in mapHighscores )
		{
			handler.UpdateScoresForMap( binding.leaderboardId );
		}
	}

	/// <summary>
	/// Called back by the service handler with a map's score and rank.
	/// </summary>
	public void OnMapScoreLoaded( string leaderboardId, int score, int rank )
	{
		Debug.Log( "LeaderboardManager > score loaded for " + leaderboardId + ": " + score + ", rank " + rank );
		MapHighscoreBinding binding = Array.Find( mapHighscores, match => match.leaderboardId == leaderboardId );
		if( binding != null )
		{
			binding.score = score;
			binding.rank = rank;
		}
	}

	/// <summary>
	/// Null until the service has ranked the player on that map.
	/// </summary>
	public MapHighscoreBinding GetMapScore( GameManager.MapType mapType )
	{
		return Array.Find( mapHighscores, match => match.mapType == mapType && match.rank > 0 );
	}

	public void ReportMapScore( GameManager.MapType mapType, int score )
	{
		MapHighscoreBinding binding = Array.Find( mapHighscores, match => match.mapType == mapType );
		if( binding == null ) return;

		Debug.Log( "LeaderboardManager > report " + score + " to " + binding.leaderboardId );
		handler.ReportMapScore( binding.leaderboardId, score );
		handler.UpdateScoresForMap( binding.leaderboardId );
	}

	public void ReportAchievementProgress( Achievement achievement )
	{
		handler.ReportAchievementProgress( achievement.id, achievement.progress, achievement.count );
	}

	public void ApplyAchievement( Achievement achievement )
	{
		Debug.Log( "LeaderboardManager > achievement complete: " + achievement.id );
		handler.ApplyAchievement( achievement.id );
	}

	public void ShowLeaderboardUI()
	{
		handler.ShowLeaderboardUI();
	}

	public void ShowAchievementUI()
	{
		handler.ShowAchievementUI();
	}
}
