/*
 * A static flag shared by every script; the tests show fuelPopUp.Refill setting it to true.
 */
using UnityEngine;

public class FuelController : MonoBehaviour {

	public static bool fuelCollected;
}
