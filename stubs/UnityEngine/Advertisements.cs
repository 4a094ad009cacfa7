// Stand-in for Unity's ad service (not Unity's code): there is no ad network here, so the platform
// reports itself unsupported and no ad is ever shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported => false;
		public static void Initialize(string gameId, bool testMode) { }
	}
}
