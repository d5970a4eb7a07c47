using UnityEngine;

public class MenuPage : MonoBehaviour {
	// the player's coins
	public static float TotalCoins;
}
