using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the game's scene and plays one flight as a player would, printing
/// what the screen shows once a second.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScene scene = GameScene.Load();
		Engine.Step();
		// The level allows flight once it has started; no script of src/ sets it.
		HeliScript.canFly = true;
		scene.throttle.value = 1;
		// Press the joystick's knob, at the middle of the screen.
		Input.mousePosition = new Vector3(400, 240, 0);
		Input.mouseHeld = true;
		Engine.Step();
		for (int second = 1; second <= 12; second++)
		{
			switch (second)
			{
				case 1:
					// Pull the stick back and right: climb and turn once fast enough.
					Input.mousePosition = new Vector3(460, 120, 0);
					break;
				case 6:
					// Push it forward to descend towards the landing point.
					Input.mousePosition = new Vector3(401, 400, 0);
					break;
				case 3: case 5: case 7:
					scene.milestones[second / 2 - 1].gameObject.SendMessage("OnTriggerEnter", scene.heli.GetComponent<BoxCollider>());
					break;
				case 9:
					Input.mouseHeld = false;
					scene.heli.gameObject.SendMessage("OnTriggerEnter", scene.landingPoint);
					break;
				case 10:
					// Turn the wheel clockwise by touch, from its top towards its right.
					Touch(TouchPhase.Began, 115, 140);
					Touch(TouchPhase.Moved, 150, 135);
					Touch(TouchPhase.Moved, 175, 110);
					Input.touches[0] = new Touch { fingerId = 1, position = new Vector2(175, 110), phase = TouchPhase.Stationary };
					break;
				case 11:
					Touch(TouchPhase.Ended, 175, 110);
					Input.touches.Clear();
					break;
				case 12:
					scene.fuelPopUp.Refill();
					break;
			}
			Engine.Step(50);
			Console.WriteLine($"{second,2} s  speed {scene.speedText.text,-7} altitude {scene.altitudeText.text,-5} gear {scene.gearText.text}  score {scene.scoreText.text,-4} steer {VehicleControl.steerAmount,5:F2}  mission \"{scene.missionText.text}\"");
		}
		Console.WriteLine("level completed: " + GamePlayValues.islevelCompleted);
		Console.WriteLine("fuel collected: " + FuelController.fuelCollected);
		Console.WriteLine("steer: " + VehicleControl.steerAmount);
		Console.WriteLine("bus shown: " + Array.Find(scene.buses, bus => bus.activeSelf).name);
		Console.WriteLine("fuel pop-up found: " + (Helpers.Find("FuelPopUp", typeof(GameObject)) != null));
	}

	public static void Touch(TouchPhase phase, float x, float y)
	{
		Input.touches.Clear();
		Input.touches.Add(new Touch { fingerId = 1, position = new Vector2(x, y), phase = phase });
		Engine.Step();
	}
}
