// Plain stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, and a shown ad
// reports StandIn.adResult (Finished unless a test sets another result).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Ads: " + placementId + " shown: " + StandIn.adResult);
			options.resultCallback?.Invoke(StandIn.adResult);
		}
	}
}
