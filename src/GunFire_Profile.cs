/*
 * Drives one gun, spawning a bullet from bulletMan at most once per FireCycle. A player gun turns
 * the Fire1 button into a firing state; an enemy gun fires between StartEnemyFiring and
 * EndEnemyFiring. Each frame the optional heat gauge can stop firing, and the muzzle flash, shell
 * and sound objects and the animator's IsFiring flag follow the result. Player shots count
 * BulletCount down; enemy shots are unlimited. The gun's own movement since the last frame is
 * added to each bullet.
 */
using UnityEngine;

public class GunFire_profile : MonoBehaviour
{
	public bool IsEnemyGunFire = true;
	
	public BulletManager_profile bulletMan;
	public bool IsEnableFire   = true;
	public bool WasFiringAtDisableFireTime = false; // pre fired in disable fire time
	public float FireCycle = 0.1f;
	public HeatGaugeBar HeatGauge;
	public GameObject MuzzleFlashEffect;
	public GameObject EmptyShellEffect;
	public GameObject GunFireSound;
	public GameObject GunAnimationObject;
	Animator GunAnimator;
	
	float ElapsedTimeAfterFire = 0;
	bool IsFiring_ = false;
	public bool IsFiring { get { return IsFiring_; } set { IsFiring_ = value; } }
	
	Vector3 PrevPosition = Vector3.zero;
	float BulletScale = 5;
	int BulletCount_ = 300;
	public int BulletCount { get { return BulletCount_; } set { BulletCount_ = value; } }
	
	bool IsLeftGun_ = true;
	public bool IsLeftGun { get { return IsLeftGun_; } set { IsLeftGun_ = value; } }
	
	UnityEngine.Object BulletResource;
	UnityEngine.Object EnemyBulletResource;

	bool IsEnemyFiring = false;
	public float EnemyFireDelayTime = 0;
	
	public void StartEnemyFiring()
	{
		IsEnemyFiring = true;
	}
	public void EndEnemyFiring()
	{
		IsEnemyFiring = false;
	}
	
	void Awake()
	{
		if (GunFireSound)
		{
			GunFireSound.SetActive(false);
		}
	}
	
	void Start ()
	{
		if ( GunAnimationObject != null ) GunAnimator = GunAnimationObject.GetComponent<Animator>();
		// Starting the timer at a full cycle lets the first shot leave on the first firing frame,
		// with no delay.
		ElapsedTimeAfterFire = FireCycle;
		
		// set bullet resource and scale
		if ( BulletResource == null ) BulletResource = Resources.Load( "Bullet_LV001_profile" );
		// These loads run only while the fields are still null, so a SetBulletLevel call made
		// before Start keeps its choice.
		if ( EnemyBulletResource == null ) EnemyBulletResource = Resources.Load( "EnemyBullet_LV001_profile" );
		
		// hide the muzzle flash and the empty shell effects
		if (MuzzleFlashEffect)
		{
			MuzzleFlashEffect.SetActive(false);
		}
		if (EmptyShellEffect)
		{
			EmptyShellEffect.SetActive(false);
		}
		if (GunFireSound)
		{
			GunFireSound.SetActive(false);
		}
		PrevPosition = gameObject.transform.position;
	}
	
	public void SetBulletLevel(int bulletLevel)
	{
		// reset the bullet resources
		if( ( 0 < bulletLevel ) && ( bulletLevel < 6 ) )
		{
			string bulletPath = "Bullet_LV00";
			// Levels 1 to 5 build the name by suffix, so level 3 gives "Bullet_LV003". These names
			// lack the "_profile" suffix used in Start.
			bulletPath += bulletLevel.ToString();
			
			string enemyBulletPath = "EnemyBullet_LV00";
			enemyBulletPath += bulletLevel.ToString();
			
			BulletResource = Resources.Load( bulletPath );
			EnemyBulletResource = Resources.Load( enemyBulletPath );
		}else{
			// Any level outside 1 to 5, including 0 and negative values, falls back to the level 1
			// resources.
			BulletResource = Resources.Load( "Bullet_LV001" );
			EnemyBulletResource = Resources.Load( "EnemyBullet_LV001" );
		}
	}
	
	void Update ()
	{
		// The bool that indicates the bullet has been shown is set to false.
		bool bHasBulletBeenShown = false;
		
		if( Time.timeScale > 0 )
		{
			// Update as the user
			if ( IsEnemyGunFire == false )
			{
				// WasFiringAtDisableFireTime keeps a press made while firing was disabled pending.
				// Firing then starts on a later frame once IsEnableFire is true, without a new
				// press.
				if ( UnityEngine.Input.GetButtonDown( "Fire1" ) || WasFiringAtDisableFireTime )
				{
					if ( IsEnableFire )
					{
						if (BulletCount > 0)
						{
							IsFiring = true;
							if ( HeatGauge ) HeatGauge.IsFiring = true;
							WasFiringAtDisableFireTime = false;
						}
						else
						{
							if( GunAnimator )
							{
								// With no bullets left the animation still plays, and
								// bHasBulletBeenShown stops the branch below from switching it off
								// in the same frame.
								GunAnimator.SetBool( "IsFiring", true );
							}
							// Make the bool that indicates the bullet is shown to true.
							bHasBulletBeenShown = true;
						}
					}
					else
					{
						WasFiringAtDisableFireTime = true;
					}
				}
			
				if ( UnityEngine.Input.GetButtonUp( "Fire1" ) )
				{
					IsFiring = false;
					if ( HeatGauge ) HeatGauge.IsFiring = false;
					WasFiringAtDisableFireTime = false;
				}
			}
			
			ElapsedTimeAfterFire += Time.deltaTime;
			
			// An enemy gun fires only between StartEnemyFiring and EndEnemyFiring; a player gun
			// uses IsFiring. Overheating below overrides both.
			bool bFlag = IsFiring || ( IsEnemyGunFire && IsEnemyFiring );
			// The gun is overheating.
			if ( HeatGauge && HeatGauge.IsOverheating() )
			{
				// If the user shoots the bullets
				if ( ( IsEnemyGunFire == false ) && IsFiring && ( SoundManager.Instance ) )
				{
					// Play the sound
					SoundManager.Instance.Play( "NoBullet" );
				}
				
				bFlag = false;
				IsFiring = false;
				if ( HeatGauge ) HeatGauge.IsFiring = false;
			}

			if ( bFlag )
			{
				// The timer resets to zero instead of subtracting FireCycle, so leftover time is
				// lost. With a 0.1 s cycle and 0.06 s frames, a shot leaves every second frame,
				// every 0.12 s.
				if ( ElapsedTimeAfterFire >= FireCycle )
				{
					// calculate the inheriting velocity
					Vector3 inheritingVelocity = Vector3.zero;
					if ( Time.deltaTime > 0 )
					{
						// This is displacement over the last frame divided by its duration. Moving
						// 0.5 units in 0.02 s gives 25 units per second, added to the bullet's own
						// speed.
						inheritingVelocity = ( gameObject.transform.position - PrevPosition ) / Time.deltaTime;
					}
					
					// instance the bullet
					BulletMove_profile bullet = null;
					// bulletMan must be assigned before the first shot. Player bullets appear 2
					// units ahead of the muzzle; enemy bullets appear at the muzzle.
					if ( IsEnemyGunFire )
					{
						bullet = bulletMan.GetEnemyBulletInstance( EnemyBulletResource, gameObject.transform.position, gameObject.transform.rotation, BulletScale );
					}else{
						bullet = bulletMan.GetPlayerBulletInstance( BulletResource, gameObject.transform.position + gameObject.transform.forward * 2, gameObject.transform.rotation, BulletScale );
					}
					bullet.InitialVelocity = inheritingVelocity;
					
					// reduce the number of remaining bullets
					if ( IsEnemyGunFire == false )
					{
						BulletCount--;
						if ( BulletCount <= 0 )
						{
							IsFiring = false;
							if ( HeatGauge ) HeatGauge.IsFiring = false;
							WasFiringAtDisableFireTime = false;
						}
					}
					// reset the deltatime
					ElapsedTimeAfterFire = 0;
				}
				
				// fire
				if (MuzzleFlashEffect)
				{
					MuzzleFlashEffect.SetActive(true);
				}
				if (EmptyShellEffect)
				{
					EmptyShellEffect.SetActive(true);
				}
				if (GunFireSound)
				{
					GunFireSound.SetActive(true);
				}
				
				if( GunAnimator )
				{
					GunAnimator.SetBool( "IsFiring", true );
				}
			}
			else
			{
				if (MuzzleFlashEffect)
				{
					MuzzleFlashEffect.SetActive(false);
				}
				if (EmptyShellEffect)
				{
					EmptyShellEffect.SetActive(false);
				}
				if (GunFireSound)
				{
					GunFireSound.SetActive(false);
				}
				if( !bHasBulletBeenShown && GunAnimator )
				{
					GunAnimator.SetBool( "IsFiring", false );
				}
			}
		}else{
			// At time scale zero everything is switched off and any pending press is dropped, so a
			// press must be repeated after the pause.
			IsFiring = false;
			if ( HeatGauge ) HeatGauge.IsFiring = false;
			WasFiringAtDisableFireTime = false;
			if (MuzzleFlashEffect)
			{
				MuzzleFlashEffect.SetActive(false);
			}
			if (EmptyShellEffect)
			{
				EmptyShellEffect.SetActive(false);
			}
			if (GunFireSound)
			{
				GunFireSound.SetActive(false);
			}
			if( !bHasBulletBeenShown && GunAnimator )
			{
				GunAnimator.SetBool( "IsFiring", false );
			}
		}
		
		// save the position
		PrevPosition = gameObject.transform.position;
	}
	
	void OnGUI()
	{
	}
}
