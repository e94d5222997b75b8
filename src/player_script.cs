using UnityEngine;

public class player_script : MonoBehaviour {

	// Set by StoreScript when the player leaves the store: whether hearts are stored.
	public static bool isHeartAdded;
}
