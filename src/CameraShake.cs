/*
 * Shakes the object's local position and rotation around the pose captured in Start, for a short
 * burst after each Shake call.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private float Shakeintensity = 0.1f;
	/// <summary>
	/// Intensity drops by this much per second, so a 0.1 shake lasts about 2 seconds.
	/// </summary>
	private float Shakedecay = 0.05f;
	
	Vector3 originPosition = Vector3.zero;
	Quaternion originRotation = Quaternion.identity;
	
	float internalShakeIntensity;

	private bool _isShake;

	void Start ()
	{
		originPosition = transform.localPosition;
		originRotation = transform.localRotation;
	}
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Scales the four components to unit length, since the randomly offset rotation below is no
	/// longer a unit quaternion.
	/// </summary>
	void NormalizeQuaternion(ref Quaternion q)
	{ 
		float sum = 0f; 
		for (int i = 0; i < 4; ++i)
			sum += (q[i] * q[i]); 
		
		float magnitudeInverse = 1f / Mathf.Sqrt(sum);
		
		for(int i = 0; i < 4; ++i)
			q[i] *= magnitudeInverse;
	}
	
	void LateUpdate()
	{
		// While time is stopped the shake neither moves nor decays, so it resumes when time runs
		// again.
		if(Time.timeScale != 0)
		{
			if (internalShakeIntensity > 0)
			{
				Vector3 translate = Random.insideUnitSphere * internalShakeIntensity;				
				
				Quaternion rotate = new Quaternion(originRotation.x + Random.Range(-internalShakeIntensity, internalShakeIntensity) * .2f,
				                                   originRotation.y + Random.Range(-internalShakeIntensity, internalShakeIntensity) * .2f,
				                                   originRotation.z + Random.Range(-internalShakeIntensity, internalShakeIntensity) * .2f,
				                                   originRotation.w + Random.Range(-internalShakeIntensity, internalShakeIntensity) * .2f);
				
				transform.localPosition = originPosition + translate;
				NormalizeQuaternion(ref rotate);
				
				transform.localRotation = rotate;
				
				internalShakeIntensity -= Shakedecay * Time.deltaTime;
			}
			else
			{
				// Restores the captured pose once, after the intensity has run out.
				if(_isShake)
				{
					transform.localPosition = originPosition;
					transform.localRotation = originRotation;
					_isShake = false;
				}
			}
		}
	}
	
	public void Shake()
	{
		// Calls while a shake is running are ignored rather than restarting it.
		if(internalShakeIntensity <= 0)
		{
			_isShake = true;
			internalShakeIntensity = Shakeintensity;
		}
	}
}
