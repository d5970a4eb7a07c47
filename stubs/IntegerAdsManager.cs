// Stand-in for the ad manager, not an ad service: no ad network is reached; it logs what was asked of it.
using UnityEngine;

public class IntegerAdsManager {
	public static IntegerAdsManager Instance = new IntegerAdsManager();

	public void ShowMoreGames() {
		Debug.Log("IntegerAdsManager: the more-games page was asked for");
	}
}
