/*
 * Keeps one set of weapon settings for a turret and copies them to a left barrel, a right barrel
 * and a list of extra GunFire components, so that every barrel fires with the same type, speed,
 * cycle, heat and grenade damage-over-time values. Awake and Start hide the cosmetic objects.
 * Start then pushes the stats down once through UpdateGunFireStats and loads an explosion effect
 * through GameManager. Update turns the turret toward Target each frame. The public effect and
 * fire-speed methods pass each call on to the same barrels: the left and right barrels are skipped
 * when unassigned, and every entry of ExtraGunFireList is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class Machinegun : MonoBehaviour
{
    /// <summary>
    /// Copied into each barrel by UpdateGunFireStats; ONE_SHOT is also the only type for which
    /// UpdateGunFireSpeedByHeatGauge rewrites FireSpeed.
    /// </summary>
    public GunFireType GunFireType;
    public string BulletResourceName = "PlayerBullet_LV001";
    public string BulletHitResourceName = "Spark_base";
    public string BulletCriticalHitResourceName = "Spark_critical";

    public GameObject AimBody;
    public GameObject GunBody;
    public GameObject LockOnBox;
    public GunFire LeftGunFire;
    public GunFire RightGunFire;
    public List<GunFire> ExtraGunFireList;
    public GameObject HitEffect;
    public GameObject FlightNoiseSound;
    public GameObject LeftBlackSmoke;
    public GameObject RightBlackSmoke;
    public GameObject UnderRepairEffect;
    /// <summary>
    /// Set in Start, and Explosion spawns nothing while it is unset, so an explosion requested
    /// before Start has run shows no effect.
    /// </summary>
    private Object ExplosionEffectResource;

    public float BulletSpeed = 500.0f;
    public float FireCycle = 0.1f;
    /// <summary>
    /// Starts at 1; for ONE_SHOT the heat gauge method rewrites it into the range 1 to 2.
    /// </summary>
    public float FireSpeed = 1.0f;
    public float HeatValuePerShot = 0.07f;
    public int MaxGrenadeDotCount = 6;
    public int GrenadeDotDamage = 10;
    public float GrenadeDotDuration = 3.0f;
    public float GrenadeDotCycle = 1.0f;
    public Color NormalDamageDisplayColor = new Color(0.8509804f, 0.7490196f, 0.5254902f);
    public float NormalDamageDisplaySize = 30f;
    public float NormalDamageDisplayLifeTime = .5f;
    public Color CriticalDamageDisplayColor = new Color(1f, 0.18431373f, 0.07450981f);
    public float CriticalDamageDisplaySize = 45f;
    public float CriticalDamageDisplayLifeTime = 1f;
	private int RepairHPPerCycle_ = 5;
    private float RepairCycle_ = 1.0f;

    /// <summary>
    /// Update multiplies this by 100, so the default 1/100 gives a Slerp fraction of deltaTime
    /// itself.
    /// </summary>
    public float TurnSpeed = 1.0f / 100;
    public GameObject Target;

    /// <summary>
    /// HP, max HP and repair state are only stored here and exposed through the properties below;
    /// no code in this class changes them or keeps TurretHP within TurretMaxHP.
    /// </summary>
    private int TurretMaxHP_ = 100;
    private int TurretHP_ = 100;
    private bool IsUnderRepair_ = false;

    /// <summary>
    /// Hold the effect names last sent to the barrels; the Set methods compare against them so an
    /// unchanged name is not sent again.
    /// </summary>
    private string CoolingEffectResourceName = "Weapon_Cooling";
    private string HealingEffectResourceName = "Weapon_Strength";

    public int RepairHPPerCycle
    {
        get { return RepairHPPerCycle_; }
        set { this.RepairHPPerCycle_ = value; }
    }

    public float RepairCycle
    {
        get { return RepairCycle_; }
        set { this.RepairCycle_ = value; }
    }

    public int TurretMaxHP
    {
        get { return TurretMaxHP_; }
        set { this.TurretMaxHP_ = value; }
    }

    public int TurretHP
    {
        get { return TurretHP_; }
        set { this.TurretHP_ = value; }
    }

    public bool IsUnderRepair
    {
        get { return IsUnderRepair_; }
        set { this.IsUnderRepair_ = value; }
    }

    private void Awake()
    {
        if (FlightNoiseSound)
            FlightNoiseSound.SetActive(false);

        if (AimBody)
            AimBody.SetActive(false);

        if (LeftBlackSmoke)
            LeftBlackSmoke.SetActive(false);
        if (RightBlackSmoke)
            RightBlackSmoke.SetActive(false);

        if (UnderRepairEffect)
            UnderRepairEffect.SetActive(false);
    }

    /// <summary>
    /// Repeats the hiding done in Awake before pushing stats, so the barrels receive the values as
    /// configured at startup.
    /// </summary>
    private void Start()
    {
        if (FlightNoiseSound)
            FlightNoiseSound.SetActive(false);

        if (AimBody)
            AimBody.SetActive(false);

        if (LeftBlackSmoke)
            LeftBlackSmoke.SetActive(false);
        if (RightBlackSmoke)
            RightBlackSmoke.SetActive(false);

        if (UnderRepairEffect)
            UnderRepairEffect.SetActive(false);

        // Later changes to the public stat fields reach the barrels only through another call to
        // this method, or to UpdateGunFireSpeed for FireSpeed alone.
        UpdateGunFireStats();
        ExplosionEffectResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "FX_P_BossFlame_001");
    }

    private void Update()
    {
        if (Target != null)
        {
            Vector3 dir = Target.transform.position - gameObject.transform.position;
            dir.Normalize();
            Quaternion rot = Quaternion.FromToRotation(Vector3.forward, dir);
            // The fraction is capped at 1, so a large frame time snaps straight onto the target.
            // At 60 frames per second with the default TurnSpeed, each frame covers about 1.7% of
            // the remaining angle, which gives an eased turn instead of a fixed angular speed.
            Quaternion newRot = Quaternion.Slerp(gameObject.transform.rotation, rot, Mathf.Min(1, TurnSpeed * 100 * Time.deltaTime));
            gameObject.transform.rotation = newRot;
        }
    }

    private void UpdateGunFireSpeedByHeatGauge()
    {
        // Needs BattleUI and its HeatGaugeBarUI; without them FireSpeed is left as it is.
        if ((GunFireType == GunFireType.ONE_SHOT) && GameManager.Instance.BattleUI != null && GameManager.Instance.BattleUI.HeatGaugeBarUI != null)
        {
            float ratio = GameManager.Instance.BattleUI.HeatGaugeBarUI.GetHeatValue() / GameManager.Instance.BattleUI.HeatGaugeBarUI.GetMaxHeatValue();
            // Maps the heat ratio linearly onto 1 to 2. Heat 35 of a max of 100 gives ratio 0.35
            // and FireSpeed 1.35, and a full gauge doubles the speed.
            float newFireSpeed = 1.0f + ratio * (2.0f - 1.0f);

            // The barrels are touched only when the value actually changes, so steady heat costs
            // no updates.
            if (newFireSpeed != FireSpeed)
            {
                FireSpeed = newFireSpeed;
                UpdateGunFireSpeed();
            }
        }
    }

    public void ShowGunBody()
    {
        if (GunBody)
            GunBody.SetActive(true);
    }

    public void HideGunBody()
    {
        if (GunBody)
            GunBody.SetActive(false);
    }

    /// <summary>
    /// Activate and deactivate reach the same barrel set in the same order, so the two calls are
    /// symmetric.
    /// </summary>
    public void ActivateGunFires()
    {
        if (LeftGunFire)
            LeftGunFire.Activate();
        if (RightGunFire)
            RightGunFire.Activate();
        foreach (GunFire gunFire in ExtraGunFireList)
        {
            gunFire.Activate();
        }
    }

    public void DeactivateGurFires()
    {
        if (LeftGunFire)
            LeftGunFire.Deactivate();
        if (RightGunFire)
            RightGunFire.Deactivate();
        foreach (GunFire gunFire in ExtraGunFireList)
        {
            gunFire.Deactivate();
        }
    }

    /// <summary>
    /// Copies the same nine values into each barrel. A field added here has to be added to all
    /// three blocks, or the barrels will differ.
    /// </summary>
    public void UpdateGunFireStats()
    {
        if (LeftGunFire)
        {
            LeftGunFire.GunFireType = GunFireType;
            LeftGunFire.BulletSpeed = BulletSpeed;
            LeftGunFire.FireCycle = FireCycle;
            LeftGunFire.FireSpeed = FireSpeed;
            LeftGunFire.MaxGrenadeDotCount = MaxGrenadeDotCount;
            LeftGunFire.GrenadeDotDamage = GrenadeDotDamage;
            LeftGunFire.GrenadeDotDuration = GrenadeDotDuration;
            LeftGunFire.GrenadeDotCycle = GrenadeDotCycle;
            LeftGunFire.HeatValuePerShot = HeatValuePerShot;
        }
        if (RightGunFire)
        {
            RightGunFire.GunFireType = GunFireType;
            RightGunFire.BulletSpeed = BulletSpeed;
            RightGunFire.FireCycle = FireCycle;
            RightGunFire.FireSpeed = FireSpeed;
            RightGunFire.MaxGrenadeDotCount = MaxGrenadeDotCount;
            RightGunFire.GrenadeDotDamage = GrenadeDotDamage;
            RightGunFire.GrenadeDotDuration = GrenadeDotDuration;
            RightGunFire.GrenadeDotCycle = GrenadeDotCycle;
            RightGunFire.HeatValuePerShot = HeatValuePerShot;
        }
        foreach (GunFire gunFire in ExtraGunFireList)
        {
            gunFire.GunFireType = GunFireType;
            gunFire.BulletSpeed = BulletSpeed;
            gunFire.FireCycle = FireCycle;
            gunFire.FireSpeed = FireSpeed;
            gunFire.MaxGrenadeDotCount = MaxGrenadeDotCount;
            gunFire.GrenadeDotDamage = GrenadeDotDamage;
            gunFire.GrenadeDotDuration = GrenadeDotDuration;
            gunFire.GrenadeDotCycle = GrenadeDotCycle;
            gunFire.HeatValuePerShot = HeatValuePerShot;
        }
    }

    /// <summary>
    /// Pushes only FireSpeed, leaving every other barrel stat as last set by UpdateGunFireStats.
    /// </summary>
    public void UpdateGunFireSpeed()
    {
        if (LeftGunFire)
            LeftGunFire.FireSpeed = FireSpeed;
        if (RightGunFire)
            RightGunFire.FireSpeed = FireSpeed;
        foreach (GunFire gunFire in ExtraGunFireList)
        {
            gunFire.FireSpeed = FireSpeed;
        }
    }

    public void StartCoolingEffect()
    {
        if(LeftGunFire)
            LeftGunFire.StartCoolingEffect();
        if(RightGunFire)
            RightGunFire.StartCoolingEffect();
        foreach (GunFire gunFire in ExtraGunFireList)
        {
            gunFire.StartCoolingEffect();
        }
    }

    public void EndCoolingEffect()
    {
        if(LeftGunFire)
            LeftGunFire.EndCoolingEffect();
        if(RightGunFire)
            RightGunFire.EndCoolingEffect();
        foreach (GunFire gunFire in ExtraGunFireList)
        {
            gunFire.EndCoolingEffect();
        }
    }

    public void SetCoolingEffect(string coolingEffectResource)
    {
        // Sets the stored name before forwarding, so a second call with the same name is ignored
        // even if a barrel was missing the first time.
        if (coolingEffectResource != CoolingEffectResourceName)
        {
            CoolingEffectResourceName = coolingEffectResource;
            if(LeftGunFire)
                LeftGunFire.SetCoolingEffect(coolingEffectResource);
            if(RightGunFire)
                RightGunFire.SetCoolingEffect(coolingEffectResource);
            foreach (GunFire gunFire in ExtraGunFireList)
            {
                gunFire.SetCoolingEffect(coolingEffectResource);
            }
        }
    }

    public void StartHealingEffect()
    {
        if(LeftGunFire)
            LeftGunFire.StartHealingEffect();
        if(RightGunFire)
            RightGunFire.StartHealingEffect();
        foreach (GunFire gunFire in ExtraGunFireList)
        {
            gunFire.StartHealingEffect();
        }
    }

    public void EndHealingEffect()
    {
        if(LeftGunFire)
            LeftGunFire.EndHealingEffect();
        if(RightGunFire)
            RightGunFire.EndHealingEffect();
        foreach (GunFire gunFire in ExtraGunFireList)
        {
            gunFire.EndHealingEffect();
        }
    }

    public void SetHealingEffect(string healingEffectResource)
    {
        // Same rule as SetCoolingEffect: the stored name is updated first and repeats are dropped.
        if (healingEffectResource != HealingEffectResourceName)
        {
            HealingEffectResourceName = healingEffectResource;
            if(LeftGunFire)
                LeftGunFire.SetHealingEffect(healingEffectResource);
            if(RightGunFire)
                RightGunFire.SetHealingEffect(healingEffectResource);
            foreach (GunFire gunFire in ExtraGunFireList)
            {
                gunFire.SetHealingEffect(healingEffectResource);
            }
        }
    }

    public void Explosion()
    {
        if (ExplosionEffectResource)
        {
            GameObject ExplosionEffectObject = (GameObject)Instantiate(ExplosionEffectResource, transform.position, transform.rotation);
            // Parenting after instantiation keeps the world position and makes the effect follow
            // the turret and be destroyed with it.
            ExplosionEffectObject.transform.parent = this.transform;
        }
    }
}
