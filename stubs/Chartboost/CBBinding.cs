// Stand-in for the Chartboost ad plug-in's CBBinding. The ad service is not rebuilt: no ad is
// ever shown, so the back button is never taken by an ad and no impression is visible.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		/// <summary>What isImpressionVisible answers; false unless a test sets it.</summary>
		public static bool impressionVisible;

		public static void init(string appId, string appSignature) { }
		public static void forceOrientation(ScreenOrientation orientation) { }
		public static bool onBackPressed() { return false; }
		public static void pause(bool paused) { }
		public static void destroy() { }
		public static bool isImpressionVisible() { return impressionVisible; }
	}
}
