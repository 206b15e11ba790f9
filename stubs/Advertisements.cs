// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready, and shows no video.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady () {
			return true;
		}

		public static void Show () {
			Debug.Log ("(ad) Unity Ads video");
		}
	}
}
