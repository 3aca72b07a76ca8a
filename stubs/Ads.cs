// Stand-ins for the ad services, not the services themselves: they record that they were called
// and with what, show nothing and reach no network.
public static class AdNetwork {
	public static bool loaded;
	public static void loadAdNetwork() => loaded = true;
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static string gameId;
		public static bool testMode;
		public static void Initialize(string gameId, bool testMode) {
			Advertisement.gameId = gameId;
			Advertisement.testMode = testMode;
		}
	}
}
