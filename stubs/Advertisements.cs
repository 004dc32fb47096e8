// Stand-in for Unity's ads (UnityEngine.Advertisements): no ad is fetched or shown; it counts the
// ads that were asked for once it is initialized.
namespace UnityEngine.Advertisements;

public static class Advertisement
{
	private static bool _ready;
	public static int shown;

	public static void Initialize(string gameId, bool testMode) => _ready = true;

	public static bool isReady() => _ready;

	public static void Show() => shown++;
}
