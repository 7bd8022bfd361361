/*
 * Spins this object about its local up axis while the Fire1 button is held, by 0.2 degrees per
 * pixel of horizontal mouse movement each frame.
 */
using UnityEngine;

public class AircraftRotation : MonoBehaviour
{
	//Rotation Speed
	float RotationSpeed = 0.2f;

	//Drag
	bool IsDragging = false;
	Vector3 PrevMousePosition = Vector3.zero;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			PrevMousePosition = Input.mousePosition;
			IsDragging = true;
		}
		if (Input.GetButtonUp("Fire1"))
		{
			IsDragging = false;
		}
		
		if (IsDragging)
		{
			Vector3 CurMousePosition = Input.mousePosition;
			Vector3 MouseDistance = CurMousePosition - PrevMousePosition;
			
			// Dragging 50 pixels right gives −10 degrees; multiplying on the right turns the
			// object about its own up axis.
			Quaternion R = Quaternion.AngleAxis(-MouseDistance.x * RotationSpeed, Vector3.up);
			
			gameObject.transform.localRotation *= R;
		}
		
		// Refreshed every frame, so each step uses only the movement since the last frame.
		PrevMousePosition = Input.mousePosition;
	}
}
