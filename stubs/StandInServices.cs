// Plain stand-in's host switches for the services (Unity Ads, the store): only tests set them.
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static partial class StandIn
	{
		// What a shown ad reports.
		public static ShowResult adResult = ShowResult.Finished;

		// Whether the store reports a purchase paid (it answers declined otherwise).
		public static bool purchasePaid;
	}
}
