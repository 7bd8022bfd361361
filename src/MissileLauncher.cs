/*
 * Spawns missile objects from loaded prefab resources for the local aircraft or an opponent, and
 * sets each missile's damage, side effects, aim and hit result. Start loads the default and effect
 * prefabs, and SetSpecialMissileResource supplies the special ones; when a special prefab is null,
 * the default is used. Locally decided launches read the lock-on gauge to scale damage and count
 * launches, then roll the hit at once. The network-driven OnLaunchEnemy methods instead queue
 * missiles in EnemyMissileList until OnEnemyMissileHitResult hands out results in launch order.
 * Update calls LaunchSpecialMissile on a randomized timer for enemy launchers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissileLauncher : MonoBehaviour
{
    // for lock-on
public LockOnBox LockOnBox;
    // for auto-aiming
 public GameObject Target;
    /// <summary>
    /// Selects enemy prefabs and enables the NPC auto-launch timer in Update. It also sends launch
    /// bookkeeping to the enemy missile sprite UI instead of the player's item list and GameManager
    /// launch calls.
    /// </summary>
    public bool IsEnemyMissileLauncher = false;
    /// <summary>
    /// When set, missiles leave pointed straight at the target; otherwise the launch rotation is a
    /// blend of two directions. MissileMove is told which mode it is in.
    /// </summary>
    public bool IsChaserMissileLauncher = false;

    /// <summary>
    /// Percent chance, drawn from Random.Range(0,100), that a locally decided launch in single-game
    /// mode is marked as a miss; 30 means draws 0 to 29 miss. It applies to player and enemy
    /// launchers alike, but not to the network-driven OnLaunchEnemy methods.
    /// </summary>
    public int EnemyMissileDodgePossibility = 30;

    // The default missile for the aircraft.
    public int MissileDamage = 200;

    /// <summary>
    /// Remaining special shots. Each special-path launch takes one; at zero, launches use default
    /// prefabs and base damage.
    /// </summary>
    public int SpecialMissileCount = 0;
    /// <summary>
    /// Special damage is SpecialMissileAdditionalDamage + SpecialMissileDamageRatio *
    /// MissileDamage, then scaled by the lock-on ratio on local launches. With 0, 1.1 and 200 that
    /// is 220, or 440 at gauge level 3.
    /// </summary>
    public int SpecialMissileAdditionalDamage = 0;
    public float SpecialMissileDamageRatio = 1.1f;
    /// <summary>
    /// These special effect values are copied to the missile only on special shots; non-special
    /// shots set the matching MissileMove fields to zero or false.
    /// </summary>
    public float SpecialMissileDotDamage = 0;
    public float SpecialMissileDotDuration;
    public float SpecialMissileMovementDown = 0;
    public float SpecialMissileMovementDownDuration;
	public bool SpecialMissileHasOilEffect = false;
    /// <summary>
    /// Starts at the same id that enemy launches use for the sprite lookup when no special shot is
    /// fired. Only special shots pass it to MissileMove.MissileID.
    /// </summary>
    int SpecialMissileID_ = 5000000;
    /// <summary>
    /// When true, special shots call SetAutoMissile on the spawned missile; default shots never do.
    /// </summary>
    public bool SpecialMissileIsAutoMissile = false;
    public int SpecialMissileID
    {
        set { SpecialMissileID_=value; }
        get { return SpecialMissileID_; }
    }

    /// <summary>
    /// Prefabs passed to Instantiate. Default and effect prefabs load in Start; special prefabs
    /// load in SetSpecialMissileResource.
    /// </summary>
    private Object DefaultMissileResource;
    private Object DefaultEnemyMissileResource;
    private Object SpecialMissileResource;
    private Object SpecialEnemyMissileResource;
    private Object EffectFor2ndLevelResource;
    private Object EffectFor3rdLevelResource;
    /// <summary>
    /// Queue of network-spawned missiles waiting for a hit result. The OnLaunchEnemy methods append
    /// to it and OnEnemyMissileHitResult consumes index 0, so results pair with launches by arrival
    /// order.
    /// </summary>
    private List<MissileMove> EnemyMissileList = new List<MissileMove>();

    // NPC 의 경우 일정 시간마다 일정확률로 Missile 을 발사하도록 한다.
    public float NPCAutoLaunchCycle = 10.0f;// 10 seconds.
    /// <summary>
    /// Used instead of NPCAutoLaunchCycle plus variation after a roll fails, so the retry comes
    /// after a fixed 5 s with no random part.
    /// </summary>
    public float NPCAutoLaunchCycleAfterFail = 5.0f;// 5 seconds.
    /// <summary>
    /// Percent chance per cycle that the NPC actually fires. At 0 or less, Update stops adding
    /// time, so the timer freezes.
    /// </summary>
    public int NPCAutoLaunchPossibility = 50;// 50%.

    /// <summary>
    /// Update's timer state: whether the last roll failed, seconds since the last roll, and a
    /// random extra of 0 to 6 seconds added to the normal cycle.
    /// </summary>
    bool WasAutoLaunchFailed = false;
    float NPCAutoLaunchElapsedTime = 0.0f;
    float NPCAutoLaunchCycleVariation = 0.0f;


    // Missile 을 3rd Level 에서 발사시에는 Missile Damage 가 200% 가 적용된다.
    float DamageRatioFor2ndLevel_ = 1.5f;
    float DamageRatioFor3rdLevel_ = 2.0f;
    /// <summary>
    /// Lock-on damage multipliers, used by LaunchSpecialMissile and its tutorial variant when the
    /// gauge is at level 2 or 3. Level 1 and any other value use 1.0.
    /// </summary>
    public float DamageRatioFor2ndLevel
    {
        set { DamageRatioFor2ndLevel_ = value; }
        get { return DamageRatioFor2ndLevel_; }
    }
    public float DamageRatioFor3rdLevel
    {
        set { DamageRatioFor3rdLevel_ = value; }
        get { return DamageRatioFor3rdLevel_; }
    }


    /// <summary>
    /// The total counter rises on every local launch, including default ones. The level counters
    /// rise only in the special-path launches at gauge 2 or 3. The network-driven launches change
    /// none of them.
    /// </summary>
    int MissileLaunchCount_ = 0;
    int Missile2LevelLaunchCount_ = 0;
    int Missile3LevelLaunchCount_ = 0;
    public int MissileLaunchCount
    {
        get { return MissileLaunchCount_; }
    }
    public int Missile2LevelLaunchCount
    {
        get { return Missile2LevelLaunchCount_; }
    }
    public int Missile3LevelLaunchCount
    {
        get { return Missile3LevelLaunchCount_; }
    }

    // Use this for initialization
	void Start () 
    {
        // Level 2,3 lock-on effect 과 Missile resource 는 default 값만 필요함.
        EffectFor2ndLevelResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "missile_Grade_01");
        EffectFor3rdLevelResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "missile_Grade_02");

        // Special prefabs are not loaded here. Start never writes the special fields, so
        // SetSpecialMissileResource keeps its results whether it runs before or after Start.
        DefaultMissileResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", "PlayerMissile_01_a");
        DefaultEnemyMissileResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", "EnemyMissile_01_a");

        EnemyMissileList.Clear();
        // Gives each launcher its own length for the first cycle; it is rolled again after each
        // successful auto launch.
        NPCAutoLaunchCycleVariation = Random.Range(0.0f, 6.0f);
	}

    // Update is called once per frame
    void Update()
    {
        // Auto launch pauses while the player aircraft script is missing or its HP is zero or
        // below.
        bool IsPlayerAircraftLive = false;
        if ((null != GameManager.Instance.PlayerAircraftScript) && (0 < GameManager.Instance.PlayerAircraftScript.AirCraftHP))
            IsPlayerAircraftLive = true;

        // Auto launch runs only in single-game mode or when NetworkManager reports
        // IsMissingOnKeepHole.
        if (GameManager.Instance.IsCurrentSingleGameMode ||NetworkManager.Instance.IsMissingOnKeepHole)
        {
            // Auto Launch for NPC
            if (IsEnemyMissileLauncher && IsPlayerAircraftLive)
            {
                // Weapons must be active and the game not over. Otherwise the timer stops adding
                // time but keeps its value.
                if (GameManager.Instance.IsActivatingWeapons && !GameManager.Instance.IsGameOver())
                {
                    // A zero or negative chance freezes the timer. SetNPCAutoLauchData sets the
                    // chance and resets the timer.
                    if (NPCAutoLaunchPossibility > 0)
                    {
                        NPCAutoLaunchElapsedTime += Time.deltaTime;

                        // Example: NPCAutoLaunchCycle 10 and variation 3.2 give a 13.2 s wait.
                        // After a failed roll, the next wait is NPCAutoLaunchCycleAfterFail, 5 s,
                        // with no variation.
                        float InterMissileTime = WasAutoLaunchFailed ? NPCAutoLaunchCycleAfterFail : NPCAutoLaunchCycle + NPCAutoLaunchCycleVariation;
                        // Whole seconds left, rounded up: with a 13.2 s wait and 4.5 s elapsed,
                        // ceiling(8.7) gives 9. That is below 10, so the boss raid countdown shows
                        // 9.
                        int SecLeft = (int)System.Math.Ceiling((double)InterMissileTime - NPCAutoLaunchElapsedTime);

                        // 미사일 카운트다운창 표시
                        if (GameManager.Instance.EnemyBossAddMissileRaidType && 10 > SecLeft && GameManager.Instance.BattleUI != null)
                        {
                            // In boss raid mode the countdown is refreshed every frame once fewer
                            // than 10 seconds remain. It stays shown until a successful launch
                            // hides it.
                            GameManager.Instance.BattleUI.SetMissileCountdown(SecLeft);
                            GameManager.Instance.BattleUI.EnableMissileCountdown(true);
                        }

                        // The test is strictly greater, so the roll happens on the first frame
                        // past the wait. Elapsed time resets to 0 after both success and failure,
                        // and any overshoot is dropped.
                        if (NPCAutoLaunchElapsedTime > InterMissileTime)
                        {
                            // Range(0,100) yields 0 to 99, so a chance of 50 fires on 50 of 100
                            // draws, and a chance of 100 or more always fires.
                            int random = Random.Range(0, 100);
                            if (random < NPCAutoLaunchPossibility)
                            {

                                // Foreshadow 발사알림 추가.
                                if (GameManager.Instance.BattleUI != null)
                                {
                                    // The warning shows in the same frame, just before the launch.
                                    // The countdown is hidden and the enemy aircraft is told of
                                    // the launch only when BattleUI exists and the mode is boss
                                    // raid.
                                    GameManager.Instance.BattleUI.ShowEnemyLockOnChargeMessage(1 /* 1 second for Enemy NPC*/);
                                    if (GameManager.Instance.EnemyBossAddMissileRaidType)
                                    {
                                        GameManager.Instance.BattleUI.EnableMissileCountdown(false);
                                        GameManager.Instance.EnemyAircraftScript.LaunchedMissile();
                                    }
                                }

                                // Fires a special shot if SpecialMissileCount allows; otherwise it
                                // fires the default prefab with base damage. Either way the
                                // lock-on gauge is read if a LockOnBox is set.
                                LaunchSpecialMissile();

                                NPCAutoLaunchCycleVariation = Random.Range(0.0f, 6.0f);
                                WasAutoLaunchFailed = false;
                            }
                            else
                            {
                                // Failed. so try it again.
                                WasAutoLaunchFailed = true;
                            }

                            NPCAutoLaunchElapsedTime = 0; // reset.
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Loads both special prefabs from the Weapon bundle. If either comes back null, special shots
    /// for that side use the default prefab but still apply special damage and effects.
    /// </summary>
    public void SetSpecialMissileResource(string specialMissileResource,string specailEnemyMissileResource)
    {
        SpecialMissileResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", specialMissileResource);
        SpecialEnemyMissileResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", specailEnemyMissileResource);

    }
    // PlayerMissile,EnemyMissile 를 구분해서 미사일을 발사.
    public void LaunchSpecialMissile()
    {
        // Locally decided launch, used by the player and by NPC auto launch. It picks the prefab
        // and damage, aims, spawns, rolls the hit at once, then updates player or enemy UI. The
        // total counter rises even when no special shots remain.
        MissileLaunchCount_++;

		// Lock-On 상태에 따라 미사일 데미지가 다르게 설정되어야 함.
        float DamageRatio = 1.0f;
        if (LockOnBox != null)
        {
            // With the default ratios, gauge 3 doubles damage and gauge 2 multiplies it by 1.5.
            // The level counters rise here even if the shot turns out to be a default one.
            switch (LockOnBox.LockOnGaugeState)
            {
                case 3:
                DamageRatio = DamageRatioFor3rdLevel;
                    Missile3LevelLaunchCount_++;
                    break;
                case 2:
                DamageRatio = DamageRatioFor2ndLevel;
                    Missile2LevelLaunchCount_++;
                    break;
                case 1:
                default:
                DamageRatio = 1.0f;
                    break;
            }
           
            // Lock-on time restarts after every launch that has a LockOnBox. LockOnGaugeState is
            // read again further down to choose the level effect.
            LockOnBox.AccumulatedLockOnTime=0.0f;
        }

        bool isSpecialMissle = false;
        Object missile = IsEnemyMissileLauncher ? DefaultEnemyMissileResource : DefaultMissileResource;
       
		if (SpecialMissileCount > 0)
		{
			missile = IsEnemyMissileLauncher ?
				SpecialEnemyMissileResource : SpecialMissileResource;
            // A null special prefab falls back to the default, but the shot still counts as
            // special and uses special damage.
            if(missile==null)
            {
                missile= IsEnemyMissileLauncher ?
				DefaultEnemyMissileResource : DefaultMissileResource;
            }

			// 튜토리얼에서는 마지막 스페셜미사일 사용시 공격성공으로 간주한다(미사일 맞추기를 자유롭게 설정하기 위해).
			if (!IsEnemyMissileLauncher && InGameTutorialSceneFrame.Instance != null)
			{
				// During the tutorial's special-missile step, firing a player special marks the
				// current event step as succeeded, whether or not the missile hits.
				if (InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex == (int)IN_GAME_TUTORIAL.USE_SPECIAL_MISSILE)
					InGameTutorialSceneFrame.Instance.InGameEvent.ProcessResultList[(int)InGameTutorialSceneFrame.Instance.CurrentEventStep] = true;
			}
            
			SpecialMissileCount--;
			isSpecialMissle = true;

            if (IsEnemyMissileLauncher == false)
            {
                // Adds the equipped item to GameManager.UsedItemList once per player special shot.
                // The empty notice and sound play only on the shot that takes the count from 1 to
                // 0.
                GameManager.Instance.UsedItemList.Add( PlayerInfomation.Instance.EquipItem4.ToString());
                if (SpecialMissileCount == 0)
                {
                    GameManager.Instance.NotifySpecialMissileEmpty();
                     if(null!=SoundManager.Instance)
                    SoundManager.Instance.PlaySpecialMissileEmptySound();
                }
            }
		}

        // Target 의 방향에 맞게 launch.
        Vector3 aimingTargetDir = this.Target.transform.position - this.gameObject.transform.position;
        Quaternion rot = new Quaternion();
        if (IsChaserMissileLauncher)
        {
            // Missile 이 타겟을 향해 퍼져나가는 게 아니라 똑같은 방향으로 직진하도록 한다.
            rot = Quaternion.FromToRotation(Vector3.forward, aimingTargetDir.normalized);
        }
        else
        {
            // Missile 은 타겟을 향해 포물선을 그리며 퍼져나간다.
            // Vector3.Right, Vector3.Forward 의 중간값인 60% 을 수직방향으로 적용하는 식으로 정해보자.
            Quaternion up = Quaternion.FromToRotation(Vector3.right, aimingTargetDir.normalized);
            Quaternion forward = Quaternion.FromToRotation(Vector3.forward, aimingTargetDir.normalized);
            // Slerp at 0.6 lands 60% of the way from the rotation that turns +X onto the target
            // direction to the one that turns +Z onto it. A non-chaser missile's forward axis
            // therefore starts off the direct line to the target.
            rot = Quaternion.Slerp(up, forward, 0.6f);
        }

        // Instiate Missile.
        GameObject missileObject = (GameObject)Instantiate(missile, this.gameObject.transform.position, rot);
        // The prefab must carry MissileMove. HasReceivedHitResult is set true because the hit is
        // decided locally just below, not received from the network.
        MissileMove moveScript = missileObject.GetComponent<MissileMove>();
        moveScript.Target = this.Target;
        moveScript.SetEnemyMissile(IsEnemyMissileLauncher);
        moveScript.SetChaserMissile(IsChaserMissileLauncher);
        moveScript.HasReceivedHitResult = true;

        if(isSpecialMissle)
        {
            // Example: additional 50, ratio 1.1 and MissileDamage 200 give 270. At gauge 2 with
            // ratio 1.5 that becomes 405 after truncation to int.
            float damage = SpecialMissileAdditionalDamage+SpecialMissileDamageRatio * MissileDamage;
            moveScript.MissileDamage = (int)(DamageRatio*damage);
            moveScript.MissileDotDamage = SpecialMissileDotDamage;
            moveScript.MissileDotDuration = SpecialMissileDotDuration;
            moveScript.MissileMovementDown = SpecialMissileMovementDown;
            moveScript.MissileMovementDownDuration = SpecialMissileMovementDownDuration;
			moveScript.MissileHasOilEffect = SpecialMissileHasOilEffect;
            if(SpecialMissileIsAutoMissile)
            {
                moveScript.SetAutoMissile();
            }
            moveScript.MissileID = SpecialMissileID;
        }
        else
        {
            // Default shots get base damage with no lock-on ratio. The explicit zeros override
            // whatever the prefab's MissileMove holds.
            moveScript.MissileDamage = MissileDamage;
            moveScript.MissileDotDamage = 0.0f;
            moveScript.MissileDotDuration = 0.0f;
            moveScript.MissileMovementDown = 0.0f;
            moveScript.MissileMovementDownDuration = 0.0f;
            moveScript.MissileHasOilEffect = false;
        }

		// In single-game mode the hit is rolled here; a miss sets HitResult false. Outside that
		// mode, HitResult keeps whatever value the spawned MissileMove already has.
		if (GameManager.Instance.IsSingleGameMode)
		{
			int random = UnityEngine.Random.Range(0, 100);
			if (random < EnemyMissileDodgePossibility)
			{
				moveScript.HitResult = false;

				// 적 Missile 을 Dodge 했을 경우,
				if (IsEnemyMissileLauncher == false)
				{
					// 회피이펙트 출력 및 미사일 데미지 0으로 처리
					GameManager.Instance.OnUseDodging(5.0f);
				}
			}
		}

        if (!IsEnemyMissileLauncher)
        {
            // Add level effect after launching special missile.
            if (LockOnBox != null)
            {
                // The level effect spawns at the world origin and is then parented to the missile.
                // It sits 1 unit along the missile's local forward, turned 180 degrees about its
                // up axis, and travels with the missile. Gauge 1 adds no effect.
                GameObject levelEffect = null;
                if (this.LockOnBox.LockOnGaugeState == 2)
                {
                    levelEffect = (GameObject)Instantiate(EffectFor2ndLevelResource, Vector3.zero, Quaternion.identity);
                }
                else if (this.LockOnBox.LockOnGaugeState == 3)
                {
                    levelEffect = (GameObject)Instantiate(EffectFor3rdLevelResource, Vector3.zero, Quaternion.identity);
                }
                if (levelEffect)
                {
                    levelEffect.transform.parent = missileObject.transform;
                  
                    levelEffect.transform.localPosition = Vector3.forward * 1.0f;
                    levelEffect.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                }
            }

            // Player launches notify GameManager only after the missile exists.
            GameManager.Instance.LaunchSpecialMissile();

        }
        else
        {

            // Enemy launches update the enemy missile sprite from the item table: the current
            // enemy missile id for special shots, 5000000 otherwise. An id missing from the table
            // leaves the sprite unchanged.
            if (GameManager.Instance.BattleUI != null && GameManager.Instance.BattleUI.EnemyMissileSpriteUI)
            {
                int nItemId = isSpecialMissle ? GameManager.Instance.CurrentEnemyMissileID : 5000000 ;
                if (DataTable.Instance.m_mapItemMissile.ContainsKey(nItemId))
                    GameManager.Instance.BattleUI.EnemyMissileSpriteUI.spriteName = DataTable.Instance.m_mapItemMissile[nItemId].Sresource;
             
            }
        }
    }

    /// <summary>
    /// Follows LaunchSpecialMissile step by step and also passes IsSpecialAttack (true by default)
    /// to the missile's bIsSpecialAttackForTutorial. Any change to the launch rules has to be
    /// repeated in both methods.
    /// </summary>
    public void LaunchSpecialMissileAKForTutorial(bool IsSpecialAttack = true)
    {
        MissileLaunchCount_++;

        // Lock-On 상태에 따라 미사일 데미지가 다르게 설정되어야 함.
        float DamageRatio = 1.0f;
        if (LockOnBox != null)
        {
            switch (LockOnBox.LockOnGaugeState)
            {
                case 3:
                    DamageRatio = DamageRatioFor3rdLevel;
                    Missile3LevelLaunchCount_++;
                    break;
                case 2:
                    DamageRatio = DamageRatioFor2ndLevel;
                    Missile2LevelLaunchCount_++;
                    break;
                case 1:
                default:
                    DamageRatio = 1.0f;
                    break;
            }

            LockOnBox.AccumulatedLockOnTime = 0.0f;
        }

        bool isSpecialMissle = false;
        Object missile = IsEnemyMissileLauncher ? DefaultEnemyMissileResource : DefaultMissileResource;

        if (SpecialMissileCount > 0)
        {
            missile = IsEnemyMissileLauncher ?
                SpecialEnemyMissileResource : SpecialMissileResource;
            if (missile == null)
            {
                missile = IsEnemyMissileLauncher ?
                DefaultEnemyMissileResource : DefaultMissileResource;
            }

            // 튜토리얼에서는 마지막 스페셜미사일 사용시 공격성공으로 간주한다(미사일 맞추기를 자유롭게 설정하기 위해).
            if (!IsEnemyMissileLauncher && InGameTutorialSceneFrame.Instance != null)
            {
                if (InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex == (int)IN_GAME_TUTORIAL.USE_SPECIAL_MISSILE)
                    InGameTutorialSceneFrame.Instance.InGameEvent.ProcessResultList[(int)InGameTutorialSceneFrame.Instance.CurrentEventStep] = true;
            }

            SpecialMissileCount--;
            isSpecialMissle = true;

            if (IsEnemyMissileLauncher == false)
            {
                GameManager.Instance.UsedItemList.Add(PlayerInfomation.Instance.EquipItem4.ToString());
                if (SpecialMissileCount == 0)
                {
                    GameManager.Instance.NotifySpecialMissileEmpty();
                    if (null != SoundManager.Instance)
                        SoundManager.Instance.PlaySpecialMissileEmptySound();
                }
            }
        }

        // Target 의 방향에 맞게 launch.
        Vector3 aimingTargetDir = this.Target.transform.position - this.gameObject.transform.position;
        Quaternion rot = new Quaternion();
        if (IsChaserMissileLauncher)
        {
            // Missile 이 타겟을 향해 퍼져나가는 게 아니라 똑같은 방향으로 직진하도록 한다.
            rot = Quaternion.FromToRotation(Vector3.forward, aimingTargetDir.normalized);
        }
        else
        {
            // Missile 은 타겟을 향해 포물선을 그리며 퍼져나간다.
            // Vector3.Right, Vector3.Forward 의 중간값인 60% 을 수직방향으로 적용하는 식으로 정해보자.
            Quaternion up = Quaternion.FromToRotation(Vector3.right, aimingTargetDir.normalized);
            Quaternion forward = Quaternion.FromToRotation(Vector3.forward, aimingTargetDir.normalized);
            rot = Quaternion.Slerp(up, forward, 0.6f);
        }

        // Instiate Missile.
        GameObject missileObject = (GameObject)Instantiate(missile, this.gameObject.transform.position, rot);
        MissileMove moveScript = missileObject.GetComponent<MissileMove>();
        moveScript.Target = this.Target;
        moveScript.SetEnemyMissile(IsEnemyMissileLauncher);
        moveScript.SetChaserMissile(IsChaserMissileLauncher);
        moveScript.HasReceivedHitResult = true;
        // This flag is the tutorial-specific addition; damage and the hit roll follow below as in
        // LaunchSpecialMissile.
        moveScript.bIsSpecialAttackForTutorial = IsSpecialAttack;

        if (isSpecialMissle)
        {
            float damage = SpecialMissileAdditionalDamage + SpecialMissileDamageRatio * MissileDamage;
            moveScript.MissileDamage = (int)(DamageRatio * damage);
            moveScript.MissileDotDamage = SpecialMissileDotDamage;
            moveScript.MissileDotDuration = SpecialMissileDotDuration;
            moveScript.MissileMovementDown = SpecialMissileMovementDown;
            moveScript.MissileMovementDownDuration = SpecialMissileMovementDownDuration;
            moveScript.MissileHasOilEffect = SpecialMissileHasOilEffect;
            if (SpecialMissileIsAutoMissile)
            {
                moveScript.SetAutoMissile();
            }
            moveScript.MissileID = SpecialMissileID;
        }
        else
        {
            moveScript.MissileDamage = MissileDamage;
            moveScript.MissileDotDamage = 0.0f;
            moveScript.MissileDotDuration = 0.0f;
            moveScript.MissileMovementDown = 0.0f;
            moveScript.MissileMovementDownDuration = 0.0f;
            moveScript.MissileHasOilEffect = false;
        }

        if (GameManager.Instance.IsSingleGameMode)
        {
            int random = UnityEngine.Random.Range(0, 100);
            if (random < EnemyMissileDodgePossibility)
            {
                moveScript.HitResult = false;

                // 적 Missile 을 Dodge 했을 경우,
                if (IsEnemyMissileLauncher == false)
                {
                    // 회피이펙트 출력 및 미사일 데미지 0으로 처리
                    GameManager.Instance.OnUseDodging(5.0f);
                }
            }
        }

        if (!IsEnemyMissileLauncher)
        {
            // Add level effect after launching special missile.
            if (LockOnBox != null)
            {
                GameObject levelEffect = null;
                if (this.LockOnBox.LockOnGaugeState == 2)
                {
                    levelEffect = (GameObject)Instantiate(EffectFor2ndLevelResource, Vector3.zero, Quaternion.identity);
                }
                else if (this.LockOnBox.LockOnGaugeState == 3)
                {
                    levelEffect = (GameObject)Instantiate(EffectFor3rdLevelResource, Vector3.zero, Quaternion.identity);
                }
                if (levelEffect)
                {
                    levelEffect.transform.parent = missileObject.transform;

                    levelEffect.transform.localPosition = Vector3.forward * 1.0f;
                    levelEffect.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                }
            }

            GameManager.Instance.LaunchSpecialMissile();
        }
        else
        {

            if (GameManager.Instance.BattleUI.EnemyMissileSpriteUI)
            {
                int nItemId = isSpecialMissle ? GameManager.Instance.CurrentEnemyMissileID : 5000000;
                if (DataTable.Instance.m_mapItemMissile.ContainsKey(nItemId))
                    GameManager.Instance.BattleUI.EnemyMissileSpriteUI.spriteName = DataTable.Instance.m_mapItemMissile[nItemId].Sresource;

            }
        }
    }

    /// <summary>
    /// Plain launch with base damage. It resets the lock-on time but never reads the gauge, so
    /// level counters and level effects stay untouched. The hit is still rolled here in single-game
    /// mode.
    /// </summary>
    public void LaunchDefaultMissile()
    {
        MissileLaunchCount_++;
        if (LockOnBox != null)
        {
            LockOnBox.AccumulatedLockOnTime = 0.0f;
        }

        Object missile = IsEnemyMissileLauncher ? DefaultEnemyMissileResource : DefaultMissileResource;

        // Target 의 방향에 맞게 launch.
        Vector3 aimingTargetDir = this.Target.transform.position - this.gameObject.transform.position;
        Quaternion rot = new Quaternion();
        if (IsChaserMissileLauncher)
        {
            // Missile 이 타겟을 향해 퍼져나가는 게 아니라 똑같은 방향으로 직진하도록 한다.
            rot = Quaternion.FromToRotation(Vector3.forward, aimingTargetDir.normalized);
        }
        else
        {
            // Missile 은 타겟을 향해 포물선을 그리며 퍼져나간다.
            // Vector3.Right, Vector3.Forward 의 중간값인 60% 을 수직방향으로 적용하는 식으로 정해보자.
            Quaternion up = Quaternion.FromToRotation(Vector3.right, aimingTargetDir.normalized);
            Quaternion forward = Quaternion.FromToRotation(Vector3.forward, aimingTargetDir.normalized);
            rot = Quaternion.Slerp(up, forward, 0.6f);
        }

        // Instiate Missile.
        GameObject missileObject = (GameObject)Instantiate(missile, this.gameObject.transform.position, rot);
        MissileMove moveScript = missileObject.GetComponent<MissileMove>();
        moveScript.Target = this.Target;
        moveScript.SetEnemyMissile(IsEnemyMissileLauncher);
        moveScript.SetChaserMissile(IsChaserMissileLauncher);
        moveScript.HasReceivedHitResult = true;

        moveScript.MissileDamage = MissileDamage;
        moveScript.MissileDotDamage = 0.0f;
        moveScript.MissileDotDuration = 0.0f;
        moveScript.MissileMovementDown = 0.0f;
        moveScript.MissileMovementDownDuration = 0.0f;
        moveScript.MissileHasOilEffect = false;

        if (GameManager.Instance.IsSingleGameMode)
        {
            int random = UnityEngine.Random.Range(0, 100);
            if (random < EnemyMissileDodgePossibility)
            {
                moveScript.HitResult = false;

                // 적 Missile 을 Dodge 했을 경우,
                if (IsEnemyMissileLauncher == false)
                {
                    // 회피이펙트 출력 및 미사일 데미지 0으로 처리
                    GameManager.Instance.OnUseDodging(5.0f);
                }
            }
        }

        if (!IsEnemyMissileLauncher)
        {
            // Player default shots report through GameManager.LaunchDefaultMissile rather than
            // LaunchSpecialMissile.
            GameManager.Instance.LaunchDefaultMissile();
        }
        else
        {

		
			if ( GameManager.Instance.BattleUI.EnemyMissileSpriteUI)
			{
				// Enemy default shots always look up the sprite for id 5000000.
				int nItemId = 5000000 ;
             if (DataTable.Instance.m_mapItemMissile.ContainsKey(nItemId))
					GameManager.Instance.BattleUI.EnemyMissileSpriteUI.spriteName = DataTable.Instance.m_mapItemMissile[nItemId].Sresource;
			}
        }
    }

    /// <summary>
    /// Same steps as LaunchDefaultMissile, plus the tutorial flag passed to
    /// bIsSpecialAttackForTutorial (true by default).
    /// </summary>
    public void LaunchDefaultMissileAKForTutorial(bool IsSpecialAttack = true)
    {
        MissileLaunchCount_++;
        if (LockOnBox != null)
        {
            LockOnBox.AccumulatedLockOnTime = 0.0f;
        }

        Object missile = IsEnemyMissileLauncher ? DefaultEnemyMissileResource : DefaultMissileResource;

        // Target 의 방향에 맞게 launch.
        Vector3 aimingTargetDir = this.Target.transform.position - this.gameObject.transform.position;
        Quaternion rot = new Quaternion();
        if (IsChaserMissileLauncher)
        {
            // Missile 이 타겟을 향해 퍼져나가는 게 아니라 똑같은 방향으로 직진하도록 한다.
            rot = Quaternion.FromToRotation(Vector3.forward, aimingTargetDir.normalized);
        }
        else
        {
            // Missile 은 타겟을 향해 포물선을 그리며 퍼져나간다.
            // Vector3.Right, Vector3.Forward 의 중간값인 60% 을 수직방향으로 적용하는 식으로 정해보자.
            Quaternion up = Quaternion.FromToRotation(Vector3.right, aimingTargetDir.normalized);
            Quaternion forward = Quaternion.FromToRotation(Vector3.forward, aimingTargetDir.normalized);
            rot = Quaternion.Slerp(up, forward, 0.6f);
        }

        // Instiate Missile.
        GameObject missileObject = (GameObject)Instantiate(missile, this.gameObject.transform.position, rot);
        MissileMove moveScript = missileObject.GetComponent<MissileMove>();
        moveScript.Target = this.Target;
        moveScript.SetEnemyMissile(IsEnemyMissileLauncher);
        moveScript.SetChaserMissile(IsChaserMissileLauncher);
        moveScript.HasReceivedHitResult = true;

        moveScript.MissileDamage = MissileDamage;
        moveScript.MissileDotDamage = 0.0f;
        moveScript.MissileDotDuration = 0.0f;
        moveScript.MissileMovementDown = 0.0f;
        moveScript.MissileMovementDownDuration = 0.0f;
        moveScript.MissileHasOilEffect = false;
        moveScript.bIsSpecialAttackForTutorial = IsSpecialAttack;

        if (GameManager.Instance.IsSingleGameMode)
        {
            int random = UnityEngine.Random.Range(0, 100);
            if (random < EnemyMissileDodgePossibility)
            {
                moveScript.HitResult = false;

                // 적 Missile 을 Dodge 했을 경우,
                if (IsEnemyMissileLauncher == false)
                {
                    // 회피이펙트 출력 및 미사일 데미지 0으로 처리
                    GameManager.Instance.OnUseDodging(5.0f);
                }
            }
        }

        if (!IsEnemyMissileLauncher)
        {
            GameManager.Instance.LaunchDefaultMissile();
        }
        else
        {

            if (GameManager.Instance.BattleUI.EnemyMissileSpriteUI)
            {
                int nItemId = 5000000;
                if (DataTable.Instance.m_mapItemMissile.ContainsKey(nItemId))
                    GameManager.Instance.BattleUI.EnemyMissileSpriteUI.spriteName = DataTable.Instance.m_mapItemMissile[nItemId].Sresource;
            }
        }
    }
    
    // called from network.
    public void OnLaunchEnemySpecialMissile()
    {
        // Launch relayed over the network. It spends a special shot if one is left and spawns with
        // the launcher's own rotation instead of aiming at Target. It applies no lock-on ratio and
        // increments no counters. No dodge roll or tutorial bookkeeping runs here.
        bool isSpecialMissle = false;
        Object missile = IsEnemyMissileLauncher ? DefaultEnemyMissileResource : DefaultMissileResource;

        if (SpecialMissileCount > 0)
        {
            missile = IsEnemyMissileLauncher ?
                SpecialEnemyMissileResource : SpecialMissileResource;
            if (missile == null)
            {
                missile = IsEnemyMissileLauncher ?
                DefaultEnemyMissileResource : DefaultMissileResource;
            }

            SpecialMissileCount--;
            isSpecialMissle = true;
        }

        // Instiate Missile.
        GameObject missileObject = (GameObject)Instantiate(missile, this.gameObject.transform.position, this.gameObject.transform.rotation);
        MissileMove moveScript = missileObject.GetComponent<MissileMove>();
        moveScript.Target = this.Target;
        moveScript.SetEnemyMissile(IsEnemyMissileLauncher);
        moveScript.SetChaserMissile(IsChaserMissileLauncher);
        // False marks the hit as pending; the queued entry gets its result from
        // OnEnemyMissileHitResult.
        moveScript.HasReceivedHitResult = false;

        if (isSpecialMissle)
        {
            float damage = SpecialMissileAdditionalDamage + SpecialMissileDamageRatio * MissileDamage;
            // Example: additional 0, ratio 1.1 and MissileDamage 200 give 220, whatever the
            // lock-on gauge shows.
            moveScript.MissileDamage = (int)damage;
            moveScript.MissileDotDamage = SpecialMissileDotDamage;
            moveScript.MissileDotDuration = SpecialMissileDotDuration;
            moveScript.MissileMovementDown = SpecialMissileMovementDown;
            moveScript.MissileMovementDownDuration = SpecialMissileMovementDownDuration;
			moveScript.MissileHasOilEffect = SpecialMissileHasOilEffect;
            moveScript.MissileID = SpecialMissileID;
        }
        else
        {
            moveScript.MissileDamage = MissileDamage;
            moveScript.MissileDotDamage = 0.0f;
            moveScript.MissileDotDuration = 0.0f;
            moveScript.MissileMovementDown = 0.0f;
            moveScript.MissileMovementDownDuration = 0.0f;
            moveScript.MissileHasOilEffect = false;
        }

        // Add missile to list. hitResult 는 수신 시점에 동기화된다.
        EnemyMissileList.Add(moveScript);

        // The sprite is chosen by the same rule as for locally decided enemy launches.
        if (GameManager.Instance.BattleUI.EnemyMissileSpriteUI)
        {
            int nItemId = isSpecialMissle ? GameManager.Instance.CurrentEnemyMissileID : 5000000;
            if (DataTable.Instance.m_mapItemMissile.ContainsKey(nItemId))
                GameManager.Instance.BattleUI.EnemyMissileSpriteUI.spriteName = DataTable.Instance.m_mapItemMissile[nItemId].Sresource;
        }
    }

    // called from network
    public void OnLaunchEnemyDefaultMissile()
    {
        // Default counterpart of OnLaunchEnemySpecialMissile: base damage, no effects, queued for
        // a network hit result, sprite id 5000000.
        Object missile = IsEnemyMissileLauncher ? DefaultEnemyMissileResource : DefaultMissileResource;

        // Instiate Missile.
        GameObject missileObject = (GameObject)Instantiate(missile, this.gameObject.transform.position, this.gameObject.transform.rotation);
        MissileMove moveScript = missileObject.GetComponent<MissileMove>();
        moveScript.Target = this.Target;
        moveScript.SetEnemyMissile(IsEnemyMissileLauncher);
        moveScript.SetChaserMissile(IsChaserMissileLauncher);
        moveScript.HasReceivedHitResult = false;

        moveScript.MissileDamage = MissileDamage;
        moveScript.MissileDotDamage = 0.0f;
        moveScript.MissileDotDuration = 0.0f;
        moveScript.MissileMovementDown = 0.0f;
        moveScript.MissileMovementDownDuration = 0.0f;
        moveScript.MissileHasOilEffect = false;

        // Add missile to list. hitResult 는 수신 시점에 동기화된다.
        EnemyMissileList.Add(moveScript);

        if (GameManager.Instance.BattleUI.EnemyMissileSpriteUI)
        {

			int nItemId = 5000000 ;
			if (DataTable.Instance.m_mapItemMissile.ContainsKey(nItemId))
				GameManager.Instance.BattleUI.EnemyMissileSpriteUI.spriteName = DataTable.Instance.m_mapItemMissile[nItemId].Sresource;
        }
    }

    public void OnEnemyMissileHitResult(bool hitResult)
    {
        // Applies a received result to the oldest pending network missile and drops it from the
        // queue. With the queue empty, the result is discarded.
        if (EnemyMissileList.Count > 0)
        {
            EnemyMissileList[0].HitResult = hitResult;
            EnemyMissileList[0].HasReceivedHitResult = true;

            // A miss also calls MissingTarget on that missile right away, before it leaves the
            // queue.
            if (!hitResult)
            {
                // 사이드 미사일 깔끔하게 지우기.
                EnemyMissileList[0].MissingTarget();
            }

            // RemoveAt(0) shifts the list, so the next result goes to the next-oldest missile.
            EnemyMissileList.RemoveAt(0);
        }
        else
        {
            // there are no missiles.
        }
    }
	public void SetNPCAutoLauchData(int iPossibility)
    {
        // Sets the NPC fire chance and restarts the current wait from zero. The failed flag and
        // the variation keep their values, so the next wait may still be the short retry interval.
        NPCAutoLaunchPossibility = iPossibility;
		NPCAutoLaunchElapsedTime = 0;
    }
}
