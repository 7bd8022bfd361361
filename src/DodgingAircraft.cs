/*
 * Plays a two-second dodge: the RotationAxis child swings between x = -10 and 10 while the
 * Aircraft child rolls, then eases back to its starting rotation. Start stops the player's gun
 * fire, hides the controls and turret, and attaches a dodge effect to the aircraft. When the time
 * is up, Update restores the UI and camera, shows the turret unless the battle is lost, optionally
 * shows the success message and sound, and destroys this object.
 */
using UnityEngine;

public class DodgingAircraft : MonoBehaviour
{
	public GameObject RotationAxis;
	public GameObject Aircraft;

	private float LifeTime = 2;
	private float Age = 0;

	private bool DodgeToRight_ = true;

	/// <summary>
	/// Setting this after Start overrides the direction chosen there.
	/// </summary>
	public bool DodgeToRight
	{
		get { return DodgeToRight_; }
		set
		{
			DodgeToRight_ = value;

			if (DodgeToRight_)
			{
				RotationAxisMoveSpeed = BaseRotationAxisMoveSpeed;
				AircraftRotationSpeed = -BaseAircraftRotationSpeed;
			}
			else
			{
				RotationAxisMoveSpeed = -BaseRotationAxisMoveSpeed;
				AircraftRotationSpeed = BaseAircraftRotationSpeed;
			}
		}
	}

	private bool ShowDodgeSuccessEffect_ = true;
	
	public bool ShowDodgeSuccessEffect
	{
		get { return ShowDodgeSuccessEffect_; }
		set { ShowDodgeSuccessEffect_ = value; }
	}

	private Quaternion BaseLocalRotation = Quaternion.identity;

	private Vector3 RotationAxisPosition = Vector3.zero;
	private float RotationAxisMoveLimit = 10f;
	private float BaseRotationAxisMoveSpeed = 10f;
	private float BaseAircraftRotationSpeed = 10f;
	
	private float RotationAxisMoveSpeed = -10f;
	private float AircraftRotationSpeed = 10f;

	private GameObject DodgingEffect = null;

	private bool IsRotating = true;
	private float Shakeintensity = 0.1f;

	// Use this for initialization
	void Start ()
	{
		Age = 0f;

		RotationAxisPosition.x = 0f;
		RotationAxisPosition.y = -4f;
		RotationAxisPosition.z = 10f;

		if (RotationAxis)
		{
			RotationAxis.transform.localPosition = RotationAxisPosition;
		}

		if (Aircraft)
		{
			BaseLocalRotation = Aircraft.transform.localRotation;
		}

		if (DodgeToRight_)
		{
			RotationAxisMoveSpeed = BaseRotationAxisMoveSpeed;
			AircraftRotationSpeed = -BaseAircraftRotationSpeed;
		}
		else
		{
			RotationAxisMoveSpeed = -BaseRotationAxisMoveSpeed;
			AircraftRotationSpeed = BaseAircraftRotationSpeed;
		}
		
		if (GameManager.Instance.PlayerTurretScript)
		{
			GameManager.Instance.PlayerTurretScript.LeftGunFire.IsFiring = false;
			GameManager.Instance.PlayerTurretScript.RightGunFire.IsFiring = false;

			foreach (GunFire gunFire in GameManager.Instance.PlayerTurretScript.ExtraGunFireList)
			{
				gunFire.IsFiring = false;
			}
		}

		GameManager.Instance.BattleUI.HideUserControlUI();
		GameManager.Instance.HidePlayerTurret();

		if (Aircraft != null)
		{
			Object effectResrouce = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Aircraft_Dodge");
			if (effectResrouce != null)
			{
				DodgingEffect = (GameObject)Instantiate(effectResrouce, Aircraft.transform.position, 
				                                        Aircraft.transform.rotation * Quaternion.AngleAxis(90, Vector3.right));
				DodgingEffect.transform.parent = Aircraft.transform;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// A paused game freezes both the timer and the animation.
		if (Time.timeScale != 0f)
		{
			Age += Time.deltaTime;

			if (Age > LifeTime)
			{
				GameManager.Instance.BattleUI.ShowUserControlUI();
				GameManager.Instance.ShowPlayerTurretCamera();

				// The turret returns unless the game is over without a player win.
				if (!GameManager.Instance.IsGameOver() || GameManager.Instance.IsPlayerWinOnBattle)
				{
					GameManager.Instance.ShowPlayerTurret();
				}

				if (ShowDodgeSuccessEffect)
				{
					if (GameManager.Instance.BattleUI)
					{
						GameManager.Instance.BattleUI.ShowDodgeSuccessMessage();
					}
					if (SoundManager.Instance)
					{
						SoundManager.Instance.Play("DodgeHowAbout");
					}
				}
				// Destroy takes effect after this frame, so the movement code below still runs
				// once.
				Destroy(gameObject);
			}
			
			if (RotationAxis)
			{
				RotationAxisPosition.x += Time.deltaTime * RotationAxisMoveSpeed;
				
				// Depth grows with the sideways offset: x = 0 gives z = 7 and x = 10 gives z = 17,
				// replacing the 10 set in Start.
				RotationAxisPosition.z = 7 + Mathf.Abs(RotationAxisPosition.x);
				
				// Shake radius scales with |x|/10; e.g. x = 5 gives 0.05.
				RotationAxis.transform.localPosition = RotationAxisPosition + Random.insideUnitSphere * Shakeintensity * Mathf.Abs(RotationAxisPosition.x / RotationAxisMoveLimit);
				
				// Past either limit, the swing reverses, the roll stops and the dodge effect is
				// hidden.
				if (RotationAxisPosition.x < -RotationAxisMoveLimit)
				{
					RotationAxisMoveSpeed = BaseRotationAxisMoveSpeed;
					IsRotating = false;
				
					if (DodgingEffect != null)
					{
						DodgingEffect.SetActive(false);
					}
				}
				else if (RotationAxisPosition.x > RotationAxisMoveLimit)
				{
					RotationAxisMoveSpeed = -BaseRotationAxisMoveSpeed;
					IsRotating = false;
				
					if (DodgingEffect != null)
					{
						DodgingEffect.SetActive(false);
					}
				}

				if (!IsRotating)
				{
					// The roll restarts once the axis has swung back past 0 in its new direction,
					// with the roll sign matching that direction.
					if (RotationAxisMoveSpeed > 0 && RotationAxisPosition.x > 0)
					{
						RotationAxisMoveSpeed = BaseRotationAxisMoveSpeed;
						AircraftRotationSpeed = -BaseAircraftRotationSpeed;
						IsRotating = true;
					}
					
					if (RotationAxisMoveSpeed < 0 && RotationAxisPosition.x < 0)
					{
						RotationAxisMoveSpeed = -BaseRotationAxisMoveSpeed;
						AircraftRotationSpeed = BaseAircraftRotationSpeed;
						IsRotating = true;
					}
				}
			}
			
			if (Aircraft)
			{
				if (IsRotating)
				{
					Aircraft.transform.RotateAroundLocal(Vector3.forward, Time.deltaTime * AircraftRotationSpeed);
				}
				else
				{
					// While not rolling, the aircraft eases back toward its starting local
					// rotation at up to 10x frame time per frame.
					Quaternion returnBackRotation = Quaternion.Slerp(Aircraft.transform.localRotation, BaseLocalRotation, 
					                                                 Mathf.Min(1, Time.deltaTime * 10f));

					Aircraft.transform.localRotation = returnBackRotation;
				}
			}
		}
	}
}
