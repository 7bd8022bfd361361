using UnityEngine;

public class Propeller : MonoBehaviour
{
	public bool InvertRotation = false;
	private float RotationSpeed = 1000f;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins about local up at 1000 degrees per second; InvertRotation flips the axis for
		// counter-rotating propellers.
		Quaternion rotation = Quaternion.AngleAxis (RotationSpeed * Time.deltaTime, 
		                                            (InvertRotation)?-Vector3.up : Vector3.up);
		gameObject.transform.localRotation = gameObject.transform.localRotation * rotation;
	}
}
