// Stand-in for UnityEngine (the engine): Social and the UnityEngine.SocialPlatforms interfaces, routed through the active platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	// The default platform: nobody signs in; every call is only logged.
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public string id => "";
		public bool authenticated => false;
		/// <summary>
		/// This stub never signs in and answers false, whereas Unity's built-in Local platform
		/// signs in a made-up local user and answers true.
		/// </summary>
		public void Authenticate(Action<bool> callback) { Host.Write("Social: local platform cannot sign in"); callback?.Invoke(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { Host.Write("Social: ReportScore " + score + " " + board + " (local, not sent)"); callback?.Invoke(false); }
		public void ShowAchievementsUI() => Host.Write("Social: ShowAchievementsUI (local)");
		public void ShowLeaderboardUI() => Host.Write("Social: ShowLeaderboardUI (local)");
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;
		public static ISocialPlatform Active { get => active ??= new Local(); set => active = value; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}
