/*
 * Moves one missile object frame by frame: it accelerates, turns toward Target by a capped slerp,
 * advances along its forward axis, and explodes and destroys itself once its age passes LifeTime.
 * Spawning code picks a flight profile with the setters, and SetEnemyMissile must come before
 * SetChaserMissile because SetChaserMissile reads the enemy flag. For the player's missile it
 * places and scales a target crosshair, latches a miss once the target falls behind, and pulls the
 * missile camera back. For an enemy missile it raises the alarm and, in single-game mode, forces a
 * miss one second before expiry.
 */
using UnityEngine;

public class MissileMove : MonoBehaviour {
	public int MissileDamage = 200;
	
	/// <summary>
	/// Caps the step used for motion and steering at 0.04 s, so a long frame moves the missile at
	/// most Speed × 0.04 units; Age still counts the real frame time.
	/// </summary>
	private float LimitElapsedTime = 0.04f;
	/// <summary>
	/// Speed, Accelaration, TurnSpeed and LifeTime are defaults that the setters below replace for
	/// each profile.
	/// </summary>
	private float Speed = 80.0f;
	private float Accelaration = 70.0f;
	private float TurnSpeed = 10.0f;
	
	private float LifeTime = 2.5f;
    private int MissileID_ = 5000000;

	private float Age;
	
	public GameObject Target;
    public GameObject CrossHairUI;
    public GameObject TargetCrossHairUI;
    public Camera BasisCameraForTargetCrossHair;
    public GameObject ForwardDirection;
    public GameObject TargetDirection;
	public MissileCamera MissileCamera;
	private PermanantCameraShake MissileShake;
	
	/// <summary>
	/// These flags change only through the setters; the enemy flag selects enemy behaviour
	/// throughout Update, OnGUI and MissingTarget.
	/// </summary>
	private bool IsEnemyMissile = false;
	private bool IsChaserMissile = false;

	/// <summary>
	/// For an enemy missile outside single-game mode this distance splits the two waiting speeds:
	/// 110 beyond it, 90 within it.
	/// </summary>
	private float WaitingDistance = 10.0f;
	private float WaitingAccelarationRatio = 1.0f;

    private GameObject MissileSmoke;

    private Object MissileBombResource;

	/// <summary>
	/// Consulted only once HasReceivedHitResult is true, and only for an enemy missile outside
	/// single-game mode; a true result raises its speed to 150.
	/// </summary>
	public bool HitResult = true; //true : hit, false : miss

    public int MissileID
    {
        get
        {
            return MissileID_;
        }

        set
        {
            MissileID_ = value;
        }
    }

    public bool bIsSpecialAttackForTutorial = false;

    /// <summary>
    /// Reset to false in Start and set to true by MissingTarget.
    /// </summary>
    public bool HasProcessedDamage = false;
    public bool HasReceivedHitResult = false;

    /// <summary>
    /// Silences every AudioSource on this object when effect sounds are off, and skips the step if
    /// no GameManager instance exists yet.
    /// </summary>
    private void Awake()
    {
        if (GameManager.Instance && !GameManager.Instance.EnableEffectSound)
        {
            AudioSource[] audioSources = (AudioSource[])this.gameObject.GetComponents<AudioSource>();

            foreach (AudioSource audioScript in audioSources)
            {
                audioScript.enabled = false;
            }
        }
    }

    /// <summary>
    /// Call this before SetChaserMissile, which reads the flag set here.
    /// </summary>
    public void SetEnemyMissile(bool isEnemyMissile)
    {
        IsEnemyMissile = isEnemyMissile;
    }

    public void SetChaserMissile(bool isChaserMissile)
    {
        IsChaserMissile = isChaserMissile;

        // An enemy missile outside single-game mode flies at a steady 100 with no acceleration and
        // lives 10 s; after that, Update sets its speed from the waiting and hit-result rules.
        if (IsEnemyMissile &&
            !GameManager.Instance.IsCurrentSingleGameMode)
        {
            Speed = 100.0f;
            Accelaration = 0.0f;
            TurnSpeed = 10.0f;
            LifeTime = 10.0f;
        }
        else
        {
            if (IsChaserMissile)
            {
                Speed = 80.0f;
                Accelaration = 70.0f;
                TurnSpeed = 3.5f;
            }
            else
            {
                // Starts out moving backwards: at 180 units/s² the speed crosses zero after about
                // 0.56 s and passes 100 after about 1.11 s, when Update, for a player missile,
                // sets the acceleration to 70 and the turn rate to 4.
                Speed = -100.0f;
                Accelaration = 180.0f;
                TurnSpeed = 10.0f;
            }

            // An enemy missile in single-game mode keeps these motion values but lives 10 s
            // instead of 2.5 s.
            if (IsEnemyMissile &&
                GameManager.Instance.IsCurrentSingleGameMode)
            {
                LifeTime = 10.0f;
            }
        }
    }

    private bool IsAutoMissile = false;
    /// <summary>
    /// Switches to a steady speed of 110, a turn rate of 20 and a 10 s life, and shows only the
    /// target crosshair. It takes control from the player by disabling MissileController and hiding
    /// the control UI, turret and turret camera; Update brings these back when the missile expires.
    /// </summary>
    public void SetAutoMissile()
    {
        LifeTime = 10.0f;

        IsAutoMissile = true;
        Speed = 110.0f;
        Accelaration = 0.0f;
        TurnSpeed = 20.0f;

        if (CrossHairUI)
        {
            CrossHairUI.SetActive(false);
        }
        if (TargetCrossHairUI)
        {
            TargetCrossHairUI.SetActive(true);
        }
        if (ForwardDirection)
        {
            ForwardDirection.SetActive(false);
        }
        if (TargetDirection)
        {
            TargetDirection.SetActive(false);
        }

        MissileController missileController = this.gameObject.GetComponent<MissileController>() as MissileController;
        if (missileController)
        {
            missileController.enabled = false;

            GameManager.Instance.BattleUI.HideUserControlUI();

            GameManager.Instance.HidePlayerTurret();
            GameManager.Instance.HidePlayerTurretCamera();
        }
    }

	// Use this for initialization
	void Start () {
		// Resets the per-flight state and moves one clamped step along the forward axis at the
		// current Speed, so a profile with negative Speed first steps backwards.
		Age = 0.0f;
        HasProcessedDamage = false;

		float elapsedTime = Mathf.Min(Time.deltaTime, LimitElapsedTime);
		this.gameObject.transform.position += this.gameObject.transform.forward * Speed * elapsedTime;

        // The explosion prefab is fetched once here and spawned in Update when the missile
        // expires.
        MissileBombResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "missile_bomb");

        Object missileSmokeResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "missile_smoke");
        if (missileSmokeResource)
        {
            // The smoke spawns 0.2 units behind the nose and is parented so that it follows the
            // missile; Update destroys it at expiry.
            MissileSmoke = (GameObject)Instantiate(missileSmokeResource, this.gameObject.transform.position + this.gameObject.transform.forward * -0.2f, this.gameObject.transform.rotation);
            MissileSmoke.transform.parent = this.gameObject.transform;
        }

        if (!GameManager.Instance.EnableEffectSound)
        {
            AudioSource[] audioSources = (AudioSource[])this.gameObject.GetComponents<AudioSource>();

            foreach (AudioSource audioScript in audioSources)
            {
                audioScript.enabled = false;
            }
        }

		if (MissileCamera)
		{
			// The missile camera is always given 2.5 s, whatever LifeTime a setter chose. Its
			// shake component and Camera feed the pull-back and the crosshair projection in
			// Update.
			MissileCamera.LifeTime = 2.5f;
			MissileShake = MissileCamera.gameObject.GetComponent<PermanantCameraShake>() as PermanantCameraShake;
			BasisCameraForTargetCrossHair = MissileCamera.gameObject.GetComponent<Camera>() as Camera;
		}
        if (TargetCrossHairUI)
        {
            // Keeps the crosshair's authored x scale as the size it has at 30 units from the
            // target.
            BaseScaleForTargetCrosshair = TargetCrossHairUI.gameObject.transform.localScale.x;
        }
        if (ForwardDirection)
        {
            ForwardDirection.SetActive(false);
        }
        if (TargetDirection)
        {
            TargetDirection.SetActive(false);
        }
    }
    private float MissileArlamDisplayTime = 0.75f; // 현재 게임상 미사일알람 발생 후부터 미사일 폭발까지의 시간
    private float MissileArlamHideTime = 0.25f; // 알람이 발생 후 이 시간 뒤에 숨겨진다.
    private float MissileArlamElapsedTime = 0.0f;
    private float BaseScaleForTargetCrosshair = 1.0f;

    public float MissileDotDamage = 0.0f;
    public float MissileDotDuration = 0.0f;

    public float MissileMovementDown = 0.0f;
    public float MissileMovementDownDuration = 0.0f;

    public bool MissileHasOilEffect = false;
    
    /// <summary>
    /// Threshold for the dot product of the forward axis and the target direction: 0 declares a
    /// miss once the target is more than 90 degrees off the nose.
    /// </summary>
    private float BasisDotResultAtFail = 0.0f;
    /// <summary>
    /// Latches true on a miss and is never cleared, so the player's missile stops steering for the
    /// rest of its flight.
    /// </summary>
    private bool HasFailedToHit = false;

    /// <summary>
    /// Pull-back speed of the missile camera along z: 0 until a miss, then 5 units per second.
    /// </summary>
    private float CameraSequenceSpeed = 0.0f;
    // Update is called once per frame
    void Update() {
		// At 20 fps the real 0.05 s step becomes 0.04 s, so the missile slows down in wall time
		// instead of jumping ahead.
		float elapsedTime = Mathf.Min(Time.deltaTime, LimitElapsedTime);
		
		Speed += Accelaration * elapsedTime;
		// Applies only to a plain player missile: once it passes 100, the turn rate drops to 4 and
		// the acceleration becomes 70.
		if (!IsAutoMissile &&
            !IsEnemyMissile &&
			!IsChaserMissile &&
			Speed > 100.0f)
		{
			TurnSpeed = 4.0f;
			Accelaration = 70;
		}

        // The cap comes after the acceleration step, so an enemy missile in single-game mode never
        // exceeds 150, even with 180 acceleration.
        if (IsEnemyMissile &&
            GameManager.Instance.IsCurrentSingleGameMode)
        {
            // 튜토리얼과 일반은 속도 150으로 제한
            Speed = Mathf.Min(Speed, 150.0f);
        }

        if (Target != null)
        {
            Vector3 dir = Target.transform.position - this.gameObject.transform.position;
            // The distance is taken before normalising; it drives the crosshair scale and the
            // enemy waiting speed.
            float dirLen = dir.magnitude;
            dir.Normalize();
            // Enemy missiles always steer; a player missile stops steering once it has missed.
            if (IsEnemyMissile ||
                !HasFailedToHit)
            {
                Quaternion goalRotation = Quaternion.FromToRotation(Vector3.forward, dir);
                // Each step turns part of the way toward the goal, capped at 1: with TurnSpeed 10
                // and a 0.02 s step, the missile covers 20% of the remaining angle per frame.
                Quaternion currentRotation = Quaternion.Slerp(this.gameObject.transform.rotation, goalRotation, Mathf.Min(1.0f, TurnSpeed * elapsedTime));
                this.gameObject.transform.rotation = currentRotation;
            }

            if (!IsEnemyMissile)
            {
                // Auto missiles skip this test, so they never latch a miss.
                if (!IsAutoMissile)
                {
                    float dot = Vector3.Dot(this.gameObject.transform.forward, dir);
                    // A negative dot means the target is behind. The crosshairs and direction
                    // markers are hidden and the camera starts pulling back, and this repeats
                    // every frame while the target stays behind.
                    if (dot < BasisDotResultAtFail)
                    {
                        HasFailedToHit = true;

                        CameraSequenceSpeed = 5.0f;

                        if (CrossHairUI)
                        {
                            CrossHairUI.SetActive(false);
                        }
                        if (TargetCrossHairUI)
                        {
                            TargetCrossHairUI.SetActive(false);
                        }
                        if (ForwardDirection)
                        {
                            ForwardDirection.SetActive(false);
                        }
                        if (TargetDirection)
                        {
                            TargetDirection.SetActive(false);
                        }
                    }
                }

                // Projects the target through the missile camera, moves the origin from the
                // bottom-left corner to the screen centre, and multiplies by 1.5 to get the
                // crosshair's local position.
                if (CrossHairUI && TargetCrossHairUI && BasisCameraForTargetCrossHair)
                {
                    float screenWidth = UnityEngine.Screen.width;
                    float screenHeight = UnityEngine.Screen.height;

                    Vector3 screenPosOfTarget = BasisCameraForTargetCrossHair.WorldToScreenPoint(Target.transform.position);
                    screenPosOfTarget.x -= 0.5f * screenWidth;
                    screenPosOfTarget.y -= 0.5f * screenHeight;

                    screenPosOfTarget = screenPosOfTarget * 1.5f;
                    TargetCrossHairUI.transform.localPosition = screenPosOfTarget;

                    float scaleFactor = 30.0f;
                    // The scale is BaseScaleForTargetCrosshair × 30 / distance: with base 1, a
                    // target 60 units away gives 0.5 and one 15 units away gives 2.
                    float finalScaleFactor = BaseScaleForTargetCrosshair / (dirLen / scaleFactor);
                    // The projected-position vector is reused as the scale vector, with z fixed at
                    // 1.
                    screenPosOfTarget.x = finalScaleFactor;
                    screenPosOfTarget.y = finalScaleFactor;
                    screenPosOfTarget.z = 1.0f;
                    TargetCrossHairUI.transform.localScale = screenPosOfTarget;
                }

                if (TargetDirection)
                {
                    // Points the direction marker's local downward axis along the direction to the
                    // target.
                    Quaternion goalRotation = Quaternion.FromToRotation(-Vector3.up, dir);
                    TargetDirection.transform.rotation = goalRotation;
                }

                if (MissileShake)
                {
                    // Uses the unclamped frame time, so after a miss the pull-back runs at 5 units
                    // per real second.
                    MissileShake.OriginPosition.z -= CameraSequenceSpeed * Time.deltaTime; //뒤로 당기기
                }
            }

            // Outside single-game mode an enemy missile's speed is set directly each frame instead
            // of accumulated. It is 110 beyond WaitingDistance and 90 within it until a result
            // arrives, then 150 on a hit or unchanged on a miss.
            if (!GameManager.Instance.IsCurrentSingleGameMode &&
                IsEnemyMissile
            )
            {
                if (HasReceivedHitResult)
                {
                    if (HitResult)
                    {
                        Speed = 150.0f;
                    }
                }
                else
                {
                    if (dirLen > WaitingDistance)
                    {
                        Speed = 110.0f;
                    }
                    else
                    {
                        Speed = 90.0f;
                    }
                }
            }
        }
		
		this.gameObject.transform.position += this.gameObject.transform.forward * Speed * elapsedTime;
		
		// Age counts real frame time, unlike the motion, so LifeTime is measured in wall time even
		// during slow frames.
		Age += Time.deltaTime;
		if (Age > LifeTime)
		{
            Object missileBombResource = MissileBombResource;
            // Spawns the explosion at the final pose and then removes the smoke.
            GameObject missileBomb = (GameObject)Instantiate(missileBombResource, this.transform.position, this.transform.rotation);
            if (MissileSmoke)
            {
                Destroy(MissileSmoke);
                MissileSmoke = null;
            }

            if (!IsEnemyMissile)
            {
                // Reports a result of 1 for the player's missile and brings back the control UI
                // and turret camera that SetAutoMissile may have hidden. The turret returns only
                // if the game is not over or the player has won.
                GameManager.Instance.MissileHitResult(1);
                {
					GameManager.Instance.BattleUI.ShowUserControlUI();

                    GameManager.Instance.ShowPlayerTurretCamera();
                    if (!GameManager.Instance.IsGameOver() ||
                        GameManager.Instance.IsPlayerWinOnBattle)
                    {
                        GameManager.Instance.ShowPlayerTurret();
                    }
                }
            }
            else
            {
                GameManager.Instance.IsNeedToShowDodgeFailMessage = false;
            }

            // 인게임 튜토리얼 Skip 추가
            if (null != InGameTutorialSceneFrame.Instance &&
                EInGameEventStep.EPostEventScene == InGameTutorialSceneFrame.Instance.CurrentEventStep &&
                4 == InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex)
            {
                // 4번째 튜토리얼의 미사일 체크 이벤트가 끝나면 Event를 SPE_bMissileRetryEvent가 나오기 바로 전으로 돌린다.
                InGameTutorialSceneFrame.Instance.InGameEvent.EventFrameStep = -1;
                LogManager.ShowLogWarning("Player Missile Retry #4 EventFrameStep == 0");
            }
            else if (null != InGameTutorialSceneFrame.Instance &&
                EInGameEventStep.EPostEventScene == InGameTutorialSceneFrame.Instance.CurrentEventStep)
            {
                // Applies the same step reset as the tutorial-4 branch above, with a different log
                // line, for any tutorial index while the step is EPostEventScene.
                InGameTutorialSceneFrame.Instance.InGameEvent.EventFrameStep = -1;
                LogManager.ShowLogWarning("Player Missile Retry Etc");
            }

            // Destroy takes effect at the end of the frame, so the blocks below still run during
            // this Update.
            Destroy(this.gameObject);
		}

		// MissingTarget clears Target and sets Age to LifeTime − 1, so this fires once: with
		// LifeTime 10 the miss starts at 9 s and the explosion follows about one second later.
		if (Target &&
            IsEnemyMissile &&
            GameManager.Instance.IsCurrentSingleGameMode)
		{
            if (Age > LifeTime - 1.0f)
            {
                MissingTarget();
            }
		}

		if (IsEnemyMissile &&
			GameManager.Instance.IsCurrentSingleGameMode)
		{
			// While an enemy missile exists in single-game mode, every frame sets the fire delay
			// of all enemy guns to 0.5.
			GameManager.Instance.EnemyLeftGunFireScript.EnemyFireDelayTime = 0.5f;
			GameManager.Instance.EnemyRightGunFireScript.EnemyFireDelayTime = 0.5f;

			foreach (GunFire enemyExtraGun in GameManager.Instance.EnemyExtraGunFireScriptList)
			{
				enemyExtraGun.EnemyFireDelayTime = 0.5f;
			}
		}
	}

	/// <summary>
	/// OnGUI can run several times per frame, so the alarm call repeats for as long as an enemy
	/// missile exists.
	/// </summary>
	void OnGUI()
	{
		if (IsEnemyMissile)
		{
			GameManager.Instance.BattleUI.ShowMissileAlram();
		}
	}
	
	/// <summary>
	/// Aborts homing. An enemy missile turns toward the midpoint of Dodger and Chaser at speed 150
	/// with one second of life left. For any missile the target is dropped, damage counts as
	/// processed, the target crosshair hides and the miss sound plays; a player missile keeps its
	/// current age.
	/// </summary>
	public void MissingTarget()
	{
		if (IsEnemyMissile)
		{
			Vector3 targetPos = (GameManager.Instance.Dodger.transform.position * 0.5f + GameManager.Instance.Chaser.transform.position * 0.5f);
			Vector3 dir = (targetPos - this.gameObject.transform.position);
			dir.Normalize();
			Quaternion goalRotation = Quaternion.FromToRotation(Vector3.forward, dir);
			this.gameObject.transform.rotation = goalRotation;
			
			Speed = 150.0f;
			// This also moves Age back when called inside the last second: at Age 9.5 with
			// LifeTime 10 it becomes 9.
			Age = LifeTime - 1.0f;

            GameManager.Instance.IsNeedToShowDodgeFailMessage = false;
		}

        // With Target null, Update stops steering and skips the crosshair, pull-back and enemy
        // speed rules, so the missile flies straight.
        Target = null;
        HasProcessedDamage = true;

        if (TargetCrossHairUI)
        {
            TargetCrossHairUI.SetActive(false);
        }

        if (SoundManager.Instance)
        {
            SoundManager.Instance.Play("MissileMissing");
        }
	}

	// Missile hit camera sequence
    public void StartPlayerMissileHitCameraSequence()
	{
		// Needs Target, MissileCamera and the shake component found in Start; if any is missing,
		// nothing happens.
		if (Target != null &&
			MissileCamera != null &&
			MissileShake != null)
		{
            if (CrossHairUI)
            {
                CrossHairUI.SetActive(false);
            }
            if (TargetCrossHairUI)
            {
                TargetCrossHairUI.SetActive(false);
            }

            // 미사일이 적에게 적중되었을 때에 기존 효과들을 차단한다.
            MissileShake.IsShaking = false;

            // 카메라를 부모로부터 분리시킨다.
			MissileCamera.gameObject.transform.parent = null;

            // Once unparented, the camera survives when the missile is destroyed; it is then
            // handed the target and its current offset from it.
            MissileCamera.TargetObject = Target;
            MissileCamera.TargetPositionOffset = MissileCamera.gameObject.transform.position - Target.transform.position;
		}
	}
}
