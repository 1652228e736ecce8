// Stand-in for Unity Ads (an ad service, not rebuilt): every rewarded ad "runs" at once and ends
// as Finished, or with the result a test set.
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
		public static ShowResult resultado = ShowResult.Finished;

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("ad: " + placementId + " ran, " + resultado);
			options.resultCallback(resultado);
		}
	}
}
