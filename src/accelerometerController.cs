using UnityEngine;

/// <summary>
/// Keeps the device's tilt, which the flight controller reads when tilt control is on.
/// </summary>
public class accelerometerController : MonoBehaviour {

	public static Vector3 accelero;

	// Update is called once per frame
	void Update () {
		accelero = Input.acceleration;
	}
}
