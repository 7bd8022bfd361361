/*
 * Jitters the object's local position and rotation around the pose captured in Start, on every
 * LateUpdate while IsShaking is set and time is not paused. Each frame replaces the previous
 * offset rather than adding to it, so the object never drifts from its origin.
 */
using UnityEngine;

/// <summary>
/// Ani Mode 전용
/// 영구적으로 흔드는 카메라
/// </summary>

public class PermanantCameraShake : MonoBehaviour {
	
	public Vector3 OriginPosition = Vector3.zero;
    public Quaternion OriginRotation = Quaternion.identity;
    public bool IsShaking = true;
    private float Shakeintensity = 0.005f;
	
	// Use this for initialization
	void Start () {
        OriginPosition = transform.localPosition;
        OriginRotation = transform.localRotation;
		
		IsShaking = true;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(Time.timeScale != 0f && IsShaking)
		{
			Vector3 smp = Random.insideUnitSphere * Shakeintensity;
			transform.localPosition = OriginPosition + smp;
			// Each component moves by at most 0.001 (0.005 × 0.2), so the result is no longer unit
			// length until it is normalized.
			Quaternion temp_q = new Quaternion(OriginRotation.x + Random.Range(-Shakeintensity, Shakeintensity) * .2f,OriginRotation.y + Random.Range(-Shakeintensity, Shakeintensity) * .2f,OriginRotation.z + Random.Range(-Shakeintensity, Shakeintensity) * .2f,OriginRotation.w + Random.Range(-Shakeintensity, Shakeintensity) * .2f);
		
			//쿼터니언 정규화
			NormalizeQuaternion(ref temp_q);
		
		
			transform.localRotation = temp_q;
		}
	}
		
	void NormalizeQuaternion(ref Quaternion q) {
        float sum = 0;
        for (int i = 0; i < 4; ++i)
            sum += q[i] * q[i];
        float magnitudeInverse = 1 / Mathf.Sqrt(sum);
        for (int i = 0; i < 4; ++i)
            q[i] *= magnitudeInverse;
    }
}
