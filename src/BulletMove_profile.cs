/*
 * Moves a pooled bullet along its forward axis plus any inherited velocity, and frees it once it
 * has lived one second.
 */
using UnityEngine;

public class BulletMove_profile : MonoBehaviour
{
	public float Speed = 500.0f;
	public Vector3 InitialVelocity = Vector3.zero;
	public Animation TrailAnim;
	public bool HasProcessedDamage = false;
	float LimitElapsedTime = 0.04f;
	
	float Age = 0;
	float LifeTime = 1.0f;
	
	bool _isUsing = true;
	public bool IsUsing {
		get { return _isUsing; }
		set {
			// Acts only when the value changes. Turning on runs InitBullet before the flag is set;
			// turning off parks the bullet afterwards.
			if ( value != _isUsing )
			{
				if ( value ) InitBullet();
				_isUsing = value;
			
				if ( !_isUsing ) SetUnusingBullet();
			}
		}
	}
	
	void Start ()
	{
		InitBullet();
	}
	
	void Update ()
	{
		if ( !_isUsing ) return;
		
		// Movement uses frame time capped at 0.04 s, while Age uses the real frame time. A 0.1 s
		// hitch moves the bullet only 0.04 s worth but ages it 0.1 s.
		float fd = Mathf.Min( Time.deltaTime, LimitElapsedTime );
		
		gameObject.transform.position += ( gameObject.transform.forward * Speed + InitialVelocity ) * fd;
		Age += Time.deltaTime;
		if (Age > LifeTime)
		{
			IsUsing = false;
		}
	}

	void InitBullet()
	{
		Age = 0;
		HasProcessedDamage = false;
		if ( TrailAnim != null ) TrailAnim.Play();

		float fd = Mathf.Min( Time.deltaTime, LimitElapsedTime );
		gameObject.transform.position += gameObject.transform.forward * Speed * fd;
	}
	
	void SetUnusingBullet()
	{
		gameObject.transform.position = new Vector3( 0, -1000, 0 );
		if ( TrailAnim != null ) TrailAnim.Stop();
	}
}
