// Stand-in for the ad service, which is not rebuilt here: it shows no ad, says that one was asked
// for and counts the requests.
using UnityEngine;

public static class AdManager {
	public static int requests;

	public static void showAdMob() {
		requests++;
		Debug.Log("an ad is asked for (none is shown here)");
	}
}
