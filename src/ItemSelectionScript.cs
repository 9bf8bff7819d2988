using UnityEngine;

public class ItemSelectionScript : MonoBehaviour {

	// The index of the vehicle chosen to start with.
	public static int startCounter;
}
