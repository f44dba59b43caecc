// Stand-in for the BxAds ad service: it shows no ads, and every call does nothing.
public static class BxAds {
	public static bool enabled;

	public static void OnExit () {
	}

	public static void EnterGame () {
	}

	public static void ExitGame () {
	}

	public static void OnLose () {
	}
}
