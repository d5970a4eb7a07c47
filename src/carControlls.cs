using UnityEngine;

public class carControlls : MonoBehaviour {
	public static carControlls mee = null;
	// coins earned in the race
	public int levelScore;
	// whole km
	public int LevelDistance;
	public int CloseOverTakes;
	void Awake () {
		mee = this;
	}
}
