/*
 * Drives a player helicopter each physics step: the accel slider sets a target for the forward
 * factor fwd, which eases toward it and moves the body along its local z axis, while joystick or
 * accelerometer input yaws the body, tilts the meshes through iTween and raises or lowers the body
 * once canFly is set. A downward raycast supplies the altitude shown on screen and gates the brake
 * and direction buttons, the descent branch and the bank style. Collisions and triggers set Brake,
 * brakePoint and the level-end flags, and levelEndCount lets only the first of failing or
 * completing run. Several values are static so other scripts can read or set them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeliScript : MonoBehaviour
{

    /// <summary>
    /// Set to false in Start; when true and the slider is above 0.1, gravity is off and the climb
    /// and descent branches can run.
    /// </summary>
    public static bool canFly;
    public Transform HeliObject;

    public Transform HeliMesh;
    public Slider accel;
    public AudioSource ExplosionSound;
    public AudioSource levelFailedSound;
    public AudioSource levelCompletedSound;
    public AudioSource aeroSound;
    public GameObject warningPanel;
    public GameObject moveJoystickObject;
    public GameObject explosion;
    public Text fwdRevText;
    /// <summary>
    /// True moves forward at speed/4 per step; false reverses at a fifth of that and blocks both
    /// climbing and descending.
    /// </summary>
    public static bool forwardDirection;
    public Text altitudeText;
    public Text speedText;
    private Joystick moveJoystick;
    /// <summary>
    /// Holds two meanings within one step: FixedUpdate first turns the previous step's fwd*2 into a
    /// whole kph figure for display, then overwrites it with fwd*2 for movement.
    /// </summary>
    public static float speed;
    private bool grounded;

    /// <summary>
    /// Whole metres above the surface below, floored each step; it keeps its old value when the
    /// downward raycast hits nothing.
    /// </summary>
    public static float distanceToGround;
    private RaycastHit hit;
    /// <summary>
    /// Forward factor that eases toward the slider value; it scales speed, movement, turn rate and
    /// engine pitch, and is forced to 0 after completion.
    /// </summary>
    public static float fwd;
    public GameObject HandBrakeButton;
    public GameObject FwdRevButton;
    /// <summary>
    /// Set by the hand brake, collisions and landing; while true, FixedUpdate eases both fwd and
    /// the slider toward 0.
    /// </summary>
    bool Brake;
    /// <summary>
    /// True while inside a BrakePoint trigger; it keeps the brake and direction buttons visible
    /// near the ground and blocks the descent branch.
    /// </summary>
    bool brakePoint;
    private float climbRate;
    private int score;
    private int levelNo;
    private bool completed;
    /// <summary>
    /// Movement speed (fwd*2) from the last physics step, read by the landing check.
    /// </summary>
    private float sp;
    /// <summary>
    /// Scales how fast fwd closes on 1: at slider 1 and a 0.02 s step the lerp factor is 1*0.02*0.2
    /// = 0.004, so fwd 0.5 becomes 0.502.
    /// </summary>
    private float accelerationRate = 0.2f;
    /// <summary>
    /// Counts level endings; the first failure or completion raises it to 1.
    /// </summary>
    private int levelEndCount;


    private void OnEnable()
    {
        // Resets the throttle slider whenever the component is enabled, as OnDisable also does.
        accel.value = 0;
    }

    // Use this for initialization
    void Start()
    {
        grounded = false;
        speed = 0;
        fwd = 0;
        // Sets time back to normal speed; physics steps and the WaitForSeconds coroutines here
        // depend on it.
        Time.timeScale = 1;
        moveJoystick = moveJoystickObject.GetComponent<Joystick>();
        forwardDirection = true;
        aeroSound.Play();
        canFly = false;
        completed = false;
    }

    void FixedUpdate()
    {

        // Gravity stays on with the slider at or below 0.1 or while canFly is false; it turns off
        // only with the slider above 0.1 and canFly true, which lets the body hold its height.
        if (accel.value <= 0.1f)
        {
            GetComponent<Rigidbody>().useGravity = true;
        }
        else
        {
            if (canFly)
            {
                GetComponent<Rigidbody>().useGravity = false;
            }
            else
            {
                GetComponent<Rigidbody>().useGravity = true;
            }
        }

        if (!completed)
        {
            // fwd lerps toward 1, not toward the slider, so it can pass the slider value; the next
            // branch then eases it back toward 0.
            if (fwd < accel.value && !Brake)
            {
                fwd = Mathf.Lerp(fwd, 1, accel.value * Time.deltaTime * accelerationRate);
                // While accelerating, the buttons are hidden unless the helicopter is inside a
                // brake point at 1 m or lower.
                if (!brakePoint || distanceToGround > 1f)
                {
                    FwdRevButton.SetActive(false);
                    HandBrakeButton.SetActive(false);
                }
            }
            else if (!Brake)
            {
                FwdRevButton.SetActive(false);
                HandBrakeButton.SetActive(false);
                // When fwd exceeds the slider it decays toward 0 by a factor of dt per step; equal
                // values leave it unchanged.
                if (fwd > accel.value)
                {

                    fwd = Mathf.Lerp(fwd, 0, Time.deltaTime);	
                }
            }
            // Runs after the branches above, so with gravity on and under 3 m the buttons reappear
            // even if they were just hidden; distanceToGround is still last step's value because
            // the raycast comes later.
            if (GetComponent<Rigidbody>().useGravity & distanceToGround < 3f)
            {
                FwdRevButton.SetActive(true);
                HandBrakeButton.SetActive(true);
            }

            if (Brake)
            {
                fwd = Mathf.Lerp(fwd, 0, Time.deltaTime * 5f);
                accel.value = Mathf.Lerp(accel.value, 0, Time.deltaTime * 5f);
                // Brake clears itself here only once fwd is exactly 0; otherwise a release or
                // WaitCollision clears it.
                if (fwd == 0)
                {
                    Brake = false;
                }
            }
        }
        else
        {
            // After completion fwd is held at 0, so speed, movement and engine pitch all drop to
            // zero.
            fwd = 0;
        }

        // Casts straight down from the pivot; with no hit, distanceToGround and grounded keep
        // their earlier values.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
        {
            Debug.DrawRay(transform.localPosition, hit.point, Color.red);
            distanceToGround = hit.distance;
            distanceToGround -= 0.20999908f;
            grounded = true;
        }


        // Rounding to 2 places and then flooring gives whole metres: a hit 5.87 away becomes 5.66
        // after the offset, then 5.
        distanceToGround = (float)System.Math.Round(distanceToGround, 2);
        distanceToGround = Mathf.Floor(distanceToGround);

        // speed still holds the previous step's fwd*2; the shown value is that times 30, floored,
        // so fwd 0.4 gives 0.8 and then 24 kph.
        speed = (float)System.Math.Round(speed, 2);
        speed *= 30;
        speed = Mathf.Floor(speed);
        speedText.text = speed.ToString() + " kph";

        altitudeText.text = distanceToGround.ToString() + " m";

        // The absolute values serve only to test that both axes are nonzero; the steering below
        // reads the signed joystick values.
        Vector2 input = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));


        // Steering and climbing run only when both tilt axes, or both joystick axes, are nonzero;
        // a push exactly along one axis counts as no input.
        if ((accelerometerController.accelero.x != 0 && accelerometerController.accelero.y != 0) || (input.x != 0 && input.y != 0))
        {

            // Turning needs fwd above 0.1, which also bounds the division by fwd in the yaw rate.
            if ((accelerometerController.accelero.x < -0.1f || moveJoystick.GetPosition().x < -0.1f) && fwd > 0.1f)
            {
                Debug.Log("left");
                // Above 10 m the mesh banks on its local z axis; lower down it yaws slightly
                // instead.
                if (distanceToGround > 10)
                {
                    iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z",10,"time",4,"easetype",iTween.EaseType.easeOutExpo,"islocal",true));        
                }
                else
                {
                    iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("y",-5,"time",4,"easetype",iTween.EaseType.easeOutExpo,"islocal",true));        

                }
                if (GamePlayValues.isAccelerometerControl)
                {
                    // Yaw per step is 10*x/fwd scaled by dt, so slower flight turns more sharply:
                    // x -0.5, fwd 0.5 and dt 0.02 give -0.2 degrees.
                    transform.Rotate(0, Mathf.Lerp(0, 10f * accelerometerController.accelero.x / fwd, Time.deltaTime), 0);
                    Debug.Log("its working");
                }
                else
                {
                    // The joystick path uses half the gain of the tilt path.
                    transform.Rotate(0, Mathf.Lerp(0, 5f * moveJoystick.GetPosition().x / fwd, Time.deltaTime), 0);
                }
            }
            else if ((accelerometerController.accelero.x > 0.1f || moveJoystick.GetPosition().x > 0.1f) && fwd > 0.1f)
            {
                Debug.Log("right");
                if (distanceToGround > 10)
                {
                    iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z",-10,"time",4,"easetype",iTween.EaseType.easeOutExpo,"islocal",true)); 

                }
                else
                {
                    iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("y",5,"time",4,"easetype",iTween.EaseType.easeOutExpo,"islocal",true));        

                }

                if (GamePlayValues.isAccelerometerControl)
                {
                    transform.Rotate(0, Mathf.Lerp(0, 10f * accelerometerController.accelero.x / fwd, Time.deltaTime), 0);
                    Debug.Log("its working");
                }
                else
                {
                    transform.Rotate(0, Mathf.Lerp(0, 5f * moveJoystick.GetPosition().x / fwd, Time.deltaTime), 0);
                }
            }
            else
            {
                // With input but no turn, the mesh's z and y angles both ease back to 0.
                iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z",0,"time",4f,"easetype",iTween.EaseType.easeOutExpo,"islocal",true)); 
                iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("y",0,"time",4f,"easetype",iTween.EaseType.easeOutExpo,"islocal",true));        
            }
            // A forward push (positive y) descends only when flying forward, above 1 m and outside
            // a brake point.
            if (canFly && (accelerometerController.accelero.y > 0.2f || moveJoystick.GetPosition().y > 0.2f) && distanceToGround > 1 && !brakePoint && forwardDirection)
            {
                Debug.Log("landing");

                if (distanceToGround > 0)
                {
                    iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x",20,"time",2f,"easetype",iTween.EaseType.easeInOutQuad,"islocal",true));

                }
                else
                {
                    iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z",0,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true));  
                    iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x",0,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true));
                }


                if (GamePlayValues.isAccelerometerControl)
                {
                    // With tilt control the target is the negated tilt y, so the same tilt picks
                    // the branch and sets the rate.
                    climbRate = Mathf.Lerp(climbRate, -accelerometerController.accelero.y, Time.deltaTime);
                }
                else
                {
                    // climbRate eases toward -1, so the descent per step builds up gradually toward
                    // 1/6 unit.
                    climbRate = Mathf.Lerp(climbRate, -1f, Time.deltaTime);
                }
                // Moves along local y by climbRate/6 each physics step, without scaling by dt.
                transform.Translate(0, climbRate / 6, 0);     
            }
            else if (canFly && (accelerometerController.accelero.y < -0.1f || moveJoystick.GetPosition().y < -0.1f) && (distanceToGround > 1 || speed > 30) && forwardDirection == true && accel.value != 0)
            {
                Debug.Log("moving up");

                // Pitches the whole body nose up by 20 degrees over 2 s.
                iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x",-20,"time",2f,"easetype",iTween.EaseType.easeInOutQuad,"islocal",true));

                if (GamePlayValues.isAccelerometerControl)
                {
                    climbRate = Mathf.Lerp(climbRate, -accelerometerController.accelero.y, Time.deltaTime);
                }
                else
                {
                    climbRate = Mathf.Lerp(climbRate, 1f, Time.deltaTime);
                }
                transform.Translate(0, climbRate / 6, 0);     
            }
            else
            {
                // With no vertical input the body's pitch eases back to level.
                iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x",0,"time",2f,"easetype",iTween.EaseType.easeInOutQuad,"islocal",true));
            }
        }
        else
        {
            // With no stick or tilt input both the bank and the pitch return to 0.
            iTween.RotateTo(HeliMesh.gameObject, iTween.Hash("z",0,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true)); 
            iTween.RotateTo(HeliObject.gameObject, iTween.Hash("x",0,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true));
        }
        // speed now becomes the movement value; the kph label was already computed from the
        // earlier value.
        speed = fwd * 2;
        if (forwardDirection == true)
        {
            // Forward moves speed/4 per step, so fwd 1 gives 0.5 units; reverse moves a fifth as
            // far, 0.1 units.
            transform.Translate(0, 0, speed / 4);
        }
        else
        {
            transform.Translate(0, 0, -speed / 4 * .2f);
        }
			
        // Engine pitch follows fwd, so at rest the sound pitch is 0.
        aeroSound.pitch = fwd;
        sp = speed;

    }

    /// <summary>
    /// Sets the flag FixedUpdate reads to ease fwd and the slider to 0.
    /// </summary>
    public void HandBrakePressed()
    {
        Brake = true;
    }
    public void HandBrakeReleased()
    {
        Brake = false;
    }

    void OnCollisionEnter(Collision other)
    {
        // Streets, grass and objects whose names start with Missile are ignored; any other hit
        // brakes for 2 s and tells PlayerControlSwitcher a collision happened.
        if (!other.gameObject.CompareTag("Street") && other.gameObject.tag != "Grass"  && !other.gameObject.name.StartsWith("Missile"))
        {
            foreach (ContactPoint contact in other.contacts)
            {	
                print(contact.thisCollider.name + " hits " + contact.otherCollider.name);	
                Debug.DrawRay(contact.point, contact.normal, Color.white);
            }
            // Trims the slider one step toward 0; the Brake flag lowers it further over the
            // following steps.
            accel.value = Mathf.Lerp(accel.value, 0, Time.deltaTime);
            Brake = true;
            StartCoroutine("WaitCollision");
            PlayerControlSwitcher.collisionOccurred = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Triigered." + "GameObject Enter: " + other.gameObject.name);
        // levelEndCount is shared with Complete, so whichever of failing or completing fires first
        // blocks the other and any repeat.
        if (other.gameObject.name == "Daylight Simple Water" && levelEndCount == 0)
        {
            StartCoroutine("LevelFailed");
            levelEndCount++;
        }
		// Entering a BrakePoint sets brakePoint; OnTriggerExit clears it.
		if (other.gameObject.tag == "BrakePoint")
        {
            brakePoint = true;
        }

        // A landing counts only below 50 kph; sp holds fwd*2, which shows as sp*30 kph.
        if (other.gameObject.tag == "LandingPoint" && sp * 30 < 50f)
        {	
            Brake = true;

            levelNo = PlayerPrefs.GetInt("levelNumber");
            Complete();
        }
    }

	/// <summary>
	/// Plays the success sound and starts LevelCompleted only if no level end has fired yet.
	/// </summary>
	void Complete(){
		if (levelEndCount == 0) {
			levelCompletedSound.Play ();
			speed = 0;
			Debug.Log ("completed");
			StartCoroutine ("LevelCompleted");
			levelEndCount++;
		}
	}

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "BrakePoint")
        {
            brakePoint = false;
        }
    }

    /// <summary>
    /// Clears Brake 2 s after a collision; a hand brake release or fwd reaching 0 can clear it
    /// sooner.
    /// </summary>
    IEnumerator WaitCollision()
    {
        yield return new WaitForSeconds(2f);
        Brake = false;
    }

    /// <summary>
    /// Plays the failure sound, then after 1 s raises the shared failed flag.
    /// </summary>
    IEnumerator LevelFailed()
    {
        levelFailedSound.Play();
        yield return new WaitForSeconds(1f);
        	GamePlayValues.isLevelFailed = true;
    }

    /// <summary>
    /// After 1 s sets completed, which holds fwd at 0, and raises the shared completed flag.
    /// </summary>
    IEnumerator LevelCompleted()
    {
        yield return new WaitForSeconds(1f);
		completed = true;
		GamePlayValues.islevelCompleted = true;
    }

    /// <summary>
    /// Flips the direction; the label reads R while forward and D while reversed.
    /// </summary>
    public void FwdRevSwitching()
    {
        forwardDirection = !forwardDirection;
        if (forwardDirection)
        {
            fwdRevText.text = "R";
        }
        else
        {
            fwdRevText.text = "D";
        }
    }

    /// <summary>
    /// Shows the warning panel 1 s after starting, for 3 s.
    /// </summary>
    IEnumerator ShowIndication()
    {
        yield return new WaitForSeconds(1f);
        warningPanel.SetActive(true);
        yield return new WaitForSeconds(3f);
        warningPanel.SetActive(false);
    }
    void OnDisable()
    {
        accel.value = 0;
		// speed holds fwd*2 after FixedUpdate, so speed/4 is the per-step forward distance handed
		// on when the helicopter is disabled.
		PlayerControlSwitcher.heliSpeed = speed/4;
    }
}
