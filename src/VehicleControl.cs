using UnityEngine;

public class VehicleControl : MonoBehaviour {

	// The steering wheel's turn, -1..1.
	public static float steerAmount;
}
