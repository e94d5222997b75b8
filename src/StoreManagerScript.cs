using UnityEngine;

public class StoreManagerScript : MonoBehaviour {

	// Raised by the script that saves total_coin; StoreScript's Update then shows the new balance
	// once and lowers it.
	public static bool isOnceUpdateValue;
}
