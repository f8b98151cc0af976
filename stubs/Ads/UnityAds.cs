// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready, a shown ad finishes at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized;
		public static string gameId = "UNITY_ADS_GAME_ID";

		public static void Initialize(string gameId)
		{
			isInitialized = true;
			Host.Write("UnityAds: initialized " + gameId);
		}

		public static bool IsReady() => true;
		public static bool IsReady(string placementId) => true;

		public static void Show() => Show("video", null);

		public static void Show(string placementId, ShowOptions options)
		{
			Host.Write("UnityAds: show " + placementId + " -> Finished");
			// Never gives Skipped or Failed, as the real service can.
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
