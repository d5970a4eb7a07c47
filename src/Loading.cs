using UnityEngine;

public class Loading : MonoBehaviour {
	// the level the loading screen goes to next
	public static string levelName;
	public static bool loadNow;
}
