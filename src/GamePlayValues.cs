using UnityEngine;

/// <summary>
/// Settings and results of the level in play, shared by its scripts.
/// </summary>
public class GamePlayValues {

	public static bool isAccelerometerControl;
	public static bool isLevelFailed;
	public static bool islevelCompleted;
}
