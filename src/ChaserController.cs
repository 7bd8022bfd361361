/*
 * Flies the object forward at a base 100 units/s while turning toward Target, scaling speed by
 * distance. Speed is 1.5x beyond 50 units, 1.1x beyond the current DistanceLimit and 0.9x inside
 * MinDistance. Without boost, DistanceLimit shrinks by the frame time and wraps back to 30 once it
 * falls below MinDistance. With boost it is held at MinDistance+5, which is 15.
 */
using UnityEngine;

public class ChaserController : MonoBehaviour
{
	public GameObject Target = null;

	public float TurnSpeed = 40;

	private float Speed = 100;
	private float MinDistance = 20f;

	private float DistanceLimit = 30f;
	private float MaxDistance = 30f;
	private float ExtraMaxDistance = 50f;

	private float SpeedRatioWhenNearByMinDistance = 0.9f;
	private float SpeedRatioWhenOutOfDistanceLimit = 1.1f;
	private float SpeedRatioWhenOutOfExtraMaxDistance = 1.5f;
	private float LimitElapsedTime = 0.04f;

	private bool IsUsingBoost_ = false;

	public bool IsUsingBoost
	{
		get { return IsUsingBoost_; }
		set
		{
			IsUsingBoost_ = value;
			
			if (IsUsingBoost_)
			{
				MinDistance = 10;
			}
			else
			{
				MinDistance = 20;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		DistanceLimit = MaxDistance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Capping frame time at 0.04 s keeps a long frame from making a large jump.
		float baseElapsedTime = Mathf.Min(Time.deltaTime, LimitElapsedTime);
		float currentSpeed = Speed;

		if (Target != null)
		{
			Vector3 dir = Target.transform.position - gameObject.transform.position;
			dir.Normalize();

			Quaternion lookRotation = Quaternion.FromToRotation(Vector3.forward, dir);
			// TurnSpeed 40 gives a blend of 2 per second, capped at 1 so a long frame snaps
			// straight onto the target.
			Quaternion rotation = Quaternion.Slerp(gameObject.transform.rotation, lookRotation,  Mathf.Min(1f, TurnSpeed / 20f * Time.deltaTime));
			gameObject.transform.rotation = rotation;

			if (IsUsingBoost)
			{
				DistanceLimit = MinDistance + 5;
			}
			else
			{
				DistanceLimit -= baseElapsedTime;
				if (DistanceLimit < MinDistance)
				{
					DistanceLimit = MaxDistance;
				}
			}

			float distance = (gameObject.transform.position - Target.transform.position).magnitude;

			if (distance > ExtraMaxDistance)
			{
				currentSpeed *= SpeedRatioWhenOutOfExtraMaxDistance;
			}
			else if (distance > DistanceLimit)
			{
				currentSpeed *= SpeedRatioWhenOutOfDistanceLimit;
			}
			else if (distance < MinDistance)
			{
				currentSpeed *= SpeedRatioWhenNearByMinDistance;
			}
		}

		gameObject.transform.position += gameObject.transform.forward * currentSpeed * baseElapsedTime;
	}
}
