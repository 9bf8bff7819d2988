/*
 * Checks the game's scripts by their effects. Each test sets the engine's static Input and
 * Application values, or sends trigger and collision messages straight to objects, then advances
 * time with Engine.Step and asserts on the texts, flags and transforms the scene exposes. Frame
 * counts stand for time: 50 frames of 0.02 s make one second. Screen points are pixels of an 800
 * by 480 screen whose centre (400, 240) the UI camera maps onto the joystick's knob.
 */
using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the game's scene afresh and plays it through the engine stand-in's frame loop.</summary>
public class GameTests
{
	readonly GameScene scene;

	/// <summary>
	/// Engine.Reset clears only the engine's statics. The game's own static flags and the chosen
	/// vehicle index are set back here, or an earlier test's crash or completed level would carry
	/// over.
	/// </summary>
	public GameTests()
	{
		Engine.Reset();
		GamePlayValues.isAccelerometerControl = GamePlayValues.isLevelFailed = GamePlayValues.islevelCompleted = false;
		PlayerControlSwitcher.collisionOccurred = FuelController.fuelCollected = false;
		ItemSelectionScript.startCounter = 0;
		scene = GameScene.Load();
	}

	Transform Heli => scene.heli.transform;

	/// <summary>
	/// One step runs every script's Start before flight is allowed and full throttle is set.
	/// </summary>
	void StartFlying(int frames)
	{
		Engine.Step();
		HeliScript.canFly = true;
		scene.throttle.value = 1;
		Engine.Step(frames);
	}

	/// <summary>
	/// The press begins on the knob at the screen centre, and the held mouse moves to (x, y) one
	/// frame later. This takes two frames because a mouse-down is seen only in the frame the button
	/// changes.
	/// </summary>
	void Drag(float x, float y)
	{
		Input.mousePosition = new Vector3(400, 240, 0);
		Input.mouseHeld = true;
		Engine.Step();
		Input.mousePosition = new Vector3(x, y, 0);
		Engine.Step();
	}

	[Fact]
	public void ThrottleEasesThePaceUpAndTheTextsFollow()
	{
		StartFlying(99);
		float lastSpeed = HeliScript.speed;
		Assert.False(scene.heli.GetComponent<Rigidbody>().useGravity);
		Engine.Step();
		Assert.InRange(HeliScript.fwd, 0.3f, 1f);
		// The speed text is the speed rounded to two places, times 30, floored: a speed of 1.234
		// gives 1.23 * 30 = 36.9, shown as "36 kph".
		Assert.Equal(Math.Floor(Math.Round(lastSpeed, 2) * 30) + " kph", scene.speedText.text);
		Assert.Equal("0 m", scene.altitudeText.text);
		Heli.position = new Vector3(0, 5.8f, 0);
		Engine.Step();
		Assert.Equal("5 m", scene.altitudeText.text);

		HeliScript.canFly = false;
		Engine.Step();
		Assert.True(scene.heli.GetComponent<Rigidbody>().useGravity);
		HeliScript.canFly = true;
		scene.throttle.value = 0.1f;
		Engine.Step();
		Assert.True(scene.heli.GetComponent<Rigidbody>().useGravity);
	}

	[Fact]
	public void TheJoystickClimbsDescendsAndTurns()
	{
		StartFlying(200);
		// The mouse ends 144 pixels below the centre, which is 144 * 10/480 = 3 world units, the
		// knob's full radius; pulling back this far climbs.
		Drag(401, 96);
		Engine.Step(50);
		Assert.True(Heli.position.y > 3);

		Input.mousePosition = new Vector3(401, 384, 0);
		Engine.Step();
		float climbed = Heli.position.y;
		// Inside the brake point the height holds, to two decimals, for 20 frames. After leaving
		// it the helicopter sinks to 1 to 2 units above the ground.
		scene.heli.gameObject.SendMessage("OnTriggerEnter", scene.brakePoint);
		Engine.Step(20);
		Assert.Equal(climbed, Heli.position.y, 2);
		scene.heli.gameObject.SendMessage("OnTriggerExit", scene.brakePoint);
		Engine.Step(200);
		Assert.InRange(HeliScript.distanceToGround, 1, 2);

		Input.mousePosition = new Vector3(544, 239, 0);
		Engine.Step(50);
		Assert.InRange(Heli.eulerAngles.y, 1, 90);
	}

	[Fact]
	public void TheTiltClimbsAndTurnsWithTiltControl()
	{
		GamePlayValues.isAccelerometerControl = true;
		StartFlying(200);
		// The accelerometer script copies Input.acceleration each frame. With tilt control on, the
		// helicopter reads that copy: a yaw of 270..359 is a left turn, because eulerAngles wraps
		// into 0..360.
		Input.acceleration = new Vector3(-0.5f, -0.5f, 0);
		Engine.Step(100);
		Assert.True(Heli.position.y > 3);
		Assert.InRange(Heli.eulerAngles.y, 270, 359);
	}

	[Fact]
	public void TheHandBrakeEasesDownAndGroundControlsShowOnlyBelow3mWithGravity()
	{
		StartFlying(100);
		Assert.False(scene.handBrakeButton.activeSelf);
		Assert.False(scene.fwdRevButton.activeSelf);
		float pace = HeliScript.fwd;
		scene.heli.HandBrakePressed();
		Engine.Step(30);
		Assert.True(HeliScript.fwd < pace / 10);
		Assert.True(scene.throttle.value < 0.1f);
		Assert.True(scene.handBrakeButton.activeSelf);
		Assert.True(scene.fwdRevButton.activeSelf);
	}

	[Fact]
	public void ReverseFlipsTheLabelAndMovesBackAtAFifthOfThePace()
	{
		StartFlying(100);
		scene.heli.FwdRevSwitching();
		Assert.Equal("D", scene.gearText.text);
		float z = Heli.position.z;
		Engine.Step();
		// One reverse frame moves z by -speed / 4 * 0.2; at a speed of 8 that is -0.4.
		Assert.Equal(-HeliScript.speed / 4 * 0.2f, Heli.position.z - z, 4);
		scene.heli.FwdRevSwitching();
		Assert.Equal("R", scene.gearText.text);
		Assert.True(HeliScript.forwardDirection);
	}

	[Fact]
	public void ACrashBrakesForTwoSecondsButStreetGrassAndMissilesDoNot()
	{
		StartFlying(100);
		foreach (string tag in new[] { "Street", "Grass" })
			scene.heli.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Road") { tag = tag } });
		scene.heli.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Missile1") });
		float pace = HeliScript.fwd;
		Engine.Step();
		Assert.True(HeliScript.fwd > pace);
		Assert.False(PlayerControlSwitcher.collisionOccurred);

		scene.heli.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Wall") });
		Assert.True(PlayerControlSwitcher.collisionOccurred);
		// The brake lasts 2 s. With the throttle set back to 1, frame 100 after the wall (2.00 s)
		// still slows, and frame 101 (2.02 s) speeds up again.
		Engine.Step(99);
		scene.throttle.value = 1;
		pace = HeliScript.fwd;
		Engine.Step();
		Assert.True(HeliScript.fwd < pace);
		Engine.Step();
		Assert.True(HeliScript.fwd > pace);
	}

	[Fact]
	public void TheWaterFailsTheLevelAfterASecondAndBlocksLanding()
	{
		StartFlying(10);
		scene.heli.gameObject.SendMessage("OnTriggerEnter", scene.water);
		Assert.True(scene.levelFailedSound.isPlaying);
		scene.heli.gameObject.SendMessage("OnTriggerEnter", scene.landingPoint);
		// Stepping 49 frames and then 2 checks either side of the one-second mark without
		// depending on float timing exactly at frame 50.
		Engine.Step(49);
		Assert.False(GamePlayValues.isLevelFailed);
		Engine.Step(2);
		Assert.True(GamePlayValues.isLevelFailed);
		Assert.False(scene.levelCompletedSound.isPlaying);
		Assert.False(GamePlayValues.islevelCompleted);
	}

	[Fact]
	public void LandingCompletesTheLevelAfterASecondAndBlocksFailing()
	{
		StartFlying(10);
		scene.heli.gameObject.SendMessage("OnTriggerEnter", scene.landingPoint);
		Assert.True(scene.levelCompletedSound.isPlaying);
		scene.heli.gameObject.SendMessage("OnTriggerEnter", scene.water);
		Engine.Step(49);
		Assert.False(GamePlayValues.islevelCompleted);
		Engine.Step(2);
		Assert.True(GamePlayValues.islevelCompleted);
		Assert.Equal(0, HeliScript.fwd);
		Assert.False(scene.levelFailedSound.isPlaying);
	}

	[Fact]
	public void SwitchingAwayHandsOverAQuarterOfTheSpeed()
	{
		StartFlying(100);
		float speed = HeliScript.speed;
		// SetActive(false) runs OnDisable at once on the started helicopter script, so the
		// handover shows with no frame stepped.
		scene.heli.gameObject.SetActive(false);
		Assert.Equal(speed / 4, PlayerControlSwitcher.heliSpeed);
		Assert.Equal(0, scene.throttle.value);
	}

	[Fact]
	public void TheJoystickKnobFollowsTheMouseWithinItsRadiusAndRecentres()
	{
		Engine.Step();
		// 288 pixels is 288 * 10/480 = 6 units, clamped to the radius of 3: knob x becomes 3 and
		// GetPosition().x becomes 1.
		Drag(400 + 288, 240);
		Assert.Equal(1, scene.joystick.GetPosition().x, 4);
		Assert.Equal(3, scene.joystick.transform.position.x, 4);
		Input.mouseHeld = false;
		Engine.Step();
		Assert.Equal(0, scene.joystick.GetPosition().magnitude);
	}

	[Fact]
	public void OnAndroidOnlyATouchThatBeganOnTheKnobDrivesIt()
	{
		Application.platform = RuntimePlatform.Android;
		Engine.Step();
		// A touch that began off the knob, at (600, 400), leaves the stick centred however it
		// moves.
		Program.Touch(TouchPhase.Began, 600, 400);
		Program.Touch(TouchPhase.Moved, 650, 400);
		Assert.Equal(0, scene.joystick.GetPosition().magnitude);
		Program.Touch(TouchPhase.Began, 400, 240);
		// 24 pixels is 24 * 10/480 = 0.5 units, a sixth of the radius of 3.
		Program.Touch(TouchPhase.Moved, 424, 240);
		Assert.Equal(0.5f / 3, scene.joystick.GetPosition().x, 4);
		Program.Touch(TouchPhase.Ended, 424, 240);
		Assert.Equal(0, scene.joystick.GetPosition().magnitude);
	}

	[Fact]
	public void DraggingInsideTheWheelSteersClampedAndItSpringsBack()
	{
		Engine.Step();
		// The touch at (600, 100) began outside the wheel and is ignored. The drag from (115, 140)
		// to (165, 125) reads as a 45 degree turn, which is 45/360 of full steer.
		Program.Touch(TouchPhase.Began, 600, 100);
		Program.Touch(TouchPhase.Moved, 650, 50);
		Program.Touch(TouchPhase.Began, 115, 140);
		Program.Touch(TouchPhase.Moved, 165, 125);
		Engine.Step();
		Assert.Equal(45f / 360, VehicleControl.steerAmount, 3);
		// With maxRotation lowered to 10, the larger drag passes the limit, and steerAmount clamps
		// at 1.
		scene.wheel.maxRotation = 10;
		Program.Touch(TouchPhase.Moved, 180, 76);
		Engine.Step();
		Assert.Equal(1, VehicleControl.steerAmount);

		// While paused, the wheel keeps its turn after release; once unpaused, it returns to 0
		// within 5 frames.
		scene.wheel.gameObject.SendMessage("Pause", true);
		Program.Touch(TouchPhase.Ended, 180, 76);
		Input.touches.Clear();
		Engine.Step(5);
		Assert.Equal(1, VehicleControl.steerAmount);
		scene.wheel.gameObject.SendMessage("Pause", false);
		Engine.Step(5);
		Assert.Equal(0, VehicleControl.steerAmount);
	}

	[Fact]
	public void InTheEditorTheArrowKeysTurnTheWheel()
	{
		Application.platform = RuntimePlatform.WindowsEditor;
		Engine.Step();
		Input.axes["Horizontal"] = -1;
		Engine.Step(3);
		Assert.Equal(-16f / 360, VehicleControl.steerAmount, 4);
	}

	[Fact]
	public void OnlyTheSelectedBusIsShown()
	{
		ItemSelectionScript.startCounter = 1;
		Engine.Step();
		Assert.Equal(new[] { false, true, false }, Array.ConvertAll(scene.buses, bus => bus.activeSelf));
	}

	[Fact]
	public void EachMilestoneScoresOnceAndTheThirdShowsTheIndicationPanel()
	{
		Engine.Step();
		Collider heli = scene.heli.GetComponent<BoxCollider>();
		MilestoneController first = scene.milestones[0];
		Sprite unpassed = first.GetComponent<SpriteRenderer>().sprite;
		// A collider other than the helicopter's scores nothing, and entering again 90 frames
		// later scores no second time, so one pass leaves 100.
		first.gameObject.SendMessage("OnTriggerEnter", scene.water);
		first.gameObject.SendMessage("OnTriggerEnter", heli);
		Engine.Step(90);
		first.gameObject.SendMessage("OnTriggerEnter", heli);
		Assert.Equal(100, PlayerPrefs.GetInt("Score"));
		Assert.Equal(first.mailestonePassedSprite, first.GetComponent<SpriteRenderer>().sprite);
		Assert.NotEqual(unpassed, first.mailestonePassedSprite);

		scene.milestones[1].gameObject.SendMessage("OnTriggerEnter", heli);
		scene.milestones[2].gameObject.SendMessage("OnTriggerEnter", heli);
		// The indication panel shows 51 frames after the third pass and hides again 150 frames
		// later.
		Engine.Step(51);
		Assert.Equal("300", scene.scoreText.text);
		Assert.True(scene.indicationPanel.activeSelf);
		Engine.Step(150);
		Assert.False(scene.indicationPanel.activeSelf);
	}

	[Fact]
	public void TheMissionTypesOutWithItsSoundAndFinishHidesIt()
	{
		string message = scene.missionText.text;
		Engine.Step(8);
		Assert.Equal(message.Substring(0, 2), scene.missionText.text);
		Assert.True(scene.typeSound.isPlaying);
		// After the first 8 frames, message.Length * 4 more frames are enough to type the whole
		// text, and the typing sound stops when typing ends.
		Engine.Step(message.Length * 4);
		Assert.Equal(message, scene.missionText.text);
		Assert.False(scene.typeSound.isPlaying);

		scene.typeSound.Play();
		scene.mission.Finish();
		Engine.Step();
		Assert.False(scene.missionPanel.activeSelf);
		Assert.False(scene.typeSound.isPlaying);
	}

	[Fact]
	public void RefillResumesTimeCollectsFuelAndClosesThePopUp()
	{
		Engine.Step();
		// Time is paused first so that the check shows Refill restoring timeScale to 1; the pop-up
		// is then destroyed about 1 s later.
		Time.timeScale = 0;
		scene.fuelPopUp.Refill();
		Assert.Equal(1, Time.timeScale);
		Assert.True(FuelController.fuelCollected);
		Assert.True(fuelPopUp.watchedVideo);
		Engine.Step(49);
		Assert.NotNull(Helpers.Find("FuelPopUp", typeof(GameObject)));
		Engine.Step(2);
		Assert.Null(Helpers.Find("FuelPopUp", typeof(GameObject)));
	}

	[Fact]
	public void OKResumesTimeAndClosesThePopUp()
	{
		Engine.Step();
		Time.timeScale = 0;
		scene.fuelPopUp.OK();
		Assert.Equal(1, Time.timeScale);
		Assert.False(FuelController.fuelCollected);
		Engine.Step(51);
		Assert.Null(Helpers.Find("FuelPopUp", typeof(GameObject)));
	}

	[Fact]
	public void HelpersFindInactiveObjectsByName()
	{
		Assert.Same(scene.indicationPanel, Helpers.Find("IndicationPanel", typeof(GameObject)));
		Assert.Null(Helpers.Find("Nowhere", typeof(GameObject)));
		// IndicationPanel is found although inactive. A second Bus1 gives two matches in creation
		// order, and no match gives null rather than an empty array.
		GameObject second = new GameObject("Bus1");
		UnityEngine.Object[] found = Helpers.FindMultipleObjects("Bus1", typeof(GameObject));
		Assert.Equal(new UnityEngine.Object[] { scene.buses[0], second }, found);
		Assert.Null(Helpers.FindMultipleObjects("Nowhere", typeof(GameObject)));
	}
}
