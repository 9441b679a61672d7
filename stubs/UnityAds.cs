// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is shown; Show counts the calls in ShowCount and hands
// resultCallback the result the host set in HostResult (Skipped unless a test sets it); IsReady answers HostReady
// once initialised.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static ShowResult HostResult = ShowResult.Skipped;
		public static bool HostReady = true;
		public static int ShowCount;

		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized && HostReady;
		}

		public static void Show()
		{
			ShowCount++;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowCount++;
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(HostResult);
		}
	}
}
