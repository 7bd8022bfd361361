/*
 * Turns this object smoothly toward Target each frame and shows or hides the gun body on request;
 * the aim body is hidden at start.
 */
using System;

using UnityEngine;

public class Machinegun_profile : MonoBehaviour
{
	// Declare properties.
	public GameObject 	AimBody;
	public GameObject 	GunBody;
	public GameObject LockOnBox;
	public GunFire LeftGunFire;
	public GunFire RightGunFire;
	public GameObject HitEffect;
	public GameObject FlightNoiseSound;
	
	public GameObject Target;
	public float TurnSpeed = 0.01f;			// Turn speed.

	void Start()
	{
		if( AimBody )
		{
			AimBody.SetActive( false );
		}
	}

	void Update()
	{
		if( Target != null )
		{
			// Rotate the gun to face the object.

			Vector3 dif = Target.transform.position - gameObject.transform.position;
			dif.Normalize();
			Quaternion from = Quaternion.FromToRotation( Vector3.forward, dif );
			// The blend factor is TurnSpeed × 100 × frame time, capped at 1. The default 0.01 with
			// 0.02 s frames covers 2% of the remaining angle per frame.
			Quaternion to = Quaternion.Slerp( gameObject.transform.rotation, from, Mathf.Min( 1, TurnSpeed * 100 * Time.deltaTime ) );
			
			gameObject.transform.rotation = to;
		}
	}

	public void ShowGunBody()
	{
		if( GunBody )
		{
			GunBody.SetActive( true );
		}
	}
	
	public void HideGunBody()
	{
		if( GunBody )
		{
			GunBody.SetActive( false );
		}
	}
}
