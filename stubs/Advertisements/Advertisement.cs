// Stand-in for Unity Ads (an ad service): always ready; Show only counts the ads, so that the host can say one was shown.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static int shownCount;

		public static bool IsReady(){ return true; }
		public static void Show(){ shownCount++; }
	}
}
