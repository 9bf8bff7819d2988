/*
 * Builds the level's scene in code and returns references to the parts a host or test drives or
 * reads. Load makes each object through Add, which creates a named GameObject at a position and
 * attaches one component. It then fills the scripts' public fields, often by chained assignment,
 * so that a script and the GameScene hold one shared object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the scene file would load it: every script of src/ on its
/// GameObject with the fields it uses wired. Nothing runs until the engine steps the first frame.
/// </summary>
public class GameScene
{
	public HeliScript heli;
	public Slider throttle;
	public Text speedText, altitudeText, gearText, scoreText, missionText;
	public AudioSource levelFailedSound, levelCompletedSound, milestonePassSound, typeSound;
	public GameObject handBrakeButton, fwdRevButton, indicationPanel, missionPanel;
	public Joystick joystick;
	public MilestoneController[] milestones = new MilestoneController[3];
	public MissionStatement mission;
	public fuelPopUp fuelPopUp;
	public steering wheel;
	public GameObject[] buses = new GameObject[3];
	public Collider landingPoint, brakePoint, water;

	public static GameScene Load()
	{
		GameScene scene = new GameScene();

		// The helicopter stands on the ground, whose top is at y 0.
		scene.heli = Add<HeliScript>("Helicopter");
		GameObject heliObject = scene.heli.gameObject;
		heliObject.tag = "Target";
		// The helicopter's BoxCollider keeps the default size of one unit, so centring it at y 0.5
		// puts its bottom on the ground's top. The ground box is 1 unit tall and centred at y
		// -0.5, so its top lies at exactly y 0.
		heliObject.transform.position = new Vector3(0, 0.5f, 0);
		heliObject.AddComponent<Rigidbody>();
		heliObject.AddComponent<BoxCollider>();
		Add<BoxCollider>("Ground", new Vector3(0, -0.5f, 0)).size = new Vector3(1000, 1, 1000);

		// The on-screen controls: an orthographic camera looking along z at the joystick's knob.
		GameObject cameraObject = Add<Camera>("UI Camera", new Vector3(0, -100, -10)).gameObject;
		// The camera keeps the identity rotation, so it looks along +z from (0, -100, -10). A ray
		// from the screen centre therefore meets the knob's one-unit box at distance 9.5. With
		// orthographicSize 5 on a 480-pixel screen, a pixel is 10/480 world units, so the box is
		// 48 pixels wide.
		scene.joystick = Add<Joystick>("MoveJoystick", new Vector3(0, -100, 0));
		scene.joystick.cameraObject = cameraObject;
		// Physics.Raycast tests only BoxColliders, so without this box no press could reach the
		// knob.
		scene.joystick.gameObject.AddComponent<BoxCollider>();
		Add<accelerometerController>("Accelerometer");

		HeliScript heli = scene.heli;
		heli.HeliObject = new GameObject("HeliObject").transform;
		heli.HeliMesh = new GameObject("HeliMesh").transform;
		// Through the chained assignment the helicopter and the scene share one Slider, so setting
		// scene.throttle.value drives the helicopter; the texts and sounds below are shared the
		// same way.
		heli.accel = scene.throttle = Add<Slider>("Throttle");
		heli.speedText = scene.speedText = Add<Text>("Speed");
		heli.altitudeText = scene.altitudeText = Add<Text>("Altitude");
		heli.fwdRevText = scene.gearText = Add<Text>("Gear");
		scene.gearText.text = "R";
		heli.ExplosionSound = Add<AudioSource>("ExplosionSound");
		heli.levelFailedSound = scene.levelFailedSound = Add<AudioSource>("LevelFailedSound");
		heli.levelCompletedSound = scene.levelCompletedSound = Add<AudioSource>("LevelCompletedSound");
		heli.aeroSound = Add<AudioSource>("AeroSound");
		heli.warningPanel = new GameObject("WarningPanel");
		heli.explosion = new GameObject("Explosion");
		heli.HandBrakeButton = scene.handBrakeButton = new GameObject("HandBrakeButton");
		heli.FwdRevButton = scene.fwdRevButton = new GameObject("FwdRevButton");
		heli.moveJoystickObject = scene.joystick.gameObject;
		heli.warningPanel.SetActive(false);
		heli.explosion.SetActive(false);

		Sprite milestoneSprite = new Sprite(), passedSprite = new Sprite();
		scene.indicationPanel = new GameObject("IndicationPanel");
		scene.indicationPanel.SetActive(false);
		scene.scoreText = Add<Text>("Score");
		scene.milestonePassSound = Add<AudioSource>("MilestonePassSound");
		AudioSource allPassedSound = Add<AudioSource>("AllMilestonesPassedSound");
		for (int i = 0; i < 3; i++)
		{
			// The milestones stand 10 units up, 100 apart along z: i = 0 gives "Milestone1" at (0,
			// 10, 100), and i = 2 gives "Milestone3" at (0, 10, 300).
			MilestoneController milestone = scene.milestones[i] = Add<MilestoneController>("Milestone" + (i + 1), new Vector3(0, 10, 100 * (i + 1)));
			milestone.gameObject.AddComponent<SpriteRenderer>().sprite = milestoneSprite;
			// This is a plain Collider, not a box, so ray casts never hit a milestone; milestones
			// react only to OnTriggerEnter messages sent to them.
			milestone.gameObject.AddComponent<Collider>();
			milestone.mailestoneSprite = milestoneSprite;
			milestone.mailestonePassedSprite = passedSprite;
			milestone.indicationPanel = scene.indicationPanel;
			milestone.scoreText = scene.scoreText;
			milestone.milestonePassSound = scene.milestonePassSound;
			milestone.AllmilestonePassSound = allPassedSound;
		}

		scene.mission = Add<MissionStatement>("MissionStatement");
		scene.mission.statementPanel = scene.missionPanel = new GameObject("MissionPanel");
		scene.mission.textComp = scene.missionText = Add<Text>("MissionText");
		scene.missionText.text = "Fly through the three milestones and land on the helipad.";
		scene.mission.typeSound = scene.typeSound = Add<AudioSource>("TypeSound");

		scene.fuelPopUp = Add<fuelPopUp>("FuelPopUp");

		scene.wheel = Add<steering>("SteeringWheel");
		scene.wheel.orthoCamera = cameraObject.GetComponent<Camera>();
		scene.wheel.text = new Texture2D();
		LevelController level = Add<LevelController>("Level");
		level.bus1 = scene.buses[0] = new GameObject("Bus1");
		level.bus2 = scene.buses[1] = new GameObject("Bus2");
		level.bus3 = scene.buses[2] = new GameObject("Bus3");

		// These colliders have no box; they are reached only through trigger messages that a host
		// sends to the helicopter. The brake point lies 50 units short of the landing point along
		// z.
		scene.landingPoint = Add<Collider>("LandingPoint", new Vector3(0, 0, 400));
		scene.landingPoint.tag = "LandingPoint";
		scene.brakePoint = Add<Collider>("BrakePoint", new Vector3(0, 0, 350));
		scene.brakePoint.tag = "BrakePoint";
		scene.water = Add<Collider>("Daylight Simple Water", new Vector3(0, -1, 0));
		return scene;
	}

	/// <summary>
	/// The GameObject constructor already adds the Transform, so the position can be set before T
	/// is attached; position defaults to the origin.
	/// </summary>
	static T Add<T>(string name, Vector3 position = default) where T : Component, new()
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = position;
		return gameObject.AddComponent<T>();
	}
}
