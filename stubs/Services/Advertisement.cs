// Stand-in for the Unity ad service (not rebuilt): initialised for a non-empty app id, every zone
// ready once initialised, each ad shown prints its zone and finishes.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode) { isInitialized = !string.IsNullOrEmpty(appId); }

		public static bool IsReady(string zoneId) { return isInitialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("ad: " + zoneId);
			options.resultCallback(ShowResult.Finished);
		}

		internal static void Reset() { isInitialized = false; }
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult { Failed, Skipped, Finished }
}
