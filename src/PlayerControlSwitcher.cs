using UnityEngine;

public class PlayerControlSwitcher : MonoBehaviour {

	public static bool collisionOccurred;
	// The helicopter hands its speed over here when it is switched away.
	public static float heliSpeed;
}
