using UnityEngine;

public class camfollow : MonoBehaviour {
	public static camfollow mee = null;
	// true once the race is over
	public bool stopthiscamera;
	// the race time
	public static int displayMinutes;
	public static int displaySeconds;
	void Awake () {
		mee = this;
	}
}
