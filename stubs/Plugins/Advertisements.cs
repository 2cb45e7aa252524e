// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which can't be had here. No ad is
// fetched or shown: once initialized an ad is ready, and Show keeps whether it paused the game and
// reports the ad as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; internal set; }

		public static void Initialize(string appId, bool testMode) => isInitialized = true;

		public static bool isReady(string zoneId) => isInitialized;

		/// <summary>Whether the last ad shown paused the game while it played.</summary>
		public static bool pausedGame { get; private set; }

		public static void Show(string zoneId, ShowOptions options)
		{
			pausedGame = options.pause;
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
