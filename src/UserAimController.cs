/*
 * Tilts this object's local rotation by pitch and yaw offsets, driven by the change in device
 * acceleration, or by mouse movement in the Windows or macOS editor, on each frame while time
 * runs. The offsets drift toward the Target offsets at AimRestoreSpeed, take the input change, are
 * clamped to the Max limits, and the rotation eases toward them. Previous input is recorded every
 * frame, even while paused, so resuming does not apply motion made during the pause.
 */
using UnityEngine;

public class UserAimController : MonoBehaviour {
	public bool InvertUpDown = false;
	public bool InvertLeftRight = false;
	
	/// <summary>
	/// The Target offsets are the resting angles that the live offsets drift back to.
	/// </summary>
	private float TargetUpDownAngleOffset_ = 0.0f;
	private float TargetLeftRightAngleOffset_ = 0.0f;
	
	private float UpDownAngleOffset_ = 0.0f;
	private float LeftRightAngleOffset_ = 0.0f;

	/// <summary>
	/// Clamp limits in degrees, applied after each input step.
	/// </summary>
	public float MaxUpDownAngleOffset = 30.0f;
	public float MaxLeftRightAngleOffset = 30.0f;
	
	private Vector3 PrevInputAcceleration = new Vector3();
	/// <summary>
	/// Degrees per unit of acceleration change: a 0.05 change on y moves the pitch by 5 degrees.
	/// </summary>
	private float AccelerationRotateRatio = 100.0f;
	
	/// <summary>
	/// Degrees per pixel of mouse movement: 100 pixels moves an offset by 10 degrees.
	/// </summary>
	private float MouseRotateRatio = 0.1f;

	/// <summary>
	/// Fraction per second of the gap to the Target offsets that is closed: at 0.1 and 60 fps,
	/// about 0.0017 per frame.
	/// </summary>
	private float AimRestoreSpeed_ = 0.1f;
	/// <summary>
	/// Slerp factor per second: about 0.05 of the remaining rotation per frame at 60 fps.
	/// </summary>
	private float AimOffsetApplySpeed = 3.0f;

    private Vector3 PrevMousePosition = Vector3.zero;
	
	public float TargetUpDownAngleOffset
	{
		set { TargetUpDownAngleOffset_ = value; }
		get { return TargetUpDownAngleOffset_; }
	}
	
	public float TargetLeftRightAngleOffset
	{
		set { TargetLeftRightAngleOffset_ = value; }
		get { return TargetLeftRightAngleOffset_; }
	}
	
	public float UpDownAngleOffset
	{
		set { UpDownAngleOffset_ = value; }
		get { return UpDownAngleOffset_; }
	}
	
	public float LeftRightAngleOffset
	{
		set { LeftRightAngleOffset_ = value; }
		get { return LeftRightAngleOffset_; }
	}
	
	public float AimRestoreSpeed
	{
		set { AimRestoreSpeed_ = value; }
		get { return AimRestoreSpeed_; }
	}
	
	// Use this for initialization
	void Start () {
		// Seeds the previous readings so the first frame's change is zero instead of a jump from
		// the origin.
		PrevInputAcceleration = Input.acceleration;
        PrevMousePosition = Input.mousePosition;
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.timeScale > 0.0f)
        {
            UpdateRotateByAimOffset();
        }

        PrevInputAcceleration = Input.acceleration;
        PrevMousePosition = Input.mousePosition;
	}

    void UpdateRotateByAimOffset()
    {
        // Restore by Target Offset
        float restoreRatio = Mathf.Min(AimRestoreSpeed * Time.deltaTime, 1.0f);
        // Blends toward the targets by restoreRatio, which is capped at 1 so a long frame lands on
        // the target instead of overshooting.
        UpDownAngleOffset = UpDownAngleOffset * (1.0f - restoreRatio) + TargetUpDownAngleOffset * restoreRatio;
        LeftRightAngleOffset = LeftRightAngleOffset * (1.0f - restoreRatio) + TargetLeftRightAngleOffset * restoreRatio;

        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor ||
            UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
        {
            UpdateRotateByMouseMove();
        }
        else
        {
            UpdateRotateByAcceleration();
        }

        // Pitch turns about x and yaw about y; they are composed as pitch × yaw, and swapping the
        // order changes the result when both are nonzero.
        Quaternion upDownRotation = Quaternion.AngleAxis(UpDownAngleOffset, Vector3.right);
        Quaternion leftRightRotation = Quaternion.AngleAxis(LeftRightAngleOffset, Vector3.up);

        // Quaternion.Slerp clamps its factor to 1, so frames longer than 1/3 s snap straight to
        // the aimed rotation.
        this.gameObject.transform.localRotation = Quaternion.Slerp(this.gameObject.transform.localRotation, upDownRotation * leftRightRotation, AimOffsetApplySpeed * Time.deltaTime);
    }

    void UpdateRotateByAcceleration()
    {
        // Flips the pitch direction with the sign of acceleration.z, then again when InvertUpDown
        // is set.
        float invertUpDownRatio = (Input.acceleration.z < 0.0f ? 1.0f : -1.0f) * (InvertUpDown ? -1.0f : 1.0f);
        float invertLeftRightRatio = (InvertLeftRight ? -1.0f : 1.0f);

        // Only the change since the last frame counts, so holding the device still leaves the
        // offset unchanged.
        UpDownAngleOffset += (Input.acceleration.y - PrevInputAcceleration.y) * AccelerationRotateRatio * invertUpDownRatio;
        if (UpDownAngleOffset < (-MaxUpDownAngleOffset))
        {
            UpDownAngleOffset = (-MaxUpDownAngleOffset);
        }
        if (UpDownAngleOffset > MaxUpDownAngleOffset)
        {
            UpDownAngleOffset = MaxUpDownAngleOffset;
        }

        LeftRightAngleOffset += (Input.acceleration.x - PrevInputAcceleration.x) * AccelerationRotateRatio * invertLeftRightRatio;
        if (LeftRightAngleOffset < (-MaxLeftRightAngleOffset))
        {
            LeftRightAngleOffset = (-MaxLeftRightAngleOffset);
        }
        if (LeftRightAngleOffset > MaxLeftRightAngleOffset)
        {
            LeftRightAngleOffset = MaxLeftRightAngleOffset;
        }
    }

    void UpdateRotateByMouseMove()
    {
        // Input.mousePosition.z is always 0, so the base sign here is -1: moving the mouse up 20
        // pixels lowers UpDownAngleOffset by 2 degrees.
        float invertUpDownRatio = (Input.mousePosition.z < 0.0f ? 1.0f : -1.0f) * (InvertUpDown ? -1.0f : 1.0f);
        float invertLeftRightRatio = (InvertLeftRight ? -1.0f : 1.0f);

        UpDownAngleOffset += (Input.mousePosition.y - PrevMousePosition.y) * MouseRotateRatio * invertUpDownRatio;
        if (UpDownAngleOffset < (-MaxUpDownAngleOffset))
        {
            UpDownAngleOffset = (-MaxUpDownAngleOffset);
        }
        if (UpDownAngleOffset > MaxUpDownAngleOffset)
        {
            UpDownAngleOffset = MaxUpDownAngleOffset;
        }

        // Moving the mouse right 50 pixels raises LeftRightAngleOffset by 5 degrees, or lowers it
        // when inverted, before clamping.
        LeftRightAngleOffset += (Input.mousePosition.x - PrevMousePosition.x) * MouseRotateRatio * invertLeftRightRatio;
        if (LeftRightAngleOffset < (-MaxLeftRightAngleOffset))
        {
            LeftRightAngleOffset = (-MaxLeftRightAngleOffset);
        }
        if (LeftRightAngleOffset > MaxLeftRightAngleOffset)
        {
            LeftRightAngleOffset = MaxLeftRightAngleOffset;
        }
    }
}
