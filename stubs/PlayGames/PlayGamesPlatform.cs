// Stand-in for Google Play Games (GooglePlayGames): once activated it is Social's platform;
// local sign-in succeeds, reported scores are kept, the leaderboard and achievements UI are logged.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

		bool signedIn;
		public readonly List<(string board, long score)> ReportedScores = new List<(string, long)>();

		// Makes this Social's platform; a fresh one (signed out) when another platform was active.
		public static PlayGamesPlatform Activate()
		{
			if (Social.Active != instance) instance = new PlayGamesPlatform();
			Social.Active = instance;
			Host.Write("PlayGames: activated");
			return instance;
		}

		public ILocalUser localUser => this;
		public string id => signedIn ? "player-1" : "";
		public bool authenticated => signedIn;

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			Host.Write("PlayGames: signed in as " + id);
			callback?.Invoke(true);
		}

		public void SignOut()
		{
			signedIn = false;
			Host.Write("PlayGames: signed out");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			ReportedScores.Add((board, score));
			Host.Write("PlayGames: ReportScore " + score + " " + board);
			callback?.Invoke(true);
		}

		public void ShowAchievementsUI() => Host.Write("PlayGames: achievements UI shown");
		public void ShowLeaderboardUI() => Host.Write("PlayGames: leaderboard UI shown");
	}
}
