/*
 * Moves a reusable bullet straight along its forward axis every physics step and retires it once
 * it has lived longer than LifeTime. The IsUsing property switches between two states: InitBullet
 * re-arms the bullet, and SetUnusingBullet parks it far below the scene with its collider off.
 * While the bullet flies, the trail child is stretched along z to the distance it has travelled,
 * up to a cap.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour {
	/// <summary>
	/// Measured against Age in seconds: with Speed 500 a bullet covers about 500 units before it is
	/// retired.
	/// </summary>
	float LifeTime = 1f;
	float Age;
	float MaxTrailLength = 100f;
	public Transform TrailTransform = null;
	private Rotator _rotator;
	private Vector3 InitialVelocity_ = Vector3.zero;
	public BulletType BulletType;
	// The name BulletManager reads the kinds of bullet by.
	public static class Type { public const global::BulletType Normal = global::BulletType.NORMAL; }
	private bool HasProcessedDamage_;
	private float Speed_ = 500f;
	private int MaxGrenadeDotCount_ = 6;
	private int GrenadeDotDamage_ = 10;
	private float GrenadeDotDuration_ = 3f;
	private float GrenadeDotCycle_ = 1f;
	
	private CapsuleCollider _collider;
	/// <summary>
	/// Caps the length of any single step, so a long frame moves the bullet at most Speed × 0.04,
	/// which is 20 units at 500.
	/// </summary>
	private float LimitElapsedTime = 0.04f;
	private Vector3 _internalVec = new Vector3();
	private bool _isUsing = true;

	public Vector3 InitialVelocity
	{
		get { return InitialVelocity_; }
		set { InitialVelocity_ = value; }
	}
	
	public bool HasProcessedDamage
	{
		get { return HasProcessedDamage_; }
		set { HasProcessedDamage_ = value; }
	}
	
	public float Speed
	{
		get { return Speed_; }
		set { Speed_ = value; }
	}
	
	public int MaxGrenadeDotCount
	{
		get { return MaxGrenadeDotCount_; }
		set { MaxGrenadeDotCount_ = value; }
	}
	
	public int GrenadeDotDamage
	{
		get { return GrenadeDotDamage_; }
		set { GrenadeDotDamage_ = value; }
	}
	
	public float GrenadeDotDuration
	{
		get { return GrenadeDotDuration_; }
		set { GrenadeDotDuration_ = value; }
	}
	
	public float GrenadeDotCycle
	{
		get { return GrenadeDotCycle_; }
		set { GrenadeDotCycle_ = value; }
	}
	
	public bool IsUsing
	{
		get { return _isUsing; }
		set
		{
			// Assigning the value it already holds does nothing, so a bullet that is already
			// parked is not parked a second time.
			if(value != _isUsing)
			{
				_isUsing = value;
				if(_isUsing)
				{
					this.InitBullet();
				}
				else
				{
					this.SetUnusingBullet();
				}
			}
		}
	}
	
	void Start ()
	{
		_collider = this.GetComponent<CapsuleCollider>();
		// _collider must be fetched first because InitBullet enables it. _rotator is still null
		// during this call, so the trail is only reset when the bullet is reused later.
		this.InitBullet();
		if (this.TrailTransform != null) {
			_rotator = this.TrailTransform.gameObject.GetComponent<Rotator>();
		}
	}
	
	void FixedUpdate()
	{
		if(GameManager.Instance == null)
		{
			return;
		}

		if(!_isUsing)
		{
			return;
		}

		// Movement uses the clamped step, but Age grows by the full deltaTime. A slow frame
		// therefore still counts toward LifeTime.
		float useElapsedTime = Mathf.Min(Time.deltaTime, LimitElapsedTime);
		
		_internalVec = this.gameObject.transform.forward * Speed;
		this.gameObject.transform.position += _internalVec * useElapsedTime;
		Age += Time.deltaTime;
		if (Age > LifeTime) {
			// Only bullets tagged "Bullet" that time out are counted as misses.
			if(this.gameObject.tag == "Bullet")
			{
				GameManager.Instance.PlayerMissCount++;
			}
			this.IsUsing = false;
		}
		if(this.TrailTransform != null)
		{
			float parentZ = 1f;
			if(this.TrailTransform.parent)
			{
				float dummy = this.TrailTransform.parent.lossyScale.z;
				// Dividing by the parent's world z scale keeps the trail's world length
				// independent of that scale. A zero scale is replaced by 0.001 to avoid dividing
				// by zero.
				dummy = (dummy == 0f)? 0.001f : dummy;
				parentZ = 1f/dummy;
			}
			Vector3 scale = this.TrailTransform.localScale;
			// For example, at Age 0.1 and Speed 500 the trail is 50 units long, and it stays at
			// 100 from Age 0.2 on.
			scale.z = parentZ * Mathf.Min(Age * Speed, MaxTrailLength);
			this.TrailTransform.localScale = scale;
		}
	}
	
	
	private void InitBullet()
	{
		Age = 0f;
		
		HasProcessedDamage = false;
		if (_rotator != null) {
			Vector3 scale = this.TrailTransform.localScale;
			scale.z = 0.01f;
			this.TrailTransform.localScale = scale;
			
			_rotator.enabled = true;
		}
		_collider.enabled = true;
		
		float useElapsedTime = Mathf.Min(Time.deltaTime, LimitElapsedTime);
		
		_internalVec = this.gameObject.transform.forward * Speed;
		// Besides resetting state, the bullet is advanced one step straight away, starting it
		// slightly ahead of its spawn point.
		this.gameObject.transform.position += _internalVec * useElapsedTime;
	}
	
	private void SetUnusingBullet()
	{
		Age = 0f;
		
		// Marking damage as already processed and disabling the collider keeps a parked bullet
		// from registering hits.
		HasProcessedDamage = true;
		_collider.enabled = false;
		
		this.gameObject.transform.position = new Vector3(0f, -10000f, 0f);
		
		if (_rotator != null) {
			_rotator.enabled = false;
		}
	}
}
