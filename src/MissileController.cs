/*
 * Steers its object by device tilt. On each unpaused frame, the change in Input.acceleration since
 * the last frame becomes up/down and left/right angle offsets. The offsets are clamped, decay over
 * time, and are applied in part as an extra local rotation. Start hides the control UI, turret and
 * turret camera, which MissileCamera restores later, and reads the invert settings from
 * GameManager.
 */
using UnityEngine;

public class MissileController : MonoBehaviour
{
    public bool InvertUpDown = false;
    public bool InvertLeftRight = false;

    private Vector3 PrevInputAcceleration;
    private float AccelerationRotateRatio = 100f;
    private float UpDownAngleOffset = 0;
    private float LeftRightAngleOffset = 0;
    public float MaxUpDownAngleOffset = 30f;
    public float MaxLeftRightAngleOffset = 30f;
    private float AimRestoreSpeed = 0.1f;

    private void Start()
    {
        PrevInputAcceleration = Input.acceleration;
        GameManager.Instance.BattleUI.HideUserControlUI();
        GameManager.Instance.HidePlayerTurret();
        GameManager.Instance.HidePlayerTurretCamera();

        InvertUpDown = GameManager.Instance.InvertUpDown;
        InvertLeftRight = GameManager.Instance.InvertLeftRight;
    }

    private void Update()
    {
        if (Time.timeScale > 0)
        {
            UpdateRotateByAimOffset();
        }
        // Refreshed even while paused, so a tilt during a pause does not arrive as one jump
        // afterward.
        PrevInputAcceleration = Input.acceleration;
    }

    private void UpdateRotateByAimOffset()
    {
        // Decays the offsets toward zero; at a frame time of 0.02 the factor is 0.998.
        float factor = 1 - AimRestoreSpeed * Time.deltaTime;
        UpDownAngleOffset *= factor;
        LeftRightAngleOffset *= factor;

        // The up/down sign depends on whether acceleration.z is negative, and flips again when
        // InvertUpDown is set.
        float newInvertUpDown = ((Input.acceleration.z < 0.0f) ? 1.0f : -1.0f) * (InvertUpDown ? -1.0f : 1.0f);
        float newInvertLeftRight = (InvertLeftRight ? -1.0f : 1.0f);
        // A y change of 0.05 times 100 adds 5 degrees before clamping to plus or minus 30.
        UpDownAngleOffset += (Input.acceleration.y - PrevInputAcceleration.y) * AccelerationRotateRatio * newInvertUpDown;
        if (UpDownAngleOffset < -MaxUpDownAngleOffset)
            UpDownAngleOffset = -MaxUpDownAngleOffset;
        if (UpDownAngleOffset > MaxUpDownAngleOffset)
            UpDownAngleOffset = MaxUpDownAngleOffset;
        LeftRightAngleOffset += (Input.acceleration.x - PrevInputAcceleration.x) * AccelerationRotateRatio * newInvertLeftRight;
        if (LeftRightAngleOffset < -MaxLeftRightAngleOffset)
            LeftRightAngleOffset = -MaxLeftRightAngleOffset;
        if (LeftRightAngleOffset > MaxLeftRightAngleOffset)
            LeftRightAngleOffset = MaxLeftRightAngleOffset;
        // Only 6% of each offset is applied, but it builds up in localRotation every frame, so an
        // offset held at 30 degrees turns about 1.8 degrees per frame.
        Quaternion frontOffset = Quaternion.Slerp(Quaternion.identity, Quaternion.AngleAxis(UpDownAngleOffset, Vector3.right), 0.06f);
        Quaternion sideOffset = Quaternion.Slerp(Quaternion.identity, Quaternion.AngleAxis(LeftRightAngleOffset, Vector3.up), 0.06f);

        gameObject.transform.localRotation *= frontOffset * sideOffset;
    }
}
