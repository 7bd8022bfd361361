/*
 * Moves the object forward at 100 units/s while turning about a random axis, which is replaced
 * every TurnCycleTime*TurnCycleTimeRatio seconds. Each frame it also eases its up vector toward
 * world up and can add a roll. SetMovementDown cuts turn speed by a fraction for a set time.
 * RotationAxis and TurnSpeed are read by AirCraftCollider to spin falling pieces.
 */
using UnityEngine;

public class DodgerControl : MonoBehaviour
{
	public bool IsUsingRollTurnDodge = false;
	private Vector3 RotationAxis_;
	public Vector3 RotationAxis
	{
		get { return RotationAxis_; }
	}
	public float TurnSpeed = 40;

	public float TurnCycleTime = 3f;
	private float ElapsedTurnCycleTime = 0f;
	public float TurnCycleTimeRatio = 1f;
	private float LimitElapsedTime = 0.04f;

	public float RollTurnPower = 200;

	private float MovementDown = 0f;
	private float MovementDownDuration = 0f;

	private float Speed = 100;

	// Use this for initialization
	void Start ()
	{
		// Starting 0.1 s short of a full cycle makes the first axis get picked almost immediately.
		ElapsedTurnCycleTime = TurnCycleTime - 0.1f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float baseElapsedTime = Mathf.Min(Time.deltaTime, LimitElapsedTime);
		float horizontalTurnSpeed = TurnSpeed;

		if (MovementDownDuration > 0f)
		{
			MovementDownDuration -= baseElapsedTime;
			// Example: MovementDown 0.25 with TurnSpeed 40 gives 30 degrees per second until the
			// duration runs out.
			horizontalTurnSpeed = (1f - MovementDown) * TurnSpeed;
		}

		ElapsedTurnCycleTime += baseElapsedTime;

		if (ElapsedTurnCycleTime > TurnCycleTime * TurnCycleTimeRatio)
		{
			RotationAxis_.x = Random.Range(-100, 100);
			RotationAxis_.y = Random.Range(-100, 100);
			RotationAxis_.z = Random.Range(-100, 100);
			RotationAxis_.Normalize();
			
			ElapsedTurnCycleTime = 0f;
		}

		gameObject.transform.rotation *= Quaternion.AngleAxis(horizontalTurnSpeed * baseElapsedTime, RotationAxis_);

		Quaternion adjustZRotation = Quaternion.FromToRotation(gameObject.transform.up, Vector3.up);
		// Blends only a fraction (half the frame time) of the correction each frame, so leveling
		// is gradual.
		adjustZRotation = Quaternion.Slerp(Quaternion.identity, adjustZRotation,
		                                   baseElapsedTime * 0.5f);
		
		gameObject.transform.rotation *= adjustZRotation;

		if (IsUsingRollTurnDodge)
		{
			Quaternion rollTurnRotation = Quaternion.AngleAxis(RollTurnPower * baseElapsedTime, Vector3.forward);
			gameObject.transform.rotation *= rollTurnRotation;
		}

		gameObject.transform.position += gameObject.transform.forward * Speed * baseElapsedTime;
	}

	public void SetMovementDown(float movementDown, float movementDownDuration)
	{
		MovementDown = movementDown;
		MovementDownDuration = movementDownDuration;
	}
}
