// Stand-in for the Unity Ads service (UnityEngine.Advertisements): shows nothing and logs what it would show.
// Every ad shown is watched to the end, on the next frame of Host. An empty game id is refused, and then no zone is ever ready.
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
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static bool isShowing { get; private set; }

		internal static void Reset() { isInitialized = isShowing = false; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = !string.IsNullOrEmpty(gameId);
			Debug.Log("Unity Ads: " + (isInitialized ? "initialized " + gameId + (testMode ? " in test mode" : "") : "empty game id refused"));
		}

		public static bool IsReady(string zone = null)
		{
			return isInitialized;
		}

		public static void Show(string zone = null, ShowOptions options = null)
		{
			Debug.Log("Unity Ads: showing " + (zone ?? "the default zone"));
			isShowing = true;
			Host.nextFrame.Add(() => {
				isShowing = false;
				if (options != null && options.resultCallback != null)
					options.resultCallback(ShowResult.Finished);
			});
		}
	}
}
