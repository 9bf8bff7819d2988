/*
 * Turns a drag on this object into a clamped offset from its rest position, read through
 * GetPosition as a vector of length up to 1. On Android and iOS each touch is checked, and only a
 * touch that began on this object's collider is followed, by its finger id; elsewhere the left
 * mouse button drives the same down, drag and up handlers. The down handler sets the drag plane
 * and grab offset that the drag handler uses.
 */
using UnityEngine;

public class Joystick : MonoBehaviour 
{
		
	private Vector3 oldPosition;
	/// <summary>
	/// Largest distance the knob can move from rest; GetPosition divides by it, so a knob at the
	/// edge reads length 1.
	/// </summary>
	public float radius = 3;
	/// <summary>
	/// -1 means no touch is being followed.
	/// </summary>
	private float fingerId = -1;
	public GameObject cameraObject;
	private Camera _camera;
	float dist;
	private Vector3 v3Offset;
	private Plane plane;
	private float distanceOffset;
	private Ray ray;
	private RaycastHit hit;


	void Start ()
	{
		oldPosition = transform.position;
		_camera = cameraObject.GetComponent<Camera>();

	}


	void Update()
	{

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for (int i = 0; i < Input.touchCount; ++i) 
			{
				ray = _camera.ScreenPointToRay (Input.GetTouch(i).position);
						
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
					if (Physics.Raycast (ray, out hit)) {
						if (hit.collider != null) {
							if (hit.collider.transform == transform) {
								fingerId = Input.GetTouch (i).fingerId;		
								OnMouseDownEvent (Input.GetTouch (i).position);
							}
						}
							
					}
				}

				if(Input.GetTouch(i).phase == TouchPhase.Moved)
				{
					if(Input.GetTouch (i).fingerId == fingerId)
					{
						OnMouseDragEvent(Input.GetTouch(i).position);
					}	
				}		

				if (Input.GetTouch (i).phase == TouchPhase.Ended) {
					if (Input.GetTouch (i).fingerId == fingerId) {
						OnMouseUpEvent (Input.GetTouch (i).position);	
						fingerId = -1;
					}
				}
			}
		}
		else
		{		
						
			// The mouse path does not raycast against the knob, so a left press anywhere starts a
			// drag.
			ray = _camera.ScreenPointToRay(Input.mousePosition);				

			if (Input.GetMouseButtonDown(0))
			{
				OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}

			if (Input.GetMouseButton(0))
			{
				OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}

			if (Input.GetMouseButtonUp(0))
			{
				OnMouseUpEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
		}
	}



	public Vector3 GetPosition()
	{
		// Example: the knob 1.5 units right of rest with radius 3 gives (0.5, 0, 0).
		return (transform.position - oldPosition)/radius;
	}

	void OnMouseDownEvent(Vector2 touch)
	{
		// The plane faces the camera through the knob, so drag points stay in that plane.
		plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
		
		Ray ray = _camera.ScreenPointToRay(touch);
		
		float distance;
		plane.Raycast(ray,out distance);
		
		// Keeps the gap between the knob and the pointer's hit, so the knob does not jump to the
		// pointer.
		v3Offset = transform.position - ray.GetPoint(distance);
			
		transform.position = oldPosition;
	
	}
	
	void OnMouseDragEvent(Vector2 touch)
	{
		Ray ray = _camera.ScreenPointToRay(touch);
		
		float distance;
		plane.Raycast(ray,out distance);
		
		Vector3 pos = ray.GetPoint(distance);
		
		Vector3 newPosition = pos + v3Offset;
		
		Vector3 direction = newPosition - oldPosition;
			
		// ClampMagnitude keeps the knob within radius of rest in any direction.
		transform.position = oldPosition + Vector3.ClampMagnitude(direction, radius);		
	}
	
	void OnMouseUpEvent(Vector2 touch)
	{
		// Releasing snaps the knob back, so GetPosition returns zero.
		transform.position = oldPosition; 
	}




}
