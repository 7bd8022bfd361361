/*
 * Drives a short-lived camera that follows TargetObject. Each LateUpdate it moves its offset from
 * the target toward a set distance, shakes the target's position and rolls the target along a
 * decaying sine wave. Once Age passes LifeTime it hands control back through GameManager by
 * restoring the control UI and the turret camera, and the turret unless the game is over without a
 * player win. It then destroys its own object.
 */
using UnityEngine;

public class MissileCamera : MonoBehaviour
{
    public GameObject TargetObject;
    public Vector3 TargetPositionOffset = Vector3.zero;
    private float TargetPositionOffsetSpeed = 30f;
    private float TargetDistanceGoal = 40f;
    public float LifeTime = 2.5f;
    private float Age;

    private float TargetPositionShakingIntensity = 0.3f;
    private float TargetRollShakingIntensity = 10.0f;
    private float TargetRollShakingIntensityDecreaseSpeed = 10.0f;
    private float TargetRollShakingPrequency = 20.0f;
    private float TargetRollShakingElapsedTime;
    private float TargetRollShakingPrevValue;

    private void Start()
    {
        Age = 0;
    }

    /// <summary>
    /// Divides the four components by the quaternion's length, so the repeated multiplications on
    /// the target's rotation do not drift away from unit length.
    /// </summary>
    private void NormalizeQuaternion(ref Quaternion q)
    {
        float mag = 0.0f;

        // firstly calculate the magnitude of the quaternion
        for (int i = 0; i < 4; i++)
            mag += q[i] * q[i];

        float invMag = 1.0f / Mathf.Sqrt(mag);

        for (int i = 0; i < 4; i++)
            q[i] = q[i] * invMag;
    }

    private void LateUpdate()
    {
        // While paused, Age and the shake both stop advancing.
        if (Time.timeScale == 0)
            return;

        Age += Time.deltaTime;
        if (Age > LifeTime)
        {
            GameManager.Instance.BattleUI.ShowUserControlUI();
            GameManager.Instance.ShowPlayerTurretCamera();
            if(!GameManager.Instance.IsGameOver() || GameManager.Instance.IsPlayerWinOnBattle)
                GameManager.Instance.ShowPlayerTurret();

            Destroy(gameObject);
        }

        if (TargetObject)
        {
            // The offset moves along or against the target's forward axis at 30 units per second,
            // depending on whether its length is above TargetDistanceGoal.
            if (TargetPositionOffset.magnitude > TargetDistanceGoal)
                TargetPositionOffset += TargetObject.transform.forward * TargetPositionOffsetSpeed * Time.deltaTime;
            else
                TargetPositionOffset -= TargetObject.transform.forward * TargetPositionOffsetSpeed * Time.deltaTime;

            gameObject.transform.position = TargetObject.transform.position + TargetPositionOffset;

            TargetObject.transform.position += Random.insideUnitSphere * TargetPositionShakingIntensity;
            if(TargetRollShakingIntensity > 0.0f)
            {
                TargetRollShakingIntensity -= TargetRollShakingIntensityDecreaseSpeed * Time.deltaTime;
                if (TargetRollShakingIntensity < 0.0f)
                    TargetRollShakingIntensity = 0.0f;
            }

            TargetRollShakingElapsedTime += Time.deltaTime;
            // Intensity starts at 10 degrees and falls by 10 per second, so the roll dies out
            // after one second. Only the change since the previous frame is applied, so the
            // target's own rotation does not accumulate the wave.
            float roll = TargetRollShakingIntensity * Mathf.Sin(TargetRollShakingElapsedTime * TargetRollShakingPrequency);
            float deltaRoll = roll - TargetRollShakingPrevValue;
            Quaternion q = Quaternion.AngleAxis(deltaRoll, Vector3.forward);
            Quaternion targetQ = TargetObject.transform.localRotation;
            targetQ *= q;
            NormalizeQuaternion(ref targetQ);
            TargetObject.transform.localRotation = targetQ;
            TargetRollShakingPrevValue = roll;
        }
    }
}
