/*
 * Turns keyboard, mouse or touch input into a steering wheel angle, total, in degrees, and a steer
 * value of total divided by maxRotation. Update passes steer to VehicleControl.steerAmount every
 * frame. The wheel's rectangle is laid out in an 800x480 reference space scaled to the screen.
 * Pressing and dragging follow the pointer's angle around the wheel centre and add each change to
 * total, which is clamped to ±maxRotation. After release, total eases back to zero, and OnGUI
 * draws the wheel texture rotated by total.
 */
using UnityEngine;
using System;
public class steering : MonoBehaviour {
	public	delegate void RotationHandler(float f);
	public static event RotationHandler onrotated;
	public Camera orthoCamera;
	bool flag;
	private bool isMouseUp;
	Rect steeringRect;
    public Texture2D text;
	private float stx;
	private float sty;
	private Vector2 p1,p2;

	private float angleforwheelrotation,angle2,angle1;
	private float total,prevtotal;
	private bool isClockwise,isPaused;
	private float steer;
	public	GameObject bus;
	private	VehicleControl vehicle;
	public float maxRotation=360f;
	RuntimePlatform Platform;
	/// <summary>
	/// Scales an x value from the 800-wide reference layout to pixels, so 40 on a 1600-wide screen
	/// gives 80.
	/// </summary>
	float getX(float valX)
	{
		return valX / 800.00f * Screen.width;
	}
	float getY(float valY)
	{
		return valY / 480.00f * Screen.height;
	}
	void Pause(bool val)
	{
		isPaused=val;
	}
	// Use this for initialization
	void Start () {
		stx=getX(40);
		sty = getY(330);

		flag = false;
		// Both sides are 120 reference units divided by 0.8, which is 150, scaled by width so the
		// rect stays square. Its y is measured from the top of the screen, as GUI coordinates are.
		steeringRect=new Rect(stx,sty, getX(120)/0.8f, getX(120)/0.8f);
		Platform =	Application.platform;
	}
	RaycastHit hit;
	RaycastHit hit2;
	[HideInInspector]
	private int fingerID;
	void Update()
	{
		// This runs before the pause check, so the vehicle keeps getting the last steer value
		// while paused.
		VehicleControl.steerAmount = getRotation();
		if (isPaused)
		{
			return;
		}
		Ray ray;
		ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
		
		
		
		if (Platform == RuntimePlatform.WindowsEditor || Platform == RuntimePlatform.OSXEditor)
		{
			if(Input.GetAxis("Horizontal")>0)
			{
				isMouseUp=false;
				// In the editor, the horizontal axis adds up to 8 degrees per frame and skips the
				// clamp in OnDrag; getRotation still limits steer.
				total +=Input.GetAxis("Horizontal")*8f;
				steer = total / maxRotation;
			}else if(Input.GetAxis("Horizontal")<0)
			{
				isMouseUp=false;
				total +=Input.GetAxis("Horizontal")*8f;
				steer = total / maxRotation;
			}else if(Input.GetMouseButtonDown (0))
			{
				OnDown(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			}
			if (Input.GetMouseButton (0)) {
				OnDrag(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			} else if (Input.GetMouseButtonUp(0)) {
				OnUp();			
			}
		}else
		{
			// With no touches, release is signalled every frame, which keeps the wheel returning
			// to centre.
			if(Input.touchCount==0)
			{
				OnUp();
			}
			for (int count=0;count<Input.touchCount;count++)
			{
				Touch touch=Input.GetTouch(count);
				ray	=orthoCamera.ScreenPointToRay(touch.position);

                // Only a touch that begins inside the wheel claims it, and its fingerId is stored
                // so drags and releases from other fingers are ignored.
                if (touch.phase == TouchPhase.Began && isInBounds(touch.position))
                { OnDown(touch.position); fingerID = touch.fingerId; }

				else if (touch.phase == TouchPhase.Moved && isInBounds(touch.position) && fingerID == touch.fingerId)
					OnDrag(touch.position);
				else if(touch.phase==TouchPhase.Canceled||touch.phase==TouchPhase.Ended)
				{
					if (touch.fingerId == fingerID)
					{
						OnUp();
						fingerID = -1;
					}
				}
			}
		}
		// Moves total 14 degrees per frame toward zero and snaps to zero once the sign would flip.
		// For example, 20 becomes 6 and then 0.
		if (isMouseUp) {
			if (total > 0) {
				total -= 14f;
				if (total < 0) {
					total=0;
					isMouseUp=false;
				}
				steer = total / maxRotation;
			}else if(total<0)
			{
				total += 14f;
				if(total>0)
				{
					total=0;
					isMouseUp=false;
				}
				steer = total / maxRotation;
			}
		}
	}

	bool isInBounds(Vector2 position)
	{
		// Touch y counts from the bottom but the rect's y counts from the top, so y is flipped
		// before the test.
		Vector2 posn = new Vector2(position.x, Screen.height - position.y);
		return steeringRect.Contains(posn) ;
	}
	void OnDown(Vector2 touch)
	{
		isMouseUp=false;
		p1=touch;
		// The wheel centre is converted to bottom-up screen coordinates to match the pointer
		// positions.
		angle1=GetAngleOfLineBetweenTwoPoints (new Vector2(stx+steeringRect.width/2.0f,Screen.height-sty-steeringRect.height/2.0f),p1);
	}

	void OnDrag(Vector2  touch )
	{
		angle2=GetAngleOfLineBetweenTwoPoints (new Vector2(stx+steeringRect.width/2.0f,Screen.height-sty-steeringRect.height/2.0f),touch);
		if (total > maxRotation)
			total = maxRotation;
		if (total < -maxRotation)
			total = -maxRotation;
		float prev = angle1;
		float curr = angle2;
		if (prev != curr) 
		{
			// Changes are added only when both angles lie on the same side of the x-axis, so a
			// frame that crosses ±180 or 0 adds nothing. For example, going from -30 to -50 adds
			// 20.
			if (prev < 0 && curr < 0) 
			{
				total = total + Mathf.Abs (curr) - Mathf.Abs (prev);
				steer = total / maxRotation;
			}
			if (prev > 0 && curr > 0) 
			{
				total = total + Mathf.Abs (prev) - Mathf.Abs (curr);
				steer =total/maxRotation;

			}
			if (total >= prevtotal) {
				isClockwise = true;
			} 
			else if (total <= prevtotal) {
				isClockwise = false;
			}
			prevtotal = total;
		}
		angle1 = angle2;
		p1=touch;
	}

	void OnUp()
	{
		angle1=angle2;
		isMouseUp=true;
	}
	float GetAngleOfLineBetweenTwoPoints( Vector2 p1,Vector2   p2 )
	{
		float xDiff = p2.x-p1.x;
		float yDiff = p2.y-p1.y;
		// Returns degrees in the range -180 to 180.
		return Mathf.Atan2(yDiff, xDiff) * 180 / Mathf.PI;
	}
	void OnGUI()
	{
		if (transform != null) {
			if (total > maxRotation)
				total = maxRotation;
			if (total < -maxRotation)
				total = -maxRotation;

			GUI.depth=2;
			GUIUtility.RotateAroundPivot(total,new Vector2(stx + steeringRect.width/2,sty + steeringRect.height/2));
			GUI.DrawTexture(steeringRect, text);
		}
	}
	public float getRotation()
	{
		// With the default maxRotation of 360, a total of 180 gives 0.5; the clamp keeps the
		// result within -1 to 1.
		return Mathf.Clamp(steer,-1.0f,1.0f);
	}
}
