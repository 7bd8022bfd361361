/*
 * Tracks one battle aircraft's hit points and applies the damage it takes from bullet and missile
 * triggers, for either the player's or the enemy's side as chosen by IsPlayerAirCraft. A trigger
 * enters directly or is relayed by another collider through OnTriggerEnterByOtherCollider, and is
 * routed by tag to DamageByBullet or DamageByMissile. Those build an integer damage from ratios, a
 * random spread, criticals, shields and buffs, then call SetAirCraftHP, which records repairs and
 * hands off to DamageEffectProcess for HP UI, smoke, or death handling. Use* and Set* methods
 * start timers that Update counts down every frame, and LateUpdate shakes the GameManager's Dodger
 * object. Boss fighters also pick the player turret's target and switch global material modes from
 * their turrets' repair states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most branches hinge on IsPlayerAirCraft. The enemy side always applies bullet and missile damage
/// and reports its HP to GameManager. The player side changes HP only in single-player mode or when
/// NetworkManager's IsMissingOnKeepHole is set.
/// </summary>
public class AirCraft : MonoBehaviour
{
	/// <summary>
	/// Decides which projectile tags hurt this aircraft (EnemyBullet/EnemyMissile versus
	/// Bullet/Missile), whether shakes and most buff visuals are spawned, and which GameManager
	/// counters and BattleUI alarms are updated.
	/// </summary>
	public bool IsPlayerAirCraft = false;
	/// <summary>
	/// When set on the player aircraft, each incoming bullet has a 39 in 100 chance of being
	/// discarded without damage (a random 61 to 99 out of 0 to 99).
	/// </summary>
	public bool IsUserNPCBattle = false;
	public bool IsChaser = false;

	/// <summary>
	/// Name of a prefab in the "Fighter" asset bundle that Start instantiates as a child model;
	/// when empty, no model is added.
	/// </summary>
	public string FighterResourceName = string.Empty;
	/// <summary>
	/// Prefab from the "Fighter" bundle spawned by PlayDodgingCutscene on the player side.
	/// </summary>
	public string DodgingFighterResourceName = string.Empty;

	/// <summary>
	/// Multiplier, 2 by default, applied to every bullet and missile hit taken while
	/// IsBerserkDamageMode is on.
	/// </summary>
	public float BerserkDamageRatio
	{
		get
		{
			return BerserkDamageRatio_;
		}
		set
		{
			BerserkDamageRatio_ = value;
		}
	}
	/// <summary>
	/// Written into each boss body collider's DamageRatio while the boss is not in its weak state;
	/// 0.1 by default.
	/// </summary>
	public float BossFighterDamageRatioInNormalState
	{
		get
		{
			return BossFighterDamageRatioInNormalState_;
		}
		set
		{
			BossFighterDamageRatioInNormalState_ = value;
		}
	}
	/// <summary>
	/// Written into those colliders when every turret is under repair, which is the weak state; 1.0
	/// by default.
	/// </summary>
	public float BossFighterDamageRatioInWeakState
	{
		get
		{
			return BossFighterDamageRatioInWeakState_;
		}
		set
		{
			BossFighterDamageRatioInWeakState_ = value;
		}
	}

	
	/// <summary>
	/// InitializeHPUI and DamageEffectProcess refresh the slider, and the label with it, only when
	/// this slider is assigned; the slider value is AirCraftHP / AirCraftMaxHP in the 0 to 1 range.
	/// </summary>
	public UISlider AirCraftHP_UISlider = null;
	/// <summary>
	/// Shows HP as a percentage of AirCraftOriginalMaxHP rather than AirCraftMaxHP; see
	/// UpdateHPLabelUI.
	/// </summary>
	public UILabel AirCraftHP_UILabel = null;

	public InjuryEffect InjuryUIEffect = null;
	public ShieldEffect ShieldUIEffect = null;
	public MissileDamageEffect MissileDamageUIEffect = null;
	public OilHitEffect OilHitEffect = null;

	/// <summary>
	/// Countdown labels and item sprites for the three timed items. When a timer ends, its label is
	/// hidden and the item sprite is set to the battle UI's empty item sprite.
	/// </summary>
	public UILabel ShieldRemainTimeLabel;
	public UILabel BoostRemainTimeLabel;
	public UILabel DodgingRemainTimeLabel;

	public UISprite ShieldItemSprite;
	public UISprite BoostItemSprite;
	public UISprite DodgingItemSprite;

	/// <summary>
	/// AirCraftOriginalMaxHP is the base of the percentage label. AirCraftMaxHP caps HP in
	/// SetAirCraftHP and drives the slider and the smoke thresholds, so the two displays can
	/// disagree when these values differ.
	/// </summary>
	public int AirCraftOriginalMaxHP = 1000;
	public int AirCraftMaxHP = 1000;
	public int AirCraftHP = 1000;
	/// <summary>
	/// Base damage of one bullet received by this aircraft, before every ratio in DamageByBullet is
	/// applied.
	/// </summary>
	public int BulletDamage = 5;

	/// <summary>
	/// Visual switch checked by the hit flash, buff visuals, spark spawning and black smoke. When
	/// false, those visuals are hidden or not spawned, but damage is unchanged. InitializeEffects
	/// resets it to true.
	/// </summary>
	public bool EnableHitEffect = true;

	/// <summary>
	/// Its ParticleSystem.loop flag serves UpdateHitEffect as the on/off state. On the player side
	/// its parent transform also anchors the boost visual and the dodge cutscene fighter.
	/// </summary>
	public GameObject HitEffect = null;

	public GameObject FrontLeftGun = null;
	public GameObject FrontRightGun = null;
	public GameObject BackLeftGun = null;
	public GameObject BackRightGun = null;
	public List<GameObject> ExtraGunList = null;
	public GameObject MissileLauncher = null;

	public GameObject LeftWhiteSmoke = null;
	public GameObject RightWhiteSmoke = null;
	/// <summary>
	/// The black smokes and the partial explosion are hidden at Start and switched on by
	/// DamageEffectProcess at 60%, 40% and 20% of AirCraftMaxHP.
	/// </summary>
	public GameObject LeftBlackSmoke = null;
	public GameObject RightBlackSmoke = null;
	public GameObject PartialExplosionEffect = null;

	/// <summary>
	/// Assigned reference used by the calls written as this.GameManager, namely BattleUI and
	/// SetCurrentEnemyHP; other calls go through GameManager.Instance.
	/// </summary>
	public GameManager GameManager = null;

	/// <summary>
	/// Built hidden once in InitializeEffects, shown for three seconds after an oil missile hits
	/// the enemy aircraft, and hidden again by UpdateOilEffect.
	/// </summary>
	public GameObject OilMissileHitEffect = null;

	/// <summary>
	/// Copied from GameManager.EnemyBossHasBerserkMode for boss fighters at Start; while false, the
	/// boss never enters berserk.
	/// </summary>
	public bool IsEnableBerserkState = false;
	private bool IsBerserkState_ = false;

	/// <summary>
	/// True for a boss while at least one turret is under repair and at least one is still working;
	/// see UpdateBossFighterTurretRepairState.
	/// </summary>
	public bool IsBerserkState
	{
		get
		{
			return IsBerserkState_;
		}
	}

	private bool IsBerserkDamageMode_ = false;

	/// <summary>
	/// Set from the opposing boss's berserk state. While on, every hit this aircraft takes is
	/// multiplied by BerserkDamageRatio.
	/// </summary>
	public bool IsBerserkDamageMode
	{
		get
		{
			return IsBerserkDamageMode_;
		}
		set
		{
			IsBerserkDamageMode_ = value;
		}
	}

	
	/// <summary>
	/// Enables turret tracking at Start. BossFighterColliderList must then be assigned, because it
	/// is iterated without a null check.
	/// </summary>
	public bool IsBossFighter = false;

	public List<AirCraftCollider> BossFighterColliderList = null;
	/// <summary>
	/// Filled at Start with every child AirCraftCollider that has a LinkedTurret, in
	/// GetComponentsInChildren order. That order decides which working turret becomes the player
	/// turret's target.
	/// </summary>
	private List<AirCraftCollider> BossFighterTurretColliderList = new List<AirCraftCollider>();

	private float BerserkDamageRatio_ = 2f;

	private float BossFighterDamageRatioInNormalState_ = 0.1f;
	private float BossFighterDamageRatioInWeakState_ = 1f;

	private bool IsUnderRepairAllTurretsOfBossFighter_ = false;

	/// <summary>
	/// True while every turret collider reports IsUnderRepair, and also for a boss with no turret
	/// colliders; it selects the weak-state damage ratio.
	/// </summary>
	public bool IsUnderRepairAllTurretsOfBossFighter
	{
		get
		{
			return IsUnderRepairAllTurretsOfBossFighter_;
		}
	}


	private bool IsNeedPilotCardBuffHPCheck_ = false;

	/// <summary>
	/// One-shot trigger: DamageEffectProcess calls GameManager.CheckPilotCardBuffAtHPCheck the
	/// first time HP falls below PilotCardBuffHPCheckValue, then clears this flag. It must be set
	/// again to re-arm.
	/// </summary>
	public bool IsNeedPilotCardBuffHPCheck
	{
		get
		{
			return IsNeedPilotCardBuffHPCheck_;
		}
		set
		{
			IsNeedPilotCardBuffHPCheck_ = value;
		}
	}
	
	private int PilotCardBuffHPCheckValue_ = 0;

	public int PilotCardBuffHPCheckValue
	{
		get
		{
			return PilotCardBuffHPCheckValue_;
		}
		set
		{
			PilotCardBuffHPCheckValue_ = value;
		}
	}


	private Object BulletHitResource = null;

	/// <summary>
	/// Spark prefabs. BulletHitResource is spawned on the player side; on the enemy side, body hits
	/// use the critical spark and wing hits the base spark. The names are kept so the setters skip
	/// reloading the same prefab.
	/// </summary>
	private string BulletHitResourceName = "Sparks";
	private Object EnemyBulletHitResource = null;
	private string EnemyBulletHitResourceName = "Spark_base";
	private Object EnemyBulletCriticalHitResource = null;
	private string EnemyBulletCriticalHitResourceName = "Spark_critical";

	/// <summary>
	/// Explosion and bomb prefabs loaded once at Start and instantiated per hit or at death.
	/// </summary>
	private Object ExplosionResource = null;
	private Object MissileBombResource = null;
	private Object BirdMissileBombResource = null;

	/// <summary>
	/// Seconds left of the hit flash. It is set to HitEffectExistanceTime on any HP drop and by
	/// PlayerDamageProcess in single-player mode, and counted down by UpdateHitEffect. It also
	/// gates the player's bullet spark.
	/// </summary>
	private float HitTime = 0.0f;

	private float HitEffectExistanceTime = 0.5f;


	/// <summary>
	/// Accumulates every frame, even with no grenade dots queued, and is reset each time a grenade
	/// dot cycle fires.
	/// </summary>
	private float GrenadeDotElapsedTime = 0.0f;

	/// <summary>
	/// One stacked damage-over-time entry: the damage it adds on each cycle and its remaining
	/// lifetime in seconds.
	/// </summary>
	public class GrenadeDot
	{
		public int GrenadeDotDamage;
		public float GrenadeDotRemainTime;
	}

	/// <summary>
	/// Queue of grenade dots with the oldest at the front, capped at MaxGrenadeDotCount by
	/// AddGrenadeDot.
	/// </summary>
	private Queue<GrenadeDot> GrenadeDotQueue = new Queue<GrenadeDot>();

	private int MaxGrenadeDotCount_ = 6;

	/// <summary>
	/// Overwritten by each GRENADE_DOT bullet that hits, just before that bullet's dot is added.
	/// </summary>
	public int MaxGrenadeDotCount
	{
		get
		{
			return MaxGrenadeDotCount_;
		}
		set
		{
			MaxGrenadeDotCount_ = value;
		}
	}

	/// <summary>
	/// Seconds between grenade dot ticks; 60 until a GRENADE_DOT bullet replaces it with its own
	/// cycle.
	/// </summary>
	private float GrenadeDotCycle = 60.0f;

	/// <summary>
	/// Missile damage-over-time: damage per tick, seconds left, and time since the last tick. Each
	/// damaging missile overwrites all three, so dots from successive missiles do not stack.
	/// </summary>
	private int MissileDotDamage = 0;
	private float MissileDotDuration = 0.0f;
	private float MissileDotElapsedTime = 0.0f;

	private Object MissileShieldResource = null;

	/// <summary>
	/// A MissileShieldLifeTime of 0 marks a basic shield, which never times out and lasts until a
	/// missile uses it up. A positive lifetime marks an item shield, which UpdateMissileShield
	/// counts down.
	/// </summary>
	private bool IsUsingMissileShield = false;
	private float MissileShieldLifeTime = 0.0f;
	private float MissileShieldElapsedTime = 0.0f;
	private float MissileShieldDamageRatio = 1.0f;

	private float BasicShieldDamageRatio = 1.0f;	// 아이템 쉴드 이전에 Reserved 되는 쉴드용.
	/// <summary>
	/// Set while a basic shield waits behind an item shield. It is re-applied through
	/// GameManager.UseMissileShield when the item shield expires or is used up.
	/// </summary>
	private bool IsReservedBasicShield = false;

	/// <summary>
	/// Missile shield visual, created on first use by UseMissileShield and then reused by toggling
	/// it active.
	/// </summary>
	private GameObject ShieldEffect = null;

	private GameObject BoostEffect = null;
	private Object BoostResource = null;
	private Object EnemyBoostResource = null;

	/// <summary>
	/// Seconds of boost left. In this class only the boost visual and its countdown label depend on
	/// it.
	/// </summary>
	private float BoostTime = 0.0f;


	/// <summary>
	/// While positive, a missile with a positive hit result is turned into a miss in
	/// DamageByMissile, except for tutorial special attacks.
	/// </summary>
	private float DodgingTime_ = 0.0f;

	public float DodgingTime
	{
		get
		{
			return DodgingTime_;
		}
	}

	/// <summary>
	/// Multiplier on incoming bullet damage set by UseTurretShield; it returns to 1 when
	/// TurretShieldTime runs out.
	/// </summary>
	private float DamageRatioByTurretShield = 1.0f;

	private float TurretShieldTime = 0.0f;

	private GameObject TurretShieldEffect = null;

	private Object TurretShieldResource = null;
	private Object TurretDamageEnchantResource = null;
	private Object MissileDamageEnchantResource = null;

	/// <summary>
	/// These timers drive only the enchant visuals. The damage and critical bonuses run on the
	/// separate *IncTime timers set by the Set*IncByEnchant methods.
	/// </summary>
	private float TurretDamageEnchantTime = 0.0f;
	private float MissileDamageEnchantTime = 0.0f;

	private GameObject TurretDamageEnchantEffect = null;
	private GameObject MissileDamageEnchantEffect = null;

	private Object TurretCriPossEnchantResource = null;
	private Object MissileCriPossEnchantResource = null;

	private float TurretCriticalPossibilityEnchantTime = 0.0f;
	private float MissileCriticalPossibilityEnchantTime = 0.0f;

	private GameObject TurretCriticalPossibilityEnchantEffect = null;
	private GameObject MissileCriticalPossibilityEnchantEffect = null;

	/// <summary>
	/// Turret and missile damage multipliers from enchants, applied to damage this aircraft
	/// receives; each returns to 1 when its IncTime reaches zero.
	/// </summary>
	private float TurretDamageIncTime = 0.0f;
	private float TurretDamageRatioByEnchant = 1.0f;

	private float MissileDamageIncTime = 0.0f;
	private float MissileDamageRatioByEnchant = 1.0f;

	/// <summary>
	/// Critical bonuses on the per-thousand scale, added to the base critical roll; each returns to
	/// 0 when its IncTime reaches zero.
	/// </summary>
	private float TurretCriPossIncTime = 0.0f;
	private int TurretCriPossIncByEnchant = 0;

	private float MissileCriPossIncTime = 0.0f;
	private int MissileCriPossIncByEnchant = 0;

	/// <summary>
	/// Seconds left of the global oil material mode; each new oil hit resets it to 3.
	/// </summary>
	private float AircraftOilEffectRemainTime = 0.0f;
	/// <summary>
	/// Limits the network battle-result request to one call per aircraft, even if HP is set to zero
	/// again.
	/// </summary>
	private bool HasRequestedBattleResult = false;


	// 데미지 출력 화면용 수치
	private int MissileHitCount_ = 0;

	/// <summary>
	/// Incremented once per missile that deals damage; dodged or missed missiles are not counted.
	/// </summary>
	public int MissileHitCount
	{
		get
		{
			return MissileHitCount_;
		}
		set
		{
			MissileHitCount_ = value;
		}
	}

	/// <summary>
	/// Counted per bullet that passes the NPC-battle and tutorial checks, split by whether the hit
	/// was on the body or a wing.
	/// </summary>
	private int BulletBodyHitCount_ = 0;

	public int BulletBodyHitCount
	{
		get
		{
			return BulletBodyHitCount_;
		}
	}

	private int BulletWingHitCount_ = 0;

	public int BulletWingHitCount
	{
		get
		{
			return BulletWingHitCount_;
		}
	}


	/// <summary>
	/// Damage actually removed, each hit capped at the HP left, so overkill is not counted: with 30
	/// HP left, a 100-point hit adds 30. Turret totals include grenade dots, and missile totals
	/// include missile dots.
	/// </summary>
	public int MissileACCDamage = 0;

	/// <summary>
	/// Largest single hit recorded, taken before the HP cap.
	/// </summary>
	public int MissileMaxDamage = 0;

	public int TurretACCDamage = 0;

	public int TurretMaxDamage = 0;

	/// <summary>
	/// Total HP gained through SetAirCraftHP, capped at AirCraftMaxHP; used by the damage
	/// consistency check there.
	/// </summary>
	public int RepairHPAmount = 0;


	/// <summary>
	/// Shake state for the GameManager's Dodger object. StartShaking sets the time left and the
	/// intensities, and RollShakingIntensity then decays by RollShakingIntensityDecreaseSpeed per
	/// second.
	/// </summary>
	private float ShakingRemainTime = 0.0f;

	private float ShakingLifeTime = 0.5f;
	private float PositionShakingIntensity = 0.3f;
	private float RollShakingInitialIntensity = 10.0f;
	private float RollShakingIntensity = 10.0f;
	private float RollShakingIntensityDecreaseSpeed = 10.0f;
	private float RollShakingElapsedTime = 0.0f;
	/// <summary>
	/// Angular frequency of the roll sine in radians per second; 20 gives a period of about 0.31 s.
	/// </summary>
	private float RollShakingPrequency = 20.0f;
	/// <summary>
	/// Last roll angle applied, so each frame adds only the change and the rotation follows the
	/// sine instead of summing it.
	/// </summary>
	private float RollShakingPrevValue = 0.0f;


	/// <summary>
	/// Setup order is the fighter model, then the effect prefabs, the boss turret state, and
	/// finally the HP UI. The effect prefabs loaded here are what every later hit and buff spawns.
	/// </summary>
	void Start()
	{
		InitializeFighterMesh();
		InitializeEffects();
		InitializeBossFighter();
		InitializeHPUI();
	}

	/// <summary>
	/// Adds a replacement fighter model as a child. The prefab's world position and rotation, read
	/// right after Instantiate, are reused as local values, so its authored placement becomes an
	/// offset from this aircraft. Nothing happens if the bundle has no such asset.
	/// </summary>
	private void InitializeFighterMesh()
	{
		// Fighter Mesh 교체 (작은 HP 기체 제거 용)
		if (FighterResourceName != string.Empty)
		{
			Object FighterResource = GameManager.Instance.LoadResourceOfAssetBundle("Fighter", FighterResourceName);
			
			if (FighterResource)
			{
				GameObject Fighter = (GameObject)Instantiate(FighterResource);
				// 포지션 재정의 해줘야 할 수 있음
				Vector3 BasePos = Fighter.transform.position;
				Quaternion BaseRot = Fighter.transform.rotation;
				
				Fighter.transform.parent = this.gameObject.transform;
				Fighter.transform.localPosition = BasePos;
				Fighter.transform.localRotation = BaseRot;
			}
		}
	}

	/// <summary>
	/// Loads each effect prefab from the "Effect" bundle once and builds the oil effect as a hidden
	/// child at the aircraft's origin. It also hides the damage visuals so they stay off until
	/// DamageEffectProcess turns them on.
	/// </summary>
	private void InitializeEffects()
	{
		// HitPrefab //  Sparks
		BulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", BulletHitResourceName);
		EnemyBulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", EnemyBulletHitResourceName);
		EnemyBulletCriticalHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", EnemyBulletCriticalHitResourceName);

		ExplosionResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "aircraft_explosion");
		MissileBombResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "missile_bomb");
		BirdMissileBombResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "FX_P_BirdHit_001");
		MissileShieldResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "missile_shield");
		TurretShieldResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "turret_shield");
		TurretDamageEnchantResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "turret_damage_enchant");
		MissileDamageEnchantResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "missile_damage_enchant");
		TurretCriPossEnchantResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "turret_cri_poss_enchant");
		MissileCriPossEnchantResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "missile_cri_poss_enchant");

		BoostResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Booster_self");
		EnemyBoostResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Booster_enemy");

		Object oilObj = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "oil_Hit_Enemy");
		if (oilObj)
		{
			OilMissileHitEffect = (GameObject)Instantiate(oilObj, transform.position, transform.rotation);
			
			if (OilMissileHitEffect)
			{
				OilMissileHitEffect.transform.parent = transform;
				OilMissileHitEffect.transform.localPosition = Vector3.zero;
				OilMissileHitEffect.transform.localRotation = Quaternion.identity;
				OilMissileHitEffect.SetActive(false);
			}
		}

		if (LeftBlackSmoke)
		{
			LeftBlackSmoke.SetActive(false);
		}

		if (RightBlackSmoke)
		{
			RightBlackSmoke.SetActive(false);
		}
	
		if (PartialExplosionEffect)
		{
			PartialExplosionEffect.SetActive(false);
		}

		if (HitEffect)
		{
			HitEffect.SetActive(false);
		}

		EnableHitEffect = true;
	}

	/// <summary>
	/// For boss fighters only. It takes the berserk and auto-repair options from GameManager,
	/// collects the turret colliders, and puts every body collider in the normal ratio. It then
	/// evaluates turret state once, so the player's turret gets its first target.
	/// </summary>
	private void InitializeBossFighter()
	{
		if (IsBossFighter)
		{
			IsEnableBerserkState = GameManager.Instance.EnemyBossHasBerserkMode;

			// Cleared first so a repeated call does not add the same colliders twice.
			BossFighterTurretColliderList.Clear();

			AirCraftCollider[] ColliderList = GetComponentsInChildren<AirCraftCollider>();

			foreach (AirCraftCollider Collider in ColliderList)
			{
				if (Collider.LinkedTurret != null)
				{
					Collider.IsEnableAutoRepair = GameManager.Instance.EnmeyBossRepairEnable;

					BossFighterTurretColliderList.Add(Collider);
				}
			}

			foreach(AirCraftCollider BossFighterCollider in BossFighterColliderList)
			{
				// The normal ratio is set here because UpdateBossFighterTurretRepairState rewrites
				// ratios only when the weak state flips, and its stored state starts as false.
				BossFighterCollider.DamageRatio = BossFighterDamageRatioInNormalState;
			}

			UpdateBossFighterTurretRepairState();
		}
	}

	/// <summary>
	/// Swaps the spark prefab only when the name differs and the load succeeds. On a failed load
	/// the previous prefab and name are kept, so a later call with the same name tries again.
	/// </summary>
	public void SetBulletHitResource(string bulletHitResourceName)
	{
		if (bulletHitResourceName != BulletHitResourceName)
		{
			Object bulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", bulletHitResourceName);
			
			if (bulletHitResource != null)
			{
				BulletHitResource = bulletHitResource;
				BulletHitResourceName = bulletHitResourceName;
			}
		}
	}

	/// <summary>
	/// Same rule as SetBulletHitResource, applied to the spark used for enemy wing hits.
	/// </summary>
	public void SetEnemyBulletHitResource(string bulletHitResourceName)
	{
		if (bulletHitResourceName != EnemyBulletHitResourceName)
		{
			Object bulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", bulletHitResourceName);
			
			if (bulletHitResource != null)
			{
				EnemyBulletHitResource = bulletHitResource;
				EnemyBulletHitResourceName = bulletHitResourceName;
			}
		}
	}

	/// <summary>
	/// Same rule as SetBulletHitResource, applied to the spark used for enemy body hits.
	/// </summary>
	public void SetEnemyBulletCriticalHitResource(string bulletHitResourceName)
	{
		if (bulletHitResourceName != EnemyBulletCriticalHitResourceName)
		{
			Object bulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", bulletHitResourceName);
			
			if (bulletHitResource != null)
			{
				EnemyBulletCriticalHitResource = bulletHitResource;
				EnemyBulletCriticalHitResourceName = bulletHitResourceName;
			}
		}
	}

	private void InitializeHPUI()
	{
		if (AirCraftHP_UISlider != null)
		{
			// Casting to float avoids integer division: 750 HP of 1000 gives 0.75 rather than 0.
			float maxhp = AirCraftMaxHP;
			float hp = AirCraftHP;
			AirCraftHP_UISlider.sliderValue = hp / maxhp;

			UpdateHPLabelUI();
		}
	}


	/// <summary>
	/// Each Update* call below counts its own timer down by Time.deltaTime, then undoes its buff or
	/// hides its effect once that timer reaches zero.
	/// </summary>
	void Update()
	{
		if (rigidbody != null)
		{
			// Forces the rigidbody awake every frame so the physics engine never leaves it
			// sleeping.
			rigidbody.WakeUp();
		}

		UpdateHitEffect();
		UpdateDotDamage();

		UpdateBoost();
		UpdateDodging();
		UpdateMissileShield();
		UpdateTurretShield();

		UpdateTurretDamageEnchant();
		UpdateTurretDamageIncByEnchant();
		UpdateMissileDamageEnchant();
		UpdateMissileDamageIncByEnchant();

		UpdateTurretCriticalPossibilityEnchant();
		UpdateTurretCriPossIncByEnchant();
		UpdateMissileCriticalPossibilityEnchant();
		UpdateMissileCriPossIncByEnchant();

		UpdateOilEffect();
	}

	void LateUpdate()
	{
		// Shaking runs in LateUpdate, after every Update of the frame, and is skipped while time
		// is paused at timeScale 0.
		if (Time.timeScale > 0.0f)	UpdateShaking();
	}


	/// <summary>
	/// Uses ParticleSystem.loop as the on/off state. While HitTime is positive and hit effects are
	/// enabled, a non-looping effect is activated, set to loop and played once. When HitTime runs
	/// out or effects are disabled, looping is cleared so the system stops after its current cycle.
	/// </summary>
	void UpdateHitEffect()
	{
		if (HitTime > 0.0f)
		{
			HitTime -= Time.deltaTime;
			if (HitTime > 0.0f && EnableHitEffect)
			{
				if (HitEffect && !HitEffect.particleSystem.loop)
				{
					HitEffect.SetActive(true);
					HitEffect.particleSystem.loop = true;
					HitEffect.particleSystem.Play();
				}
			}
			else
			{
				if (HitEffect && HitEffect.particleSystem.loop)
				{
					HitEffect.particleSystem.loop = false;
				}
			}
		}
	}

	/// <summary>
	/// Runs two damage-over-time sources. The missile dot ticks once more than a second has passed
	/// since its last tick, plus a final tick the frame its duration runs out: a 2.5 s dot of 20
	/// ticks near 1 s, 2 s and 2.5 s, dealing 60 in all. All grenade dots tick together once per
	/// GrenadeDotCycle.
	/// </summary>
	void UpdateDotDamage()
	{
		if (MissileDotDuration > 0.0f)
		{
			MissileDotDuration -= Time.deltaTime;
			MissileDotElapsedTime += Time.deltaTime;
			if (MissileDotElapsedTime > 1.0f || MissileDotDuration <= 0.0f)
			{
				// The accumulated total is capped at the HP left before the tick, the same rule
				// direct hits use.
				MissileACCDamage += Mathf.Min(AirCraftHP, MissileDotDamage);
				// Going through SetAirCraftHP means the HP UI, smoke, death handling and hit flash
				// all run as they would for a direct hit.
				SetAirCraftHP(AirCraftHP - MissileDotDamage);

				// Only the enemy aircraft reports its HP to GameManager and shows a floating
				// damage number.
				if (!IsPlayerAirCraft)
				{
					GameManager.Instance.SetCurrentEnemyHP(AirCraftHP);

					GameManager.Instance.BattleUI.AddDamageDisplay(transform.position, MissileDotDamage, true, false, true);
				}

				// The effect is spawned and the shake started on every tick, even when
				// MissileDotDamage is 0.
				Object hitResource = IsPlayerAirCraft ? BulletHitResource : MissileBombResource;
				GameObject GunSmoke= (GameObject)Instantiate(hitResource, transform.position, transform.rotation);
				GunSmoke.transform.parent = this.gameObject.transform;

				StartShaking(0.3f, 0.05f, 1.0f);

				MissileDotElapsedTime = 0.0f;

				// Clears the global dot material mode on the missile dot's final tick.
				if (MissileDotDuration <= 0.0f)
				{
					MaterialApplier.GlobalAircraftDotDamageMode = false;
				}
			}
		}

		GrenadeDotElapsedTime += Time.deltaTime;
		if (GrenadeDotElapsedTime > GrenadeDotCycle)
		{
			int GrenadeDotDamage = 0;
			int EnableGrenadeDotCount = 0;

			// Every queued dot adds its damage this cycle, including one whose lifetime ends
			// during it, and each remaining time is reduced by the whole elapsed cycle.
			foreach (GrenadeDot GrenadeDot in GrenadeDotQueue)
			{
				GrenadeDotDamage += GrenadeDot.GrenadeDotDamage;
				GrenadeDot.GrenadeDotRemainTime -= GrenadeDotElapsedTime;
				if (GrenadeDot.GrenadeDotRemainTime > 0.0f)
				{
					EnableGrenadeDotCount++;
				}
			}
			
			// Expired entries are dequeued from the front, where the oldest sit. Example: dot A
			// (10 damage, 50 s left) queued before dot B (15 damage, 100 s) with a 60 s cycle
			// gives 25 damage. A drops to -10 and B to 40, one stays active, and A is dequeued.
			while (GrenadeDotQueue.Count > EnableGrenadeDotCount)
			{
				GrenadeDotQueue.Dequeue();
			}

			GrenadeDotElapsedTime = 0.0f;

			if (GrenadeDotDamage > 0)
			{
				// Grenade dot damage is booked as turret damage.
				TurretACCDamage += Mathf.Min(AirCraftHP, GrenadeDotDamage);
				SetAirCraftHP(AirCraftHP - GrenadeDotDamage);

				if (!IsPlayerAirCraft)
				{
					GameManager.Instance.SetCurrentEnemyHP(AirCraftHP);

					GameManager.Instance.BattleUI.AddDamageDisplay(transform.position, GrenadeDotDamage, true, false, false);
				}

				GameObject GunSmoke= (GameObject)Instantiate(EnemyBulletHitResource, transform.position, transform.rotation);
				GunSmoke.transform.parent = this.gameObject.transform;

				StartShaking(0.3f, 0.05f, 1.0f);
			}
			else if (MissileDotDuration <= 0.0f)
			{
				MaterialApplier.GlobalAircraftDotDamageMode = false;
			}
		}
	}

	/// <summary>
	/// While time remains, keeps the boost visual's active state matched to EnableHitEffect and
	/// shows the seconds left rounded up (2.3 s shows 3, 0.4 s shows 1). On expiry it hides the
	/// visual and label and empties the item sprite.
	/// </summary>
	void UpdateBoost()
	{
		if (BoostTime > 0.0f)
		{
			if (BoostEffect && BoostEffect.activeSelf != EnableHitEffect)
			{
				BoostEffect.SetActive(EnableHitEffect);
			}
			BoostTime -= Time.deltaTime;

			if (BoostRemainTimeLabel)
			{
				BoostRemainTimeLabel.gameObject.SetActive(true);

				int remainTime = 1 + (int)(BoostTime);

				BoostRemainTimeLabel.text = remainTime.ToString();
			}

			if (BoostTime <= 0.0f)
			{
				if (BoostEffect)
				{
					BoostEffect.SetActive(false);
				}
				// Clamped to 0 so this block stops running on later frames.
				BoostTime = 0.0f;

				if (BoostRemainTimeLabel)
				{
					BoostRemainTimeLabel.gameObject.SetActive(false);

					if (BoostItemSprite)
					{
						BoostItemSprite.spriteName = GameManager.BattleUI.EmptyItemSpriteName;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same countdown pattern as UpdateBoost, but it ends only once the time goes strictly below
	/// zero. For the enemy aircraft, expiry also clears the DodgerController roll-turn dodge flag
	/// that UseDodging set.
	/// </summary>
	void UpdateDodging()
	{	
		if (DodgingTime_ > 0.0f)
		{
			DodgingTime_ -= Time.deltaTime;

			if (DodgingRemainTimeLabel)
			{
				DodgingRemainTimeLabel.gameObject.SetActive(true);

				int remainTime = 1 + (int)(DodgingTime_);

				DodgingRemainTimeLabel.text = remainTime.ToString();
			}

			if (DodgingTime_ < 0.0f)
			{
				DodgingTime_ = 0.0f;
								
				if (DodgingRemainTimeLabel)
				{
					DodgingRemainTimeLabel.gameObject.SetActive(false);

					if (DodgingItemSprite)
					{
						DodgingItemSprite.spriteName = GameManager.BattleUI.EmptyItemSpriteName;
					}
				}

				if (!IsPlayerAirCraft)
				{
					GameManager.Instance.DodgerController.IsUsingRollTurnDodge = false;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Re-evaluates every turret from scratch, walking the list in order. Turrets under repair lose
	/// their target UI, the first working turret becomes the player turret's target and shows its
	/// UI, and later working ones lose it. With no working turret, the target falls back to the
	/// GameManager's Dodger. With three turrets, [repairing, working, working] targets the second
	/// and can be berserk; all repairing is the weak state.
	/// </summary>
	public void UpdateBossFighterTurretRepairState()
	{
		if (IsBossFighter)
		{
			GameObject newTarget = GameManager.Instance.Dodger;

			// Stays true only if every turret is under repair, that is, no working turret was
			// found.
			bool isAllTurretRepaired = true;

			// Stays true only if no turret in the list is under repair.
			bool isUnderRepair = true;

			foreach (AirCraftCollider BossFighterTurretCollider in BossFighterTurretColliderList)
			{
				if (BossFighterTurretCollider.LinkedTurret.IsUnderRepair)
				{
					isUnderRepair = false;

					BossFighterTurretCollider.DeactivateTargetUI();
				}
				else if (isAllTurretRepaired)
				{
					isAllTurretRepaired = false;

					newTarget = BossFighterTurretCollider.LinkedTurret.gameObject;

					BossFighterTurretCollider.ActivateTargetUI();
				}
				else
				{
					BossFighterTurretCollider.DeactivateTargetUI();
				}
			}

			if (GameManager.Instance.PlayerTurretScript != null)
			{
				GameManager.Instance.PlayerTurretScript.Target = newTarget;
			}

			// Ratios and the global weak material mode are rewritten only when the weak state
			// flips, not on every call.
			if (isAllTurretRepaired != IsUnderRepairAllTurretsOfBossFighter_)
			{
				IsUnderRepairAllTurretsOfBossFighter_ = isAllTurretRepaired;

				foreach (AirCraftCollider BossFighterCollider in BossFighterColliderList)
				{
					BossFighterCollider.DamageRatio = (IsUnderRepairAllTurretsOfBossFighter) ? BossFighterDamageRatioInWeakState : BossFighterDamageRatioInNormalState;
				}

				MaterialApplier.GlobalAircraftWeakStateMode = IsUnderRepairAllTurretsOfBossFighter;
			}

			if (IsEnableBerserkState)
			{
				// Berserk needs a mix: at least one turret under repair and at least one still
				// working.
				bool isBerserkState = (!isUnderRepair && !isAllTurretRepaired);

				if (isBerserkState != IsBerserkState_)
				{
					IsBerserkState_ = isBerserkState;

					// The berserk state is pushed into the opposing aircraft's
					// IsBerserkDamageMode, so the opponent is the one taking BerserkDamageRatio
					// times damage.
					if (IsPlayerAirCraft)
					{
						if (GameManager.Instance.EnemyAircraftScript)
						{
							GameManager.Instance.EnemyAircraftScript.IsBerserkDamageMode = IsBerserkState_;
						}
					}
					else
					{
						if (GameManager.Instance.PlayerAircraftScript)
						{
							GameManager.Instance.PlayerAircraftScript.IsBerserkDamageMode = IsBerserkState_;
						}
					}

					MaterialApplier.GlobalAircraftBerserkStateMode = IsBerserkState_;
				}
			}
		}
	}

	/// <summary>
	/// Counts down item shields only. A basic shield, with lifetime 0, is skipped here and ends
	/// only when a missile uses it up in DamageByMissile. The label shows 1 plus the whole seconds
	/// left: lifetime 10 with 7.5 elapsed shows 3.
	/// </summary>
	void UpdateMissileShield()
	{
		if (IsUsingMissileShield && MissileShieldLifeTime > 0.0f)
		{
			MissileShieldElapsedTime += Time.deltaTime;
	
			if (ShieldRemainTimeLabel)
			{
				ShieldRemainTimeLabel.gameObject.SetActive(true);

				int remainTime = 1 + (int)(MissileShieldLifeTime - MissileShieldElapsedTime);

				ShieldRemainTimeLabel.text = remainTime.ToString();
			}

			if (MissileShieldElapsedTime > MissileShieldLifeTime)
			{
				IsUsingMissileShield = false;

				if (ShieldEffect)
				{
					ShieldEffect.SetActive(false);
				}

				if (ShieldUIEffect)
				{
					ShieldUIEffect.EndEffect();
				}

				if (ShieldRemainTimeLabel)
				{
					ShieldRemainTimeLabel.gameObject.SetActive(false);

					if (ShieldItemSprite)
					{
						ShieldItemSprite.spriteName = GameManager.BattleUI.EmptyItemSpriteName;
					}
				}

				// 이전에 사용한 Shield 아이템이 있다면 그 것을 디폴트 Shield로 처리
				if (IsReservedBasicShield)
				{
					// Re-applies the reserved basic shield through GameManager with a time of 0.
					GameManager.UseMissileShield(BasicShieldDamageRatio, 0.0f, 0);
					IsReservedBasicShield = false;
				}
			}
		}
	}
	
	/// <summary>
	/// While the turret shield lasts, its visual follows EnableHitEffect. On expiry the bullet
	/// damage multiplier returns to 1 and the visual is hidden.
	/// </summary>
	void UpdateTurretShield()
	{
		if (TurretShieldTime > 0.0f)
		{	
			if (TurretShieldEffect && TurretShieldEffect.activeSelf != EnableHitEffect)
			{
				TurretShieldEffect.SetActive(EnableHitEffect);
			}

			TurretShieldTime -= Time.deltaTime;
			if (TurretShieldTime <= 0.0f)
			{
				TurretShieldTime = 0.0f;
				DamageRatioByTurretShield = 1.0f;
				if (TurretShieldEffect)
				{
					TurretShieldEffect.SetActive(false);
				}
			}
		}
	}


	/// <summary>
	/// Visual-only timer: expiry hides the effect but leaves TurretDamageRatioByEnchant alone,
	/// since that ratio has its own timer in UpdateTurretDamageIncByEnchant.
	/// </summary>
	void UpdateTurretDamageEnchant()
	{
		if (TurretDamageEnchantTime > 0.0f)
		{	
			if (TurretDamageEnchantEffect && TurretDamageEnchantEffect.activeSelf != EnableHitEffect)
			{
				TurretDamageEnchantEffect.SetActive(EnableHitEffect);
			}

			TurretDamageEnchantTime -= Time.deltaTime;
			if (TurretDamageEnchantTime <= 0.0f)
			{
				TurretDamageEnchantTime = 0.0f;
				if (TurretDamageEnchantEffect)
				{
					TurretDamageEnchantEffect.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Visual-only timer for the missile damage enchant, with the same pattern as
	/// UpdateTurretDamageEnchant.
	/// </summary>
	void UpdateMissileDamageEnchant()
	{
		if (MissileDamageEnchantTime > 0.0f)
		{
			if (MissileDamageEnchantEffect && MissileDamageEnchantEffect.activeSelf != EnableHitEffect)
			{
				MissileDamageEnchantEffect.SetActive(EnableHitEffect);
			}

			MissileDamageEnchantTime -= Time.deltaTime;
			if (MissileDamageEnchantTime <= 0.0f)
			{
				MissileDamageEnchantTime = 0.0f;
				if (MissileDamageEnchantEffect)
				{
					MissileDamageEnchantEffect.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Visual-only timer for the turret critical enchant; the bonus itself expires in
	/// UpdateTurretCriPossIncByEnchant.
	/// </summary>
	void UpdateTurretCriticalPossibilityEnchant()
	{
		if (TurretCriticalPossibilityEnchantTime > 0.0f)
		{
			if (TurretCriticalPossibilityEnchantEffect && TurretCriticalPossibilityEnchantEffect.activeSelf != EnableHitEffect)
			{
				TurretCriticalPossibilityEnchantEffect.SetActive(EnableHitEffect);
			}

			TurretCriticalPossibilityEnchantTime -= Time.deltaTime;
			if (TurretCriticalPossibilityEnchantTime <= 0.0f)
			{
				TurretCriticalPossibilityEnchantTime = 0.0f;
				if (TurretCriticalPossibilityEnchantEffect)
				{
					TurretCriticalPossibilityEnchantEffect.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Visual-only timer for the missile critical enchant; the bonus itself expires in
	/// UpdateMissileCriPossIncByEnchant.
	/// </summary>
	void UpdateMissileCriticalPossibilityEnchant()
	{
		if (MissileCriticalPossibilityEnchantTime > 0.0f)
		{
			if (MissileCriticalPossibilityEnchantEffect && MissileCriticalPossibilityEnchantEffect.activeSelf != EnableHitEffect)
			{
				MissileCriticalPossibilityEnchantEffect.SetActive(EnableHitEffect);
			}

			MissileCriticalPossibilityEnchantTime -= Time.deltaTime;
			if (MissileCriticalPossibilityEnchantTime <= 0.0f)
			{
				MissileCriticalPossibilityEnchantTime = 0.0f;
				if (MissileCriticalPossibilityEnchantEffect)
				{
					MissileCriticalPossibilityEnchantEffect.SetActive(false);
				}
			}
		}
	}


	/// <summary>
	/// Restores the turret damage multiplier to 1 once its time runs out.
	/// </summary>
	void UpdateTurretDamageIncByEnchant()
	{
		if (TurretDamageIncTime > 0.0f)
		{
			TurretDamageIncTime -= Time.deltaTime;

			if (TurretDamageIncTime <= 0.0f)
			{
				TurretDamageIncTime = 0.0f;
				TurretDamageRatioByEnchant = 1.0f;
			}
		}
	}
	

	/// <summary>
	/// Drops the turret critical bonus to 0 once its time runs out.
	/// </summary>
	void UpdateTurretCriPossIncByEnchant()
	{
		if (TurretCriPossIncTime > 0.0f)
		{
			TurretCriPossIncTime -= Time.deltaTime;
			
			if (TurretCriPossIncTime <= 0.0f)
			{
				TurretCriPossIncTime = 0.0f;
				TurretCriPossIncByEnchant = 0;
			}
		}
	}

	/// <summary>
	/// Restores the missile damage multiplier to 1 once its time runs out.
	/// </summary>
	void UpdateMissileDamageIncByEnchant()
	{
		if (MissileDamageIncTime > 0.0f)
		{
			MissileDamageIncTime -= Time.deltaTime;
			
			if (MissileDamageIncTime <= 0.0f)
			{
				MissileDamageIncTime = 0.0f;
				MissileDamageRatioByEnchant = 1.0f;
			}
		}
	}

	/// <summary>
	/// Drops the missile critical bonus to 0 once its time runs out.
	/// </summary>
	void UpdateMissileCriPossIncByEnchant()
	{
		if (MissileCriPossIncTime > 0.0f)
		{
			MissileCriPossIncTime -= Time.deltaTime;
			
			if (MissileCriPossIncTime <= 0.0f)
			{
				MissileCriPossIncTime = 0.0f;
				MissileCriPossIncByEnchant = 0;
			}
		}
	}

	/// <summary>
	/// Ends the oil state once its 3 s run out, turning off the global oil material mode and the
	/// oil effect object.
	/// </summary>
	void UpdateOilEffect()
	{
		if (AircraftOilEffectRemainTime > 0.0f)
		{
			AircraftOilEffectRemainTime -= Time.deltaTime;

			if (AircraftOilEffectRemainTime < 0.0f)
			{
				AircraftOilEffectRemainTime = 0.0f;
				MaterialApplier.GlobalAircraftOilEffectMode = false;

				if (OilMissileHitEffect)
				{
					OilMissileHitEffect.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Shakes the GameManager's Dodger object, not this aircraft. Each frame adds a random offset
	/// inside a sphere of radius PositionShakingIntensity, and rolls about local forward by the
	/// change in RollShakingIntensity × sin(elapsed × 20) degrees. With the grenade shake
	/// (intensity 10, decaying 10 per second, 0.5 s), the roll amplitude is near 5 when the shake
	/// stops.
	/// </summary>
	void UpdateShaking()
	{
		if (ShakingRemainTime > 0.0f && GameManager.Instance.Dodger != null)
		{
			ShakingRemainTime -= Time.deltaTime;
			
			GameManager.Instance.Dodger.transform.position += UnityEngine.Random.insideUnitSphere * PositionShakingIntensity;

			if (RollShakingIntensity > 0.0f)
			{
				RollShakingIntensity -= RollShakingIntensityDecreaseSpeed * Time.deltaTime;
				if (RollShakingIntensity < 0.0f)
				{
					RollShakingIntensity = 0.0f;
				}
			}

			RollShakingElapsedTime += Time.deltaTime;
			
			float RollShakingValue = RollShakingIntensity * Mathf.Sin(RollShakingElapsedTime * RollShakingPrequency);
			// Applying only the delta keeps the total roll added over time equal to the latest
			// sine value, rather than the sum of every frame's value.
			float RollShakingDeltaValue = RollShakingValue - RollShakingPrevValue;
			
			Quaternion ShakingQuaternion = Quaternion.AngleAxis(RollShakingDeltaValue, Vector3.forward);
			Quaternion SourceQuaternion = GameManager.Instance.Dodger.transform.localRotation;
			
			SourceQuaternion *= ShakingQuaternion;
			
			// Renormalised after each multiply so rounding error from many small rotations does
			// not build up.
			NormalizeQuaternion(ref SourceQuaternion);
			
			GameManager.Instance.Dodger.transform.localRotation = SourceQuaternion;
			
			RollShakingPrevValue = RollShakingValue;
		}
	}

	/// <summary>
	/// Divides all four components by the quaternion's length: (0,0,0,2) becomes (0,0,0,1).
	/// </summary>
	void NormalizeQuaternion(ref Quaternion q)
	{
		float Sum = 0.0f;
		
		for (int i = 0; i<4; ++i) 
		{
			Sum += q[i]*q[i];
		}
		
		float inverseScale = 1.0f/Mathf.Sqrt(Sum);
		
		for (int i = 0; i<4; ++i)
		{
			q[i]*=inverseScale;
		}
	}

	/// <summary>
	/// Only an enemy aircraft starts a shake; calls on the player aircraft are ignored. A new call
	/// overwrites the time and intensities of a running shake but keeps the roll phase and previous
	/// roll value.
	/// </summary>
	void StartShaking(float shakingLifeTime, float positionShakingIntensity, float rollShakingIntensity)
	{
		if (!IsPlayerAirCraft)
		{
			ShakingRemainTime = shakingLifeTime;
			PositionShakingIntensity = positionShakingIntensity;
			RollShakingIntensity = rollShakingIntensity;
		}
	}


	/// <summary>
	/// Direct contact with this aircraft's own collider counts as a body hit with ratio 1. Hits are
	/// ignored once the game is over or HP is 0.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (GameManager.IsGameOver())
			return;

		if (AirCraftHP <= 0)
			return;
		
		// Point on the projectile's forward line nearest the aircraft centre: a projectile at
		// (0,0,0) facing +z and an aircraft at (1,0,5) give (0,0,5). Grenade falloff and damage
		// numbers use this point.
		Vector3 hitPosition = other.transform.position 
					+ other.transform.forward * Vector3.Dot(other.transform.forward, transform.position - other.transform.position);

		if (IsPlayerAirCraft)
		{
			PlayerDamageProcess(other, 1.0f, true, ref hitPosition);
		}
		else
		{
			// Enemy-side statistics for GameManager: trunk counters here and wing counters in
			// OnTriggerEnterByOtherCollider. A missile is counted only while its damage is still
			// unprocessed.
			if (other.gameObject.tag == "Bullet")
			{
				GameManager.Instance.EnemyDamagedTrunkByBulletCount++;
			}
			else if (other.gameObject.tag == "Missile")
			{
				if (!other.GetComponent<MissileMove>().HasProcessedDamage)
				{
					GameManager.Instance.PlayerMissileHitCount++;
					
					GameManager.Instance.EnemyDamagedTrunkByMissile = true;
					print("Missile hit Trunk");
				}
			}

			DamageProcess(other, 1.0f, true, ref hitPosition);
		}
	}

	/// <summary>
	/// Entry point for other colliders that relay a hit with their own damage ratio, body or wing
	/// flag and hit position. Otherwise it follows OnTriggerEnter, but updates the wing counters
	/// instead of the trunk ones.
	/// </summary>
	public void OnTriggerEnterByOtherCollider(Collider other, float damageRatio, bool isBodyHit, Vector3 hitPosition)
	{
		if (GameManager.IsGameOver())
			return;

		if (AirCraftHP <= 0)
			return;

		if (IsPlayerAirCraft)
		{
			PlayerDamageProcess(other, damageRatio, isBodyHit, ref hitPosition);
		}
		else
		{
			if (other.gameObject.tag == "Bullet")
			{
				GameManager.Instance.EnemyDamagedWingsByBulletCount++;
			}
			else if (other.gameObject.tag == "Missile")
			{
				if (!other.GetComponent<MissileMove>().HasProcessedDamage)
				{
					GameManager.Instance.PlayerMissileHitCount++;

					GameManager.Instance.EnemyDamagedWingsByMissile = true;
					print("Missile hit Wings");
				}
			}

			DamageProcess(other, damageRatio, isBodyHit, ref hitPosition);
		}
	}

	/// <summary>
	/// Forwards a missile launch to each turret collider still present; Unity's object check skips
	/// destroyed ones. The list is filled only for bosses, so other aircraft do nothing.
	/// </summary>
	public void LaunchedMissile()
	{
		foreach (AirCraftCollider BossFighterTurretCollider in BossFighterTurretColliderList)
		{
			if (BossFighterTurretCollider)
			{
				BossFighterTurretCollider.LaunchedMissile();
			}
		}
	}
	
	/// <summary>
	/// Starts a missile shield: shieldTime 0 means a basic shield, and a positive time means an
	/// item shield. On the player side, an item shield replacing a basic one stores the old basic
	/// ratio and takes over. A basic shield arriving during an item shield stores its ratio and
	/// returns, leaving the item shield running.
	/// </summary>
	public void UseMissileShield(float missileShieldDamageRatio, float shieldTime)
	{
		if (IsPlayerAirCraft)
		{
			if (IsUsingMissileShield)
			{
				if (MissileShieldLifeTime == 0.0f && shieldTime > 0.0f)
				{
					// 사용중인 기본 쉴드를 아이템 쉴드로 변경
					IsReservedBasicShield = true;
					BasicShieldDamageRatio = MissileShieldDamageRatio;
				}
				else if (MissileShieldLifeTime > 0.0f && shieldTime == 0.0f)
				{
					// 사용중인 아이템 쉴드를 기본 쉴드에 넘기기 위해 기본 쉴드로 변경
					IsReservedBasicShield = true;
					BasicShieldDamageRatio = missileShieldDamageRatio;
					return;
				}
			}
		}

		// Any other call, including a second shield of the same kind, overwrites the current
		// shield and restarts its timer.
		IsUsingMissileShield = true;
		MissileShieldDamageRatio = missileShieldDamageRatio;
		MissileShieldLifeTime = shieldTime;
		MissileShieldElapsedTime = 0.0f;
		
		// The shield visual is created or re-shown here only for the enemy aircraft.
		if (!IsPlayerAirCraft)
		{
			if (ShieldEffect == null)
			{
				ShieldEffect = (GameObject)Instantiate(MissileShieldResource, transform.position, transform.rotation);

				if (IsPlayerAirCraft && HitEffect != null)
				{
					ShieldEffect.transform.parent = HitEffect.transform.parent;
					ShieldEffect.transform.localPosition = Vector3.zero;
					ShieldEffect.transform.localRotation = Quaternion.identity;
				}
				else
				{
					ShieldEffect.transform.parent = this.gameObject.transform;
				}
			}
			else
			{
				ShieldEffect.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Overwrites any running dodge time. On the enemy side it also switches the DodgerController
	/// to its roll-turn dodge and shows the enemy dodge message; UpdateDodging clears that flag
	/// when the time runs out.
	/// </summary>
	public void UseDodging(float dodgingTime)
	{
		DodgingTime_ = dodgingTime;
		
		if (!IsPlayerAirCraft)
		{
			GameManager.Instance.DodgerController.IsUsingRollTurnDodge = true;
			
			if (GameManager.Instance.BattleUI)
			{
				GameManager.Instance.BattleUI.ShowEnemyDodgeMoveMessage();
			}
		}
	}

	/// <summary>
	/// Creates the boost visual once, from the player or enemy prefab by side, and re-shows it on
	/// later calls. On the player side with a HitEffect it sits at the origin of HitEffect's
	/// parent; otherwise it is parented to this aircraft and keeps its spawn pose.
	/// </summary>
	public void UseBoost(float boostTime)
	{
		BoostTime = boostTime;
		
		if (BoostEffect == null)
		{
			BoostEffect = (GameObject)Instantiate(IsPlayerAirCraft ? BoostResource : EnemyBoostResource, transform.position, transform.rotation);

			if (IsPlayerAirCraft && HitEffect != null)
			{
				BoostEffect.transform.parent = HitEffect.transform.parent;
				BoostEffect.transform.localPosition = Vector3.zero;
				BoostEffect.transform.localRotation = Quaternion.identity;
			}
			else
			{
				BoostEffect.transform.parent = this.gameObject.transform;
			}
		}
		else
		{
			BoostEffect.SetActive(true);
		}
	}
	
	/// <summary>
	/// Sets the bullet damage multiplier and its duration on both sides; only the enemy aircraft
	/// gets the shield visual.
	/// </summary>
	public void UseTurretShield(float damageRatio, float shieldTime)
	{
		TurretShieldTime = shieldTime;
		DamageRatioByTurretShield = damageRatio;

		if (!IsPlayerAirCraft)
		{
			if (TurretShieldEffect == null)
			{
				TurretShieldEffect = (GameObject)Instantiate(TurretShieldResource, transform.position, transform.rotation);

				if (IsPlayerAirCraft && HitEffect != null)
				{
					TurretShieldEffect.transform.parent = HitEffect.transform.parent;
					TurretShieldEffect.transform.localPosition = Vector3.zero;
					TurretShieldEffect.transform.localRotation = Quaternion.identity;
				}
				else
				{
					TurretShieldEffect.transform.parent = this.gameObject.transform;
				}
			}
			else
			{
				TurretShieldEffect.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Starts only the visual timer; the damage bonus itself comes from
	/// SetTurretDamageIncByEnchant. The visual is built once, for the enemy aircraft only, and
	/// re-shown on later calls.
	/// </summary>
	public void UseTurretDamageEnchant(float enchantTime)
	{
		TurretDamageEnchantTime = enchantTime;

		if (!IsPlayerAirCraft)
		{
			if (TurretDamageEnchantEffect == null)
			{
				TurretDamageEnchantEffect = (GameObject)Instantiate(TurretDamageEnchantResource, transform.position, transform.rotation);

				if (IsPlayerAirCraft && HitEffect != null)
				{
					TurretDamageEnchantEffect.transform.parent = HitEffect.transform.parent;
					TurretDamageEnchantEffect.transform.localPosition = Vector3.forward;
					TurretDamageEnchantEffect.transform.localRotation = Quaternion.identity;
				}
				else
				{
					TurretDamageEnchantEffect.transform.parent = this.gameObject.transform;
				}
			}
			else
			{
				TurretDamageEnchantEffect.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Same as UseTurretDamageEnchant, for the missile damage visual.
	/// </summary>
	public void UseMissileDamageEnchant(float enchantTime)
	{
		MissileDamageEnchantTime = enchantTime;

		if (!IsPlayerAirCraft)
		{
			if (MissileDamageEnchantEffect == null)
			{
				MissileDamageEnchantEffect = (GameObject)Instantiate(MissileDamageEnchantResource, transform.position, transform.rotation);

				if (IsPlayerAirCraft && HitEffect != null)
				{
					MissileDamageEnchantEffect.transform.parent = HitEffect.transform.parent;
					MissileDamageEnchantEffect.transform.localPosition = Vector3.forward;
					MissileDamageEnchantEffect.transform.localRotation = Quaternion.identity;
				}
				else
				{
					MissileDamageEnchantEffect.transform.parent = this.gameObject.transform;
				}
			}
			else
			{
				MissileDamageEnchantEffect.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Same as UseTurretDamageEnchant, for the turret critical visual.
	/// </summary>
	public void UseTurretCriticalPossibilityEnchant(float enchantTime)
	{
		TurretCriticalPossibilityEnchantTime = enchantTime;

		if (!IsPlayerAirCraft)
		{
			if (TurretCriticalPossibilityEnchantEffect == null)
			{
				TurretCriticalPossibilityEnchantEffect = (GameObject)Instantiate(TurretCriPossEnchantResource, transform.position, transform.rotation);

				if (IsPlayerAirCraft && HitEffect != null)
				{
					TurretCriticalPossibilityEnchantEffect.transform.parent = HitEffect.transform.parent;
					TurretCriticalPossibilityEnchantEffect.transform.localPosition = Vector3.forward;
					TurretCriticalPossibilityEnchantEffect.transform.localRotation = Quaternion.identity;
				}
				else
				{
					TurretCriticalPossibilityEnchantEffect.transform.parent = this.gameObject.transform;
				}
			}
			else
			{
				TurretCriticalPossibilityEnchantEffect.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Same as UseTurretDamageEnchant, for the missile critical visual.
	/// </summary>
	public void UseMissileCriticalPossibilityEnchant(float enchantTime)
	{
		MissileCriticalPossibilityEnchantTime = enchantTime;

		if (!IsPlayerAirCraft)
		{
			if (MissileCriticalPossibilityEnchantEffect == null)
			{
				MissileCriticalPossibilityEnchantEffect = (GameObject)Instantiate(MissileCriPossEnchantResource, transform.position, transform.rotation);

				if (IsPlayerAirCraft && HitEffect != null)
				{
					MissileCriticalPossibilityEnchantEffect.transform.parent = HitEffect.transform.parent;
					MissileCriticalPossibilityEnchantEffect.transform.localPosition = Vector3.forward;
					MissileCriticalPossibilityEnchantEffect.transform.localRotation = Quaternion.identity;
				}
				else
				{
					MissileCriticalPossibilityEnchantEffect.transform.parent = this.gameObject.transform;
				}
			}
			else
			{
				MissileCriticalPossibilityEnchantEffect.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The multiplier applies to bullet damage this aircraft receives until incTime runs out; a new
	/// call replaces both values.
	/// </summary>
	public void SetTurretDamageIncByEnchant(float damageRatio, float incTime)
	{
		TurretDamageIncTime = incTime;
		TurretDamageRatioByEnchant = damageRatio;
	}

	/// <summary>
	/// Converts to the per-thousand scale of the critical roll: 2.5 becomes 25, raising the base
	/// bullet critical chance from 50/1000 to 75/1000. Anything below 0.1 is truncated away.
	/// </summary>
	public void SetTurretCriPossIncByEnchant(float criPossInc, float incTime)
	{
		TurretCriPossIncTime = incTime;
		TurretCriPossIncByEnchant = (int)(criPossInc * 10.0f);
	}

	/// <summary>
	/// Missile counterpart of SetTurretDamageIncByEnchant, applied to incoming missile damage.
	/// </summary>
	public void SetMissileDamageIncByEnchant(float damageRatio, float incTime)
	{
		MissileDamageIncTime = incTime;
		MissileDamageRatioByEnchant = damageRatio;
	}

	/// <summary>
	/// Same ×10 conversion: 3.0 adds 30 to the base missile critical chance of 200/1000.
	/// </summary>
	public void SetMissileCriPossIncByEnchant(float criPossInc, float incTime)
	{
		MissileCriPossIncTime = incTime;
		MissileCriPossIncByEnchant = (int)(criPossInc * 10.0f);
	}


	/// <summary>
	/// Player side only. It spawns the dodging fighter prefab at HitEffect's parent and passes it
	/// the dodge side and whether to show the success effect. It needs HitEffect and
	/// DodgingFighterResourceName to be set.
	/// </summary>
	public void PlayDodgingCutscene(bool dodgeToRight, bool showDodgeSuccessEffect = true)
	{
		if (IsPlayerAirCraft && HitEffect != null)
		{
			Object dodgingFighterResource = GameManager.Instance.LoadResourceOfAssetBundle("Fighter", DodgingFighterResourceName);
			
			if (dodgingFighterResource)
			{
				GameObject dodgingFighter = (GameObject)Instantiate(dodgingFighterResource, HitEffect.transform.parent.position, HitEffect.transform.parent.rotation);
				
				dodgingFighter.transform.parent = HitEffect.transform.parent;

				DodgingAircraft dodgingAircraft = dodgingFighter.GetComponent<DodgingAircraft>();

				if (dodgingAircraft)
				{
					dodgingAircraft.DodgeToRight = dodgeToRight;
					dodgingAircraft.ShowDodgeSuccessEffect = showDodgeSuccessEffect;
				}
			}
		}
	}

	/// <summary>
	/// Spawns the explosion effect under GameManager.Chaser but, unlike Explosion, leaves this
	/// aircraft active.
	/// </summary>
	public void ExplosionForChange()
	{
		GameObject explosion = (GameObject)Instantiate(ExplosionResource, transform.position, transform.rotation);
		explosion.transform.parent = GameManager.Chaser.transform;
	}


	/// <summary>
	/// The player aircraft reacts only to the EnemyBullet and EnemyMissile tags. In single-player
	/// mode HitTime is set before damage, so the spark check in DamageByBullet already sees a live
	/// hit flash.
	/// </summary>
	private void PlayerDamageProcess(Collider other, float damageRatio, bool isBodyHit, ref Vector3 hitPosition)
	{
		if (other.gameObject.tag == "EnemyBullet")
		{
			if (GameManager.IsCurrentSingleGameMode)
			{
				HitTime = HitEffectExistanceTime;
			}

			DamageByBullet(other, damageRatio, isBodyHit, ref hitPosition);
		}
		else if (other.gameObject.tag == "EnemyMissile")
		{
			if (GameManager.IsCurrentSingleGameMode)
			{
				HitTime = HitEffectExistanceTime;
			}

			DamageByMissile(other, damageRatio, isBodyHit, ref hitPosition);
		}
	}
	
	/// <summary>
	/// The enemy aircraft reacts only to the player's Bullet and Missile tags.
	/// </summary>
	private void DamageProcess(Collider other, float damageRatio, bool isBodyHit, ref Vector3 hitPosition)
	{
		if (other.gameObject.tag == "Bullet")
		{
			DamageByBullet(other, damageRatio, isBodyHit, ref hitPosition);
		}
		else if (other.gameObject.tag == "Missile")
		{
			DamageByMissile(other, damageRatio, isBodyHit, ref hitPosition);
		}
	}

	/// <summary>
	/// Each bullet is processed once, since HasProcessedDamage is set before any early return.
	/// Damage is enchant × turret shield × damageRatio × BulletDamage × berserk, truncated to int
	/// and floored at 0. Example: ratio 1.0, plus 0.2 for a body critical, minus 0.05 spread, gives
	/// 1.15; with BulletDamage 5 and other factors at 1, damage is (int)5.75 = 5.
	/// </summary>
	private void DamageByBullet(Collider other, float damageRatio, bool isBodyHit, ref Vector3 hitPosition)
	{
		BulletMove kBullet = other.GetComponent<BulletMove>();

		if (kBullet.HasProcessedDamage)
		{
			return;
		}

		kBullet.HasProcessedDamage = true;

		if (IsPlayerAirCraft && IsUserNPCBattle)
		{
			// Range(0,100) yields 0 to 99, so values 61 to 99 discard the bullet: 39% of
			// NPC-battle bullets on the player do nothing.
			int randomValue = UnityEngine.Random.Range(0, 100); 
			
			if (60 < randomValue)
			{
				kBullet.IsUsing = false;
				return;	
			}
		}

		bool isInGameTutorialMode = false;
		// During an in-game tutorial that can end, the invincibility or ignore flags drop the hit
		// for the side they protect; the bullet stays marked processed.
		if (InGameTutorialSceneFrame.Instance != null)
		{
			if (InGameTutorialSceneFrame.Instance.IsPossibleEnd())
			{
				isInGameTutorialMode = true;

				if (!IsPlayerAirCraft)
				{
					if (InGameTutorialSceneFrame.Instance.IsInvincibilityForEnemy
						|| InGameTutorialSceneFrame.Instance.IgrnorePlayerTurret)
					{
						LogManager.ShowLogWarning("Player Turret Attack -> Ignore Enemy");
						return;
					}
				}
				
				if (IsPlayerAirCraft)
				{
					if (InGameTutorialSceneFrame.Instance.IsInvincibilityForPlayer
					    || InGameTutorialSceneFrame.Instance.IgrnoreEnemyTurret)
					{
						LogManager.ShowLogWarning("Enemy Turret Attack -> Ignore Player");
						return;
					}
				}
			}
		}

		// The hit counters are updated before the damage formula, so they count every bullet that
		// got past the checks above.
		if (isBodyHit)
		{
			BulletBodyHitCount_++;
		}
		else
		{
			BulletWingHitCount_++;
		}
		
		// 상대 기체의 스킨 아이템에 의한 추가 데미지
		if (!IsPlayerAirCraft)
		{
			if (isBodyHit)
			{
				// Skin bonuses are per thousand: a BodyHitDMGPct of 50 adds 0.05 to the ratio.
				if (GameManager.Instance.PlayerEquipSkinLevelData != null && GameManager.Instance.PlayerEquipSkinLevelData.BodyHitDMGPct > 0)
				{
					damageRatio += 0.001f * GameManager.Instance.PlayerEquipSkinLevelData.BodyHitDMGPct;
				}
			}
			else
			{
				if (GameManager.Instance.PlayerEquipSkinLevelData != null && GameManager.Instance.PlayerEquipSkinLevelData.WingHitDMGPct > 0)
				{
					damageRatio += 0.001f * GameManager.Instance.PlayerEquipSkinLevelData.WingHitDMGPct;
				}
			}
		}

		// Base critical chance is 5% (50 per 1000) plus the enchant bonus. Only body hits can be
		// critical, and a critical adds 0.2 to the ratio.
		int criticalPer1000 = 50 + TurretCriPossIncByEnchant;

		bool isCritical = (isBodyHit && UnityEngine.Random.Range(0, 1000) < criticalPer1000);
		if (isCritical)
		{
			damageRatio += (0.2f);
		}

		// Range(-15,15) on ints gives -15 to 14, so the ratio moves by -0.15 to +0.14.
		float damageEffectValue = 0.01f * UnityEngine.Random.Range(-15, 15);
		damageRatio += damageEffectValue;

		int value = (int)(TurretDamageRatioByEnchant * DamageRatioByTurretShield * damageRatio * BulletDamage * (IsBerserkDamageMode ? BerserkDamageRatio : 1.0f));

		// Grenade bullets recompute the value with distance falloff from hitPosition, which needs
		// a CapsuleCollider on the bullet; without one, the plain value stands.
		if (kBullet.BulletType == BulletType.GRENADE || kBullet.BulletType == BulletType.GRENADE_DOT)
		{
			CapsuleCollider bulletCollider = other.GetComponent<CapsuleCollider>();
			
			if (bulletCollider)
			{
				float distance = (this.transform.position - hitPosition).magnitude;
				// Grenade falloff from the aircraft centre: distance 0 gives 1.0 and 2.5 gives
				// 0.5. Beyond 2.5 it stays at 0.5. This recomputation keeps the berserk factor.
				float radius = Mathf.Max(0.5f, 1.0f - distance / 5.0f);
				value = (int)(TurretDamageRatioByEnchant * DamageRatioByTurretShield * radius * damageRatio * BulletDamage * (IsBerserkDamageMode ? BerserkDamageRatio : 1.0f));
			}
		}

		// A negative ratio, such as a relayed ratio of 0.1 with a -0.15 spread, clamps to zero
		// damage.
		value = Mathf.Max(0, value);

		// The enemy aircraft always loses HP here and reports it; EnemyFinalDamagedByBullet is
		// flagged when this hit brings HP to 0 or below.
		if (!IsPlayerAirCraft)
		{
			{
				if (AirCraftHP - value <= 0)
				{
					GameManager.Instance.EnemyFinalDamagedByBullet = true;
				}
				
				TurretACCDamage += Mathf.Min(AirCraftHP, value);

				if (value > TurretMaxDamage)
				{
					TurretMaxDamage = value;
				}
				
				SetAirCraftHP(AirCraftHP - value);
				this.GameManager.SetCurrentEnemyHP(AirCraftHP);

				// Damage numbers use the player turret's critical or normal display style when a
				// turret script exists, and the default overload otherwise.
				Machinegun playerTurretScript = GameManager.Instance.PlayerTurretScript;
				
				if (playerTurretScript)
				{
					if (isCritical)
					{
						this.GameManager.BattleUI.AddDamageDisplay(hitPosition, value, playerTurretScript.CriticalDamageDisplayLifeTime,
						                                           new Vector3(playerTurretScript.CriticalDamageDisplaySize, playerTurretScript.CriticalDamageDisplaySize, 1.0f),
						                                           playerTurretScript.CriticalDamageDisplayColor, isCritical, 5.0f);
					}
					else
					{
						this.GameManager.BattleUI.AddDamageDisplay(hitPosition, value, playerTurretScript.NormalDamageDisplayLifeTime,
						                                           new Vector3(playerTurretScript.NormalDamageDisplaySize, playerTurretScript.NormalDamageDisplaySize, 1.0f),
						                                           playerTurretScript.NormalDamageDisplayColor, isCritical, 5.0f);
					}
				}
				else
				{
					this.GameManager.BattleUI.AddDamageDisplay(hitPosition, value, isBodyHit, isCritical, false, 5.0f);
				}
			}
		}
		else
		{
			// Player HP changes here only in single-player mode or while IsMissingOnKeepHole is
			// set. Otherwise the hit still counts and shows effects, but HP stays the same.
			if (GameManager.Instance.IsCurrentSingleGameMode || NetworkManager.Instance.IsMissingOnKeepHole)
			{
				TurretACCDamage += Mathf.Min(AirCraftHP, value);

				if (value > TurretMaxDamage)
				{
					TurretMaxDamage = value;
				}
				
				SetAirCraftHP(AirCraftHP - value);
			}
		}

		if (IsPlayerAirCraft)
		{
			// Player sparks: in single-player mode only 5% of hits (Range(0,1000) below 50) spawn
			// one, in other modes every hit does, and HitTime must still be positive either way.
			bool probability = UnityEngine.Random.Range(0, 1000) < 50 || !GameManager.Instance.IsSingleGameMode;
			if (probability && EnableHitEffect && HitTime > 0.0f && BulletHitResource != null)
			{
				GameObject GunSmoke = (GameObject)Instantiate(BulletHitResource, hitPosition, other.transform.rotation);
				GunSmoke.transform.parent = this.gameObject.transform;
			}

			//Bullet destroy는 Bullet Object가 알아서 함.
		}
		else
		{
			// Enemy body hits use the critical spark prefab and wing hits the base one, whether or
			// not the hit rolled critical.
			Object currentBulletHitResource = isBodyHit ? EnemyBulletCriticalHitResource : EnemyBulletHitResource;

			if (currentBulletHitResource != null)
			{
				GameObject GunSmoke = (GameObject)Instantiate(currentBulletHitResource, hitPosition, other.transform.rotation);
				GunSmoke.transform.parent = this.gameObject.transform;
			}
		}

		// 유탄류 탄환 처리
		if (kBullet.BulletType == BulletType.GRENADE_DOT)
		{
			// A GRENADE_DOT bullet rewrites the shared cycle and cap for every queued dot. It then
			// adds its own dot worth damageRatio × GrenadeDotDamage, so criticals, spread and skin
			// bonuses scale the dot too.
			GrenadeDotCycle = kBullet.GrenadeDotCycle;
			MaxGrenadeDotCount = kBullet.MaxGrenadeDotCount;

			int dotDamage = (int)(damageRatio * kBullet.GrenadeDotDamage);

			AddGrenadeDot(dotDamage, kBullet.GrenadeDotDuration);

			MaterialApplier.GlobalAircraftDotDamageMode = true;
		
			StartShaking(0.5f, 0.3f, 10.0f);
		}
		else if (kBullet.BulletType == BulletType.GRENADE)
		{
			StartShaking(0.5f, 0.3f, 10.0f);
		}

		// Marks the bullet as no longer in use once a hit is fully processed, as the NPC-battle
		// discard also does.
		kBullet.IsUsing = false;

		// The hit counter goes to the shooter's side: a hit on the player counts for the enemy,
		// and the reverse.
		if (IsPlayerAirCraft)
		{
			GameManager.Instance.EnemyHitCount++;
		}
		else
		{
			GameManager.Instance.PlayerHitCount++;
		}
	}

	/// <summary>
	/// Waits for an external hit result: nothing happens until HasReceivedHitResult is set, and
	/// each missile is processed once. A negative result, or an active dodge outside tutorial
	/// special attacks, makes it miss. Otherwise damage is enchant × shield × damageRatio ×
	/// MissileDamage × berserk, truncated and floored at 0.
	/// </summary>
	private void DamageByMissile(Collider other, float damageRatio, bool isBodyHit, ref Vector3 hitPosition)
	{
		MissileMove kMissile = other.GetComponent<MissileMove>();
		
		if (kMissile.HasReceivedHitResult && !kMissile.HasProcessedDamage)
		{
			kMissile.HasProcessedDamage = true;
			if (kMissile.HitResult)
			{
				bool isInGameTutorialMode = false;
				if (InGameTutorialSceneFrame.Instance != null)
				{
					// A tutorial special attack marks the current tutorial step as done and
					// bypasses dodging.
					if (InGameTutorialSceneFrame.Instance.IsPossibleEnd()
						&& kMissile.bIsSpecialAttackForTutorial)
					{
						InGameTutorialSceneFrame.Instance.InGameEvent.ProcessResultList[(int)InGameTutorialSceneFrame.Instance.CurrentEventStep] = true;

						isInGameTutorialMode = true;
					}
				}

				if (DodgingTime_ > 0.0f && !isInGameTutorialMode)
				{
					kMissile.MissingTarget();

					// The player dodges right when the Dodger object lies to the right of
					// HitEffect's parent, meaning a positive dot product with its right axis.
					if (IsPlayerAirCraft)
					{
						bool dodgeToRight = false;

						if(HitEffect && HitEffect.transform.parent)
						{
							Vector3 vecAircraftFromDodger = GameManager.Instance.Dodger.transform.position - HitEffect.transform.parent.position;
							vecAircraftFromDodger.Normalize();
							
							if (Vector3.Dot(vecAircraftFromDodger, HitEffect.transform.parent.right) > 0.0f)
							{
								dodgeToRight = true;
							}
						}
						
						PlayDodgingCutscene(dodgeToRight);
					}
					else
					{
						// The enemy reports result code 2 here, where a landed enemy hit reports 0
						// further down.
						GameManager.Instance.MissileHitResult(2);
					}
				}
				else
				{
					bool newIsBodyHit = isBodyHit;
					// Missile base critical chance is 200 per 1000 (20%) plus the enchant bonus.
					int criticalPer1000 = (int)(200) + MissileCriPossIncByEnchant;

					if (!IsPlayerAirCraft)
					{
						bool isWingCritical = false;

						// A WingCritical of 1 on the player's skin lets wing hits roll critical
						// too. MissileCriticalPct is added straight onto the per-thousand chance,
						// and MissileDMGPct adds 0.001 per point to the ratio (50 gives +0.05).
						if (GameManager.Instance.PlayerEquipSkinLevelData != null
						    && GameManager.Instance.PlayerEquipSkinLevelData.WingCritical == 1)
						{
							isWingCritical = true;
						}

						// Exetnded HitPart for IsBodyHit
						newIsBodyHit = isBodyHit || isWingCritical;

						if (GameManager.Instance.PlayerEquipSkinLevelData != null
						    && GameManager.Instance.PlayerEquipSkinLevelData.MissileCriticalPct > 0)
						{
							criticalPer1000 += (int)GameManager.Instance.PlayerEquipSkinLevelData.MissileCriticalPct;
						}

						if (GameManager.Instance.PlayerEquipSkinLevelData != null
						    && GameManager.Instance.PlayerEquipSkinLevelData.MissileDMGPct > 0)
						{
							damageRatio += 0.001f * GameManager.Instance.PlayerEquipSkinLevelData.MissileDMGPct;
						}
					}

					bool isCritical = newIsBodyHit && UnityEngine.Random.Range(0, 1000) < criticalPer1000;
					if (isCritical)
					{
						damageRatio += (0.2f);
					}

					float damageEffectValue = 0.01f * UnityEngine.Random.Range(-15, 15);
					damageRatio += damageEffectValue;

					// Any active missile shield, item or basic, is used up by this one hit, and
					// its ratio scales the damage. Example: MissileDamage 300, ratio 1.1 and
					// shield 0.5 give 165.
					float shieldDamageRatio = 1.0f;
					
					if (IsUsingMissileShield)
					{
						shieldDamageRatio = MissileShieldDamageRatio;
						IsUsingMissileShield = false;
						
						if (IsPlayerAirCraft)
						{
							if (ShieldEffect)
							{
								ShieldEffect.SetActive(false);
							}

							if (ShieldUIEffect)
							{
								ShieldUIEffect.EndEffect();
							}
									
							if (ShieldRemainTimeLabel)
							{
								ShieldRemainTimeLabel.gameObject.SetActive(false);
								
								if (ShieldItemSprite)
								{
									ShieldItemSprite.gameObject.SetActive(false);
								}
							}							
							
							// 기본 쉴드는 BattleUI에 Timer가 존재 하지 않음.
							if (MissileShieldLifeTime != 0.0f && IsReservedBasicShield)
							{
								// When an item shield is used up, the basic shield reserved behind
								// it comes back.
								GameManager.UseMissileShield(BasicShieldDamageRatio, 0.0f, 0);
								IsReservedBasicShield = false;
							}
						}
						else
						{
							if (ShieldEffect)
							{
								ShieldEffect.SetActive(false);
							}
						}
					}

					
					int value = (int)(MissileDamageRatioByEnchant * shieldDamageRatio * damageRatio * kMissile.MissileDamage * (IsBerserkDamageMode ? BerserkDamageRatio : 1.0f));
					//값이 음수가 나오는 경우 차단
					value = Mathf.Max(0, value);
					
					if (IsPlayerAirCraft)
					{
						// Player HP changes only in single-player mode or with
						// IsMissingOnKeepHole. MissileACCDamage and MissileMaxDamage are recorded
						// from the value before the tutorial overrides below.
						if (GameManager.Instance.IsCurrentSingleGameMode
						    || NetworkManager.Instance.IsMissingOnKeepHole)
						{
							MissileACCDamage += Mathf.Min(AirCraftHP, value);

							if (value > MissileMaxDamage)
							{
								MissileMaxDamage = (int)(value);
							}

							if (isInGameTutorialMode)
							{
								if(!InGameTutorialSceneFrame.Instance.IsInvincibilityForPlayer
								   && !InGameTutorialSceneFrame.Instance.IgrnoreEnemyMissile)
								{
									// Tutorial index 2 forces a 100-point hit and a player-win
									// game over; index 3 takes all remaining HP and ends with a
									// loss.
									if (InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex == 2)
									{
										value = 100;
										
										InGameTutorialSceneFrame.Instance.IsPlayerWin = true;
										GameManager.Instance.GameOver(InGameTutorialSceneFrame.Instance.IsPlayerWin, true, true);
									}
									else if (InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex == 3)
									{
										value = AirCraftHP;
										
										InGameTutorialSceneFrame.Instance.IsPlayerWin = false;
										GameManager.Instance.GameOver(InGameTutorialSceneFrame.Instance.IsPlayerWin, true, true);
									}
								}
								else
								{
									LogManager.ShowLogWarning("Enemy Missile Attack -> Ignore Player");
									value = 0;
								}
							}
							else
							{
								// With a tutorial scene at index 4 but no special attack, a hit
								// that would reach 0 becomes HP minus 1: 80 HP and a 120-point hit
								// leave 1.
								if (InGameTutorialSceneFrame.Instance != null 
								    && InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex == 4
								    && !InGameTutorialSceneFrame.Instance.IsInvincibilityForEnemy
								    && !InGameTutorialSceneFrame.Instance.IgrnorePlayerMissile)
								{
									//AirCraftHP이 한방에 닳을 수도 있기 때문에 비교 루틴을 추가
									value = ((AirCraftHP - value <= 0) ? AirCraftHP - 1 : value);
								}
							}

							SetAirCraftHP(AirCraftHP - value);
						}
						
						// Hit feedback (camera shake, UI flash, oil overlay, sound, vibration)
						// runs for the player even when HP was not changed above.
						GameObject mainCamera = GameObject.FindGameObjectWithTag("GameCamera");
						
						if (mainCamera != null)
						{
							CameraShake cameraShake = mainCamera.GetComponent<CameraShake>();
							
							cameraShake.Shake();
						}
						
						if(MissileDamageUIEffect)
						{
							MissileDamageUIEffect.StartEffect();
						}
						
						if(kMissile.MissileHasOilEffect && OilHitEffect)
						{
							OilHitEffect.StartEffect();
						}
						
						if (SoundManager.Instance)
						{
							SoundManager.Instance.Play("MissileHit");
						}
						
						if (GameManager.Instance.IsEnableVibration)
						{
							Handheld.Vibrate();
						}
					}
					else
					{
						// Flagged from the computed value, before any tutorial override.
						if (AirCraftHP - value <= 0)
						{
							GameManager.Instance.EnemyFinalDamagedByMissile = true;
						}

						MissileACCDamage += Mathf.Min(AirCraftHP, value);

						if (value > MissileMaxDamage)
						{
							MissileMaxDamage = (int)(value);
						}

						// At tutorial index 4 the player's special missile finishes the enemy and
						// advances the tutorial frame step; the ignore or invincibility flags
						// reduce the hit to 0.
						if (isInGameTutorialMode)
						{
							if (!InGameTutorialSceneFrame.Instance.IsInvincibilityForEnemy
							    && !InGameTutorialSceneFrame.Instance.IgrnorePlayerMissile)
							{
								if (InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex == 4)
								{
									value = AirCraftHP;

									InGameTutorialSceneFrame.Instance.InGameEvent.EventFrameStep++;
									
									InGameTutorialSceneFrame.Instance.IsPlayerWin = true;
									GameManager.Instance.GameOver(InGameTutorialSceneFrame.Instance.IsPlayerWin, true, true);
								}
							}
							else
							{
								LogManager.ShowLogWarning("Player Missile Attack -> Ignore Enemy");
								value = 0;
							}
						}
						else
						{
							// With a tutorial scene present but no special attack, the enemy keeps
							// at least 1 HP: 50 HP and a 70-point hit leave 1.
							if (InGameTutorialSceneFrame.Instance != null)
							{	
								value = ((AirCraftHP - value <= 0) ? AirCraftHP-1 : value);
							}
						}
						SetAirCraftHP(AirCraftHP - value);
						
						this.GameManager.SetCurrentEnemyHP(AirCraftHP);

						this.GameManager.BattleUI.AddDamageDisplay(hitPosition, value, isBodyHit, isCritical, true, 1.0f);

						// These two missile IDs use the bird-hit bomb effect; every other missile
						// uses the standard bomb.
						if (kMissile.MissileID == 5000800 || kMissile.MissileID == 5000900)
						{
							GameObject explosion = (GameObject)Instantiate(BirdMissileBombResource, hitPosition, other.transform.rotation);
							explosion.transform.parent = this.gameObject.transform;
						}
						else
						{
							GameObject explosion = (GameObject)Instantiate(MissileBombResource, hitPosition, other.transform.rotation);
							explosion.transform.parent = this.gameObject.transform;
						}

						// 이동 방해			
						if (kMissile.MissileMovementDownDuration > 0.0f)
						{
							this.GameManager.SetMovementDown(kMissile.MissileMovementDown, kMissile.MissileMovementDownDuration);
						}
						
						// 오염 효과
						if (kMissile.MissileHasOilEffect)
						{
							// Oil lasts 3 seconds from the latest oil hit.
							AircraftOilEffectRemainTime = 3.0f;

							MaterialApplier.GlobalAircraftOilEffectMode = true;

							if (OilMissileHitEffect)
							{
								OilMissileHitEffect.SetActive(true);
							}
						}
						
						// 지속 데미지
						if (kMissile.MissileDotDuration > 0.0f)
						{
							MaterialApplier.GlobalAircraftDotDamageMode = true;
						}
						
						// After the hit is reported, a killing blow returns the view to the
						// player's turret; otherwise the missile runs its hit camera sequence.
						GameManager.Instance.MissileHitResult(0);

						if (GameManager.Instance.EnemyFinalDamagedByMissile)
						{
							GameManager.Instance.BattleUI.ShowUserControlUI();
							GameManager.Instance.ShowPlayerTurretCamera();
							
							if (!GameManager.Instance.IsGameOver() || GameManager.Instance.IsPlayerWinOnBattle)
							{
								GameManager.Instance.ShowPlayerTurret();
							}
						}
						else
						{
							kMissile.StartPlayerMissileHitCameraSequence();
						}
					}

					// The missile dot is derived from the final value: 200 damage with a
					// MissileDotDamage of 0.1 gives 20 per tick. It replaces any running missile
					// dot and applies on both sides.
					MissileDotDamage = (int)(value * kMissile.MissileDotDamage);
					MissileDotDuration = kMissile.MissileDotDuration;
					MissileDotElapsedTime = 0.0f;
					
					// The missile object is destroyed here, unlike bullets.
					Destroy (other.gameObject);
					MissileHitCount++;
				}
			}
			else
			{
				kMissile.MissingTarget();
			}
		}
	}


	/// <summary>
	/// Runs after every HP change. At 0 HP it ends this aircraft's life: single-player modes end
	/// the game or move to the next fighter slot, while network play handles only the enemy's death
	/// and sends one battle-result request. Above 0 it updates the damage visuals and the HP UI.
	/// </summary>
	private void DamageEffectProcess()
	{
		if (AirCraftHP <= 0)
		{
			// Clamps negative HP to 0 so later reads and the consistency check in SetAirCraftHP
			// see 0.
			AirCraftHP = 0;

			if (AirCraftHP_UISlider != null)
			{
				AirCraftHP_UISlider.sliderValue = 0.0f;
				UpdateHPLabelUI();
			}

			if (GameManager.Instance.IsCurrentSingleGameMode)
			{
				// Alternative NPC mode and the plain tutorial end at once, with the other side as
				// the winner.
				if (GameManager.Instance.IsAlternativeNPCGamemode)
				{
					GameManager.Instance.GameOver(!IsPlayerAirCraft, true, true);
				}
				else if(InGameTutorialSceneFrame.Instance != null)
				{
					// With an in-game tutorial scene present, a death here only logs warnings and
					// changes nothing else.
					LogManager.ShowLogWarning("Miss Ingame Tutorial ");
					LogManager.ShowLogWarning("Error : DamageEffectProcess :: Tutorial InGameTutorialSceneFrame");
				}
				else if(GameManager.Instance.IsTutorial)
				{
					GameManager.Instance.GameOver(!IsPlayerAirCraft, true, true);
				}
				else if (IsPlayerAirCraft)
				{
					// A lost player fighter adds its totals to the session sums and greys out its
					// slot. The slot index then advances past empty slots (ID 0) until a fighter
					// is found or PlayerLifeCount is reached. With slots [A, 0, B] and A lost,
					// index 1 is empty, so the index becomes 2 and B is reserved.
					GameManager.Instance.SumPlayerTurretACCDamage += TurretACCDamage;
					GameManager.Instance.SumPlayerMissileACCDamage += MissileACCDamage;

					GameManager.Instance.BattleUI.EnableFighterLineListItem(GameManager.Instance.CurPlayerFighterSlotIndex, false);
					GameManager.Instance.BattleUI.EnableFighterCurtainListItem(GameManager.Instance.CurPlayerFighterSlotIndex, true);

					GameManager.Instance.CurPlayerFighterSlotIndex++;
					int tempPlayerAirFighterSlotIndex = GameManager.Instance.CurPlayerFighterSlotIndex;
					int nextFighterResourceID = 0;
					bool bLastPlayerSlot = true;

					for (int i = tempPlayerAirFighterSlotIndex; i < GameManager.Instance.PlayerLifeCount; ++i)
					{
						nextFighterResourceID = PlayerInfomation.Instance.arEquipAircraft[i] ;
						if (nextFighterResourceID != 0)
						{
							bLastPlayerSlot = false;
							break;
						}
						else
						{
							GameManager.Instance.CurPlayerFighterSlotIndex++;
							continue;
						}
					}

					if (!bLastPlayerSlot)
					{
						GameManager.Instance.BattleUI.EnableFighterLineListItem(GameManager.Instance.CurPlayerFighterSlotIndex, true);
						GameManager.Instance.SetPlayerEquipSkinLevelData(nextFighterResourceID, PlayerInfomation.Instance.arEquipSkin[GameManager.Instance.CurPlayerFighterSlotIndex]);
						GameManager.Instance.ReserveChangePlayerAircraft(nextFighterResourceID, PlayerInfomation.Instance.EquipTurret);
					}
					else
					{
						// With no fighters left, the enemy's totals are added too before the
						// game-over.
						GameManager.Instance.SumEnemyTurretACCDamage += GameManager.Instance.EnemyAircraftScript.TurretACCDamage;
						GameManager.Instance.SumEnemyMissileACCDamage += GameManager.Instance.EnemyAircraftScript.MissileACCDamage;
						
						GameManager.Instance.GameOver(!IsPlayerAirCraft, true, true);
					}
				}
				else		// Enemy Aircraft
				{
					// A lost enemy fighter adds its totals. If more enemy lives remain, the next
					// NPC from lstNPCIndex is brought in; otherwise the player's totals are added
					// and the game ends.
					GameManager.Instance.SumEnemyTurretACCDamage += TurretACCDamage;
					GameManager.Instance.SumEnemyMissileACCDamage += MissileACCDamage;
					
					GameManager.Instance.CurEnemyFighterSlotIndex++;
					int tempEnemyAirFighterSlotIndex = GameManager.Instance.CurEnemyFighterSlotIndex;

					if (GameManager.Instance.EnemyLifeCount > tempEnemyAirFighterSlotIndex)
					{
						GameManager.Instance.BattleUI.HideNPCListItem(tempEnemyAirFighterSlotIndex - 1);
						GameManager.Instance.BattleUI.EnableNPCLineListItem(tempEnemyAirFighterSlotIndex, true);
						GameManager.Instance.ChangeNPC(GameManager.Instance.lstNPCIndex[tempEnemyAirFighterSlotIndex]);
					}
					else
					{
						GameManager.Instance.SumPlayerTurretACCDamage += GameManager.Instance.PlayerAircraftScript.TurretACCDamage;
						GameManager.Instance.SumPlayerMissileACCDamage += GameManager.Instance.PlayerAircraftScript.MissileACCDamage;
						
						GameManager.Instance.GameOver(!IsPlayerAirCraft, true, true);
					}
				}
			}
			else if (!IsPlayerAirCraft)
			{
				// In network play, an enemy death stops the machine gun and requests the result
				// once; a player death is not handled here.
				GameManager.Instance.EndMachinegunFire();

				if (!HasRequestedBattleResult)
				{
					HasRequestedBattleResult = true;
					NetworkManager.Instance.RequestBattleResult(!IsPlayerAirCraft, true, true);
				}
			}
		}
		else
		{
			float maxhp = AirCraftMaxHP;
			float hp = AirCraftHP;
			// Damage visuals by fraction of AirCraftMaxHP, each adding to the last. With 1000 max
			// HP, 550 shows the right smoke, 350 adds the left smoke and the injury UI, and 150
			// adds the partial explosion. This method only switches them on.
			if (hp < maxhp * 0.6f)
			{
				if (EnableHitEffect && RightBlackSmoke)
				{
					RightBlackSmoke.SetActive(true);
				}
			}
			if (hp < maxhp * 0.4f)
			{
				if (EnableHitEffect && LeftBlackSmoke)
				{
					LeftBlackSmoke.SetActive(true);
				}
				if(InjuryUIEffect)
				{
					InjuryUIEffect.StartEffect();
				}
			}
			if (hp < maxhp * 0.2f)
			{
				if (PartialExplosionEffect)
				{
					PartialExplosionEffect.SetActive(true);
				}
			}
			
			
			
			// With hit effects disabled, both black smokes are hidden again, overriding the
			// thresholds above.
			if (!EnableHitEffect)
			{
				if (RightBlackSmoke)
				{
					RightBlackSmoke.SetActive(false);
				}
				if (LeftBlackSmoke)
				{
					LeftBlackSmoke.SetActive(false);
				}
			}
			
			 
			if (AirCraftHP_UISlider != null)
			{
				AirCraftHP_UISlider.sliderValue = hp / maxhp;

				UpdateHPLabelUI();
			}

			if (IsNeedPilotCardBuffHPCheck && AirCraftHP < PilotCardBuffHPCheckValue)
			{
				IsNeedPilotCardBuffHPCheck = false;

				GameManager.Instance.CheckPilotCardBuffAtHPCheck();
			}
		}
	}
	
	/// <summary>
	/// Queues a new dot and, if that exceeds MaxGrenadeDotCount, drops the oldest one: with the
	/// default of 6, a seventh dot removes the first.
	/// </summary>
	private void AddGrenadeDot(int dotDamage, float remainTime)
	{
		GrenadeDot newDot = new GrenadeDot();
		newDot.GrenadeDotDamage = dotDamage;
		newDot.GrenadeDotRemainTime = remainTime;

		GrenadeDotQueue.Enqueue(newDot);

		if (GrenadeDotQueue.Count > MaxGrenadeDotCount)
		{
			GrenadeDotQueue.Dequeue();
		}
	}

	/// <summary>
	/// Final death visuals: the player gets a camera shake, and the enemy gets an explosion left
	/// under GameManager.Chaser so it outlives this object. The aircraft is then deactivated, which
	/// stops its Update and LateUpdate.
	/// </summary>
	public void Explosion()
	{
		if (IsPlayerAirCraft)
		{
			GameObject mainCamera = GameObject.FindGameObjectWithTag("GameCamera");
			
			if (mainCamera != null)
			{
			    CameraShake cameraShake = mainCamera.GetComponent<CameraShake>();

			    cameraShake.Shake();
			}
		}
		else
		{
			GameObject explosion = (GameObject)Instantiate(ExplosionResource, transform.position, transform.rotation);
			explosion.transform.parent = GameManager.Chaser.transform;
		}

		if (HitEffect != null)
		{
			HitEffect.SetActive(false);
		}

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears only the damage totals and maxima; RepairHPAmount, the hit counters and HP stay as
	/// they are.
	/// </summary>
	public void DamageReset()
	{
		MissileACCDamage = 0;
		MissileMaxDamage = 0;

		TurretACCDamage = 0;
		TurretMaxDamage = 0;
	}

	/// <summary>
	/// Percent of AirCraftOriginalMaxHP, rounded up by adding 0.9999 before truncation: with 1000
	/// as the base, 1 HP shows 1, 995 shows 100, and 0 shows 0. The number is inserted into the
	/// localized HP_MAIN_UI format string.
	/// </summary>
	public void UpdateHPLabelUI()
	{
		if (AirCraftHP_UILabel)
		{
			int originalPercent = (int)(0.9999f + 100.0f * AirCraftHP / AirCraftOriginalMaxHP);
		
			AirCraftHP_UILabel.text = System.String.Format(StringDictionary.GetString(UIMsgContents.HP_MAIN_UI), originalPercent);
		}
	}

	/// <summary>
	/// The one path for every HP change in this class. A drop restarts the hit flash and shows a
	/// damage alarm. A rise shows a repair alarm and adds the gain, up to AirCraftMaxHP, to
	/// RepairHPAmount: 900 of 1000 set to 1200 adds 100. HP is then capped at AirCraftMaxHP, and
	/// DamageEffectProcess floors it at 0.
	/// </summary>
	public void SetAirCraftHP(int airCraftHP)
	{
		// Hit Effect
		if (airCraftHP < AirCraftHP)
		{
			HitTime = HitEffectExistanceTime;
			
			if(IsPlayerAirCraft){
				this.GameManager.BattleUI.ShowPlayerDamageAlram();
			}
			else{
				this.GameManager.BattleUI.ShowEnemyDamageAlram();
			}
		}
		else if(airCraftHP > AirCraftHP)
		{
			if(IsPlayerAirCraft){
				this.GameManager.BattleUI.ShowPlayerRepairAlram();
			}
			else{
				this.GameManager.BattleUI.ShowEnemyRepairAlram();
			}
			
			RepairHPAmount += Mathf.Min(airCraftHP, AirCraftMaxHP) - AirCraftHP;
		}
		
		AirCraftHP = airCraftHP;
		
		if(AirCraftHP > AirCraftMaxHP){
			AirCraftHP = AirCraftMaxHP;
		}

		DamageEffectProcess();

		// Consistency check for single-player, non-tutorial play with game messages on: damage
		// taken (turret plus missile totals) should equal the HP lost from AirCraftMaxHP plus the
		// HP repaired. With max 1000, 300 damage, 100 repaired and 800 left: 300 = 100 + 1000 -
		// 800. A mismatch is only logged.
		if (GameManager.Instance.EnableGameMessage
		    && GameManager.Instance.IsSingleGameMode
		    && !GameManager.Instance.IsTutorial)
		{
			int damageOfBullet = TurretACCDamage + MissileACCDamage;
			int lostHP = RepairHPAmount + AirCraftMaxHP - AirCraftHP;

			if (damageOfBullet != lostHP)
			{
				GameManager.Instance.DisplayLog("Lost HP[ " + lostHP.ToString() + " ] is NOT Same to Received Damage[ "
				                                            + damageOfBullet.ToString() + " ], TurretDMG[ "
				                                            + TurretACCDamage.ToString() + " ], MissileDMG[ "
				                                            + MissileACCDamage.ToString() + " ]");
			}
		}
	}

	public int GetAirCraftHP()
	{
		return AirCraftHP;
	}
}
