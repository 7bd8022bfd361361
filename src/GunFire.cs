/*
 * Drives one gun every frame. It decides whether the gun fires, spaces shots by FireCycle divided
 * by FireSpeed, spawns bullets, and switches the muzzle flash, shell, sound and animator state.
 * Update first runs the enemy fire/pause timers. When time is not paused, UpdateIsFiring builds
 * IsFiringNow from input, battle state, overheat and the enemy delay, and UpdateFire acts on it;
 * when paused, firing is forced off instead. A player gun (IsEnemyGunFire false) reads the Fire1
 * button, spends ammo, adds heat and refills ammo after running dry. An enemy gun fires while its
 * enemy-firing flag or the network flag is set. Each shot is launched by a coroutine that first
 * waits PreDelayTime, so ammo and heat change after that delay.
 */
using UnityEngine;
using System.Collections;

public class GunFire : MonoBehaviour
{
    /// <summary>
    /// Holds a pending fire request. It is set when Fire1 is pressed while IsEnableFire is false,
    /// or by ForceStartFiring, and UpdateKeyInput retries it every frame. Release, pause, empty
    /// ammo and forced end clear it.
    /// </summary>
    public bool WasFiringAtDisableFireTime;
    public HeatGaugeBar HeatGauge;
    public GameObject MuzzleFlashEffect;
    public GameObject EmptyShellEffect;
    public GameObject GunFireSound;
    public GameObject GunAnimationObject;
    private Animator GunAnimator;
    private GameObject CoolingEffect;
    private GameObject HealingEffect;
    /// <summary>
    /// Set on a frame with a dry-fire (overheat or no ammo) so that UpdateFire does not switch the
    /// animator's IsFiring back off on that frame. It is reset at the start of every
    /// UpdateIsFiring.
    /// </summary>
    private bool IsNeedNoBulletAction;
    /// <summary>
    /// Result of UpdateIsFiring for the current frame. UpdateFire shoots and shows effects only
    /// while it is true.
    /// </summary>
    private bool IsFiringNow;
    /// <summary>
    /// Seconds that a ONE_SHOT muzzle flash and its sound stay active after each shot.
    /// MuzzleFlashEffectRemainTime counts this down.
    /// </summary>
    private float MuzzleFlashEffectLifeTime = 1.0f;
    private float MuzzleFlashEffectRemainTime;
    public GunFireType GunFireType;
    /// <summary>
    /// Seconds that LaunchBullet waits after a shot is decided before it spawns the bullet.
    /// </summary>
    public float PreDelayTime;
    /// <summary>
    /// Seconds since the last shot. It grows on every running frame, so after a long idle the next
    /// shot fires at once.
    /// </summary>
    private float ElapsedTimeAfterFire;
    /// <summary>
    /// World position at the end of the previous Update. LaunchBullet divides the movement since
    /// then by deltaTime to estimate the velocity it gives new bullets.
    /// </summary>
    private UnityEngine.Vector3 PrevPosition = UnityEngine.Vector3.zero;
    private float FireSpeed_ = 1.0f;
    public float FireSpeed
    {
        get { return this.FireSpeed_; }
        set
        {
            // A value of zero is ignored, so FireCycle / FireSpeed never divides by zero through
            // this setter. For example, FireCycle 0.1 with FireSpeed 2 gives one shot every 0.05
            // s, and the animator is sped up by the same factor.
            if (this.FireSpeed_ != value && value != 0.0f)
            {
                this.FireSpeed_ = value;
                this.UpdateAnimationSpeedByFireSpeed();
            }
        }
    }
    /// <summary>
    /// Base seconds between shots at FireSpeed 1.
    /// </summary>
    private float FireCycle_ = 0.1f;
    public float FireCycle
    {
        get { return this.FireCycle_; }
        set { this.FireCycle_ = value; }
    }
    private bool IsFiring_;
    public bool IsFiring
    {
        get { return this.IsFiring_; }
        set { this.IsFiring_ = value; }
    }
    private bool IsEnemyFiring_;
    /// <summary>
    /// UpdateIsFiring counts this down only in single-game mode while weapons are active. Until it
    /// reaches zero or below, the enemy gun cannot fire.
    /// </summary>
    public float EnemyFireDelayTime;
    public bool IsEnemyGunFire = true;
    private int BulletMaxCount_ = 300;
    public int BulletMaxCount
    {
        get { return this.BulletMaxCount_; }
        set { this.BulletMaxCount_ = value; }
    }
    private int BulletCount_ = 300;
    public int BulletCount
    {
        get { return this.BulletCount_; }
        set { this.BulletCount_ = value; }
    }
    private float BulletSpeed_ = 500.0f;
    public float BulletSpeed
    {
        get { return this.BulletSpeed_; }
        set { this.BulletSpeed_ = value; }
    }
    private float BulletRecoveryCycle_ = 2f;
    public float BulletRecoveryCycle
    {
        get { return this.BulletRecoveryCycle_; }
        set { this.BulletRecoveryCycle_ = value; }
    }
    private int BulletRecoveryAmount_ = 5;
    public int BulletRecoveryAmount
    {
        get { return this.BulletRecoveryAmount_; }
        set { this.BulletRecoveryAmount_ = value; }
    }
    /// <summary>
    /// Set when a player gun's ammo reaches zero. While it is true, UpdateKeyInput refills ammo in
    /// steps until the count is full again.
    /// </summary>
    private bool BulletHasEmptied;
    private float BulletRecoveryElapsedTime;
    /// <summary>
    /// A player gun cannot begin firing while this is false. Activate and Deactivate switch it.
    /// </summary>
    public bool IsEnableFire = true;
    private bool IsLeftGun_ = true;
    public bool IsLeftGun
    {
        get { return this.IsLeftGun_; }
        set { this.IsLeftGun_ = value; }
    }
    private int MaxGrenadeDotCount_ = 6;
    public int MaxGrenadeDotCount
    {
        get { return this.MaxGrenadeDotCount_; }
        set { this.MaxGrenadeDotCount_ = value; }
    }

    private int GrenadeDotDamage_ = 10;
    public int GrenadeDotDamage
    {
        get { return this.GrenadeDotDamage_; }
        set { this.GrenadeDotDamage_ = value; }
    }

    private float GrenadeDotDuration_ = 3.0f;
    public float GrenadeDotDuration
    {
        get { return this.GrenadeDotDuration_; }
        set { this.GrenadeDotDuration_ = value; }
    }

    private float GrenadeDotCycle_ = 1.0f;
    public float GrenadeDotCycle
    {
        get { return this.GrenadeDotCycle_; }
        set { this.GrenadeDotCycle_ = value; }
    }

    /// <summary>
    /// Heat added to the battle UI heat gauge for each player shot.
    /// </summary>
    private float HeatValuePerShot_ = 0.07f;
    public float HeatValuePerShot
    {
        get { return this.HeatValuePerShot_; }
        set { this.HeatValuePerShot_ = value; }
    }

    /// <summary>
    /// While this is set, a player gun ignores Fire1 presses and pending requests and never starts
    /// firing.
    /// </summary>
    private UnityEngine.Camera CameraForDisplay_;
    public UnityEngine.Camera CameraForDisplay
    {
        get { return this.CameraForDisplay_; }
        set { this.CameraForDisplay_ = value; }
    }
    /// <summary>
    /// Elapsed/Duration pair used by the enemy fire/pause cycle. The meaning of Enabled differs
    /// between the two instances below.
    /// </summary>
    public class GunFireTimer
    {
        public bool Enabled;
        public float Elapsed;
        public float Duration;
        public GunFireTimer()
        {
        }
        public void Clear()
        {
            this.Enabled = false;
            this.Elapsed = 0.0f;
            this.Duration = 0.0f;
        }
    }
    /// <summary>
    /// Its Enabled flag switches the whole enemy fire/pause cycle on or off. While the cycle runs,
    /// it counts firing time until a pause is due.
    /// </summary>
    private GunFireTimer CheckNotFiringTimer = new GunFireTimer();
    /// <summary>
    /// Enabled while an enemy pause is running; it counts the length of that pause.
    /// </summary>
    private GunFireTimer NotFiringTimer = new GunFireTimer();

    void Awake()
    {
        // Hidden in Awake so the sound object is already inactive before Start and the first
        // Update.
        if (this.GunFireSound)
        {
            this.GunFireSound.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        this.ElapsedTimeAfterFire = 0.0f;
        // Seeding PrevPosition keeps the first velocity estimate from measuring movement from the
        // world origin.
        this.PrevPosition = this.gameObject.transform.position;

        if (this.GunAnimationObject != null)
        {
            this.GunAnimator = this.GunAnimationObject.GetComponent<Animator>();
        }

        if (this.MuzzleFlashEffect)
        {
            this.MuzzleFlashEffect.SetActive(false);
        }

        if (this.EmptyShellEffect)
        {
            this.EmptyShellEffect.SetActive(false);
        }

        if (this.GunFireSound)
        {
            this.GunFireSound.SetActive(false);
        }

        // The cooling and healing effects are created as inactive children of the gun, so the
        // later Start/End calls only switch them on and off. If the asset does not load, the field
        // stays null and those calls do nothing.
        if (this.CoolingEffect == null)
        {
            Object cache = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Weapon_Cooling");
            if (cache)
            {
                this.CoolingEffect = (GameObject)Instantiate(cache, this.gameObject.transform.position, this.gameObject.transform.rotation);
                this.CoolingEffect.transform.parent = this.gameObject.transform;
                this.CoolingEffect.SetActive(false);
            }
        }
        if (this.HealingEffect == null)
        {
            Object cache = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Weapon_Strength");
            if (cache)
            {
                this.HealingEffect = (GameObject)Instantiate(cache, this.gameObject.transform.position, this.gameObject.transform.rotation);
                this.HealingEffect.transform.parent = this.gameObject.transform;
                this.HealingEffect.SetActive(false);
            }
        }
        // 敵機銃撃ディレイ
        if (this.CheckNotFiringTimer != null)
        {
            this.CheckNotFiringTimer.Clear();
        }
        if (this.NotFiringTimer != null)
        {
            this.NotFiringTimer.Clear();
        }

        // Overrides any BulletRecoveryAmount set before Start. Machine guns refill 5 rounds per
        // recovery step; every other type refills 1.
        if (this.GunFireType == GunFireType.MACHINEGUN)
        {
            this.BulletRecoveryAmount = 5;
        }
        else
        {
            this.BulletRecoveryAmount = 1;
        }
        return;
    }

    /// <summary>
    /// 敵機銃撃ディレイの再抽選間隔、および、銃撃ディレイを設定する
    /// </summary>
    /// <param name="enabled">敵機銃撃無効なら false、銃撃ディレイを設定するなら true となる値</param>
    /// <param name="checkNotFiringDuration">敵機銃撃ディレイの再抽選間隔</param>
    /// <param name="notFiringDuration">銃撃ディレイ</param>
    public void SetupUserNpcFiring(bool enabled, float checkNotFiringDuration, float notFiringDuration)
    {
        // Clearing both timers first means a disabled setup leaves the cycle off with no leftover
        // time. When enabled, NotFiringTimer starts disabled, so the cycle begins in its firing
        // phase.
        this.CheckNotFiringTimer.Clear();
        this.NotFiringTimer.Clear();

        this.CheckNotFiringTimer.Enabled = enabled ;
        if (this.CheckNotFiringTimer.Enabled)
        {
            this.CheckNotFiringTimer.Elapsed = 0;
            this.CheckNotFiringTimer.Duration = checkNotFiringDuration;

            this.NotFiringTimer.Elapsed = 0;
            this.NotFiringTimer.Duration = notFiringDuration;
        }
    }

    /// <summary>
    /// Alternates the enemy between firing and pausing. While NotFiringTimer is off, it counts
    /// firing time; past the check duration it enables NotFiringTimer and calls EndEnemyFiring. It
    /// then counts the pause, and past that duration it calls StartEnemyFiring. For example,
    /// durations 3 and 1 give about 3 s in the firing phase and then about 1 s paused, repeating.
    /// Time beyond a duration is dropped when Elapsed resets to 0.
    /// </summary>
    void UpdateRandomFire()
    {
        // 敵機銃撃ディレイの処理
        if (this.CheckNotFiringTimer.Enabled)
        {
            if (!this.NotFiringTimer.Enabled)
            {
                this.CheckNotFiringTimer.Elapsed += UnityEngine.Time.deltaTime;
                if (this.CheckNotFiringTimer.Elapsed > this.CheckNotFiringTimer.Duration)
                {
                    // 銃撃停止(ディレイ)
                    this.NotFiringTimer.Enabled = true;
                    this.CheckNotFiringTimer.Elapsed = 0;
                    this.EndEnemyFiring();
                }
            }
            else
            {
                // 銃撃ディレイ中
                this.NotFiringTimer.Elapsed += UnityEngine.Time.deltaTime;
                if (this.NotFiringTimer.Elapsed > this.NotFiringTimer.Duration)
                {
                    // 銃撃再開
                    this.NotFiringTimer.Enabled = false;
                    this.NotFiringTimer.Elapsed = 0;
                    this.StartEnemyFiring();
                }
            }
        }
    }
 
    public void StartEnemyFiring()
    {
        this.IsEnemyFiring_ = true;
    }

    public void EndEnemyFiring()
    {
        this.IsEnemyFiring_ = false;
    }

    public bool IsEnemyFiring()
    {
        return this.IsEnemyFiring_;
    }

    // Update is called once per frame
    void Update()
    {
        // 銃撃ディレイ
        this.UpdateRandomFire();
 
        // UpdateRandomFire above runs even while paused. Time.deltaTime is 0 when timeScale is 0,
        // so its timers do not advance then.
        if (UnityEngine.Time.timeScale > 0.0f)
        {
            this.UpdateIsFiring();
            this.UpdateFire();
        }
        else
        {
            this.UpdateFireForPauseState();
        }

        // Updated last in each frame, so LaunchBullet's velocity estimate uses the movement since
        // the preceding Update.
        this.PrevPosition = this.gameObject.transform.position;
        return;
    }

    void UpdateIsFiring()
    {
        // Both per-frame flags are rebuilt from scratch on every frame; UpdateKeyInput may set the
        // dry-fire flag again.
        this.IsNeedNoBulletAction = false;
        this.IsFiringNow = false;

        // 複数ｂキー入力のチェック
        this.UpdateKeyInput();

        // 発砲するかチェック
        bool IsEnableFiring = true;
        // In a battle scene, no gun fires before the battle clock starts, or once either
        // aircraft's HP is zero or below.
        if (GameManager.Instance.IsPlayingBattleScene)
        {
            // 開始前
            if (GameManager.Instance.BattleElapsedTime <= 0.0f)
            {
                IsEnableFiring = false;
            }

            // 自機撃墜判定
            if (GameManager.Instance.PlayerAircraftScript && GameManager.Instance.PlayerAircraftScript.AirCraftHP <= 0)
            {
                IsEnableFiring = false;
            }
            // 敵機撃墜判定
            if (GameManager.Instance.EnemyAircraftScript && GameManager.Instance.EnemyAircraftScript.AirCraftHP <= 0)
            {
                IsEnableFiring = false;
            }
        }

        // 撃つ
        bool IsTryedMakeEnemyFire = this.IsEnemyGunFire && (IsEnemyFiring() || NetworkManager.Instance.IsMissingOnKeepHole);
        // An enemy gun needs its enemy-firing flag or the network IsMissingOnKeepHole flag. A
        // player gun needs IsFiring, normally set from Fire1.
        this.IsFiringNow = this.IsEnableFire && IsEnableFiring && (this.IsFiring || IsTryedMakeEnemyFire);

        // オーバーヒートなら
        if (this.HeatGauge && this.HeatGauge.IsOverheating())
        {
            if (!this.IsEnemyGunFire && this.IsFiring)
            {
                if (this.GunAnimator)
                {
                    this.GunAnimator.SetBool("IsFiring", true);
                }
                this.IsNeedNoBulletAction = true; // 空撃ちアニメーション

                if (SoundManager.Instance)
                {
                    SoundManager.Instance.Play("NoBullet");
                }

                // オーバーヒートの注意警告表示
                if (GameManager.Instance.BattleUI)
                {
                    GameManager.Instance.BattleUI.ShowOverheatWarningUI();
                }
            }

            this.IsFiringNow = false;
            this.IsFiring = false;

            // 機銃発射中
            GameManager.Instance.EndMachinegunFire();

            if (this.HeatGauge)
            {
                this.HeatGauge.IsFiring = false;
            }
        }

        // 敵は銃撃ディレイあり
        if(this.IsEnemyGunFire && GameManager.Instance.IsCurrentSingleGameMode && GameManager.Instance.IsActivatingWeapons && (this.EnemyFireDelayTime > 0.0f))
        {
            // Counting down here also blocks this frame's fire. For example, a 1.5 s delay at 60
            // fps lasts about 90 frames.
            this.EnemyFireDelayTime -= UnityEngine.Time.deltaTime;
            this.IsFiringNow = false;
        }
    }

    /// <summary>
    /// Handles player input only; enemy guns skip all of it. It starts or stops IsFiring from
    /// Fire1, clears the heat gauge's firing flag once firing has stopped, and refills ammo after
    /// it has run dry.
    /// </summary>
    void UpdateKeyInput()
    {
        if (!this.IsEnemyGunFire)
        {
            // 射角入力
            if (UnityEngine.Input.GetButtonDown("Fire1") || this.WasFiringAtDisableFireTime)
            {
                // A pending request is retried on every frame. A press made while firing was
                // disabled therefore takes effect once IsEnableFire turns true, with no second
                // press, as long as the button has not been released.
                bool IsEnabledFire = true;
                if (this.CameraForDisplay_ != null)
                {
                    IsEnabledFire = false;
                }

                if (IsEnabledFire)
                {
                    if (this.IsEnableFire) // 射撃可能なら
                    {
                        // With ammo left, firing starts and the pending request is used up. With
                        // none, a dry-fire is shown instead and any pending request stays set.
                        if (this.BulletCount > 0) // 弾数が残っているなら
                        {
                            this.IsFiring = true;
                            // 機銃発射中
                            GameManager.Instance.StartMachinegunFire();
                            if (this.HeatGauge)
                            {
                                this.HeatGauge.IsFiring = true;
                            }
                            this.WasFiringAtDisableFireTime = false;
                        }
                        else // 弾数が残っていないなら
                        {
                            if (this.GunAnimator)
                            {
                                this.GunAnimator.SetBool("IsFiring", true);
                            }
                            this.IsNeedNoBulletAction = true;
                            if (SoundManager.Instance)
                            {
                                SoundManager.Instance.Play("NoBullet");
                            }
                        }
                    }
                    else // 射撃不可能なら
                    {
                        this.WasFiringAtDisableFireTime = true;
                    }
                }
            }

            // Releasing the button stops firing and drops any pending request.
            if (UnityEngine.Input.GetButtonUp("Fire1"))
            {
                this.IsFiring = false;
                GameManager.Instance.EndMachinegunFire();
                this.WasFiringAtDisableFireTime = false;
            }

            // 発熱を低下
            if (!this.IsFiring && this.HeatGauge && this.HeatGauge.IsFiring)
            {
                // The heat gauge keeps its firing flag until one full shot interval has passed
                // since the last shot. For example, with FireCycle 0.1 and FireSpeed 1, that is
                // 0.1 s after the last shot.
                if (this.ElapsedTimeAfterFire >= (this.FireCycle / this.FireSpeed)) // 銃発射間隔の時間が来たら
                {
                    this.HeatGauge.IsFiring = false;
                }
            }  

            // 銃弾が切れていたら回復させる
            if (this.BulletHasEmptied)
            {
                // One step of BulletRecoveryAmount is added each time more than
                // BulletRecoveryCycle seconds pass. For example, from 0 with a maximum of 300,
                // steps of 5 and a 2 s cycle, the gun is full after 60 steps, a little over 120 s.
                // Once ammo is above zero the gun can fire again, and recovery keeps running until
                // the count reaches the maximum.
                this.BulletRecoveryElapsedTime += UnityEngine.Time.deltaTime;
                if(this.BulletRecoveryElapsedTime > this.BulletRecoveryCycle)
                {
                    this.BulletRecoveryElapsedTime = 0;
                    this.BulletCount += this.BulletRecoveryAmount;
                    if(this.BulletCount >= this.BulletMaxCount)
                    {
                        this.BulletCount = this.BulletMaxCount;
                        this.BulletHasEmptied = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shot spacing: ElapsedTimeAfterFire must reach FireCycle / FireSpeed. Each shot resets it and
    /// starts a LaunchBullet coroutine.
    /// </summary>
    void UpdateFire()
    {
        this.ElapsedTimeAfterFire += UnityEngine.Time.deltaTime;
        // 弾発射
        if (this.IsFiringNow)
        {
            if (this.ElapsedTimeAfterFire >= (this.FireCycle / this.FireSpeed))
            {
                this.ElapsedTimeAfterFire = 0.0f;
                StartCoroutine(this.LaunchBullet());
                // For a ONE_SHOT gun, the animator's IsFiring is true only on frames that launch a
                // shot and false on the frames between, so it pulses once per shot.
                if (this.GunFireType == GunFireType.ONE_SHOT && this.GunAnimator)
                {
                    this.GunAnimator.SetBool("IsFiring", true);
                }
            }
            else
            {
                if (this.GunFireType == GunFireType.ONE_SHOT && this.GunAnimator)
                {
                    this.GunAnimator.SetBool("IsFiring", false);
                }
            }

            // For a machine gun, the effects and animation stay on the whole time it fires rather
            // than per shot. The sound plays only when effect sound is enabled.
            if (this.GunFireType == GunFireType.MACHINEGUN)
            {
                if (this.MuzzleFlashEffect)
                {
                    this.MuzzleFlashEffect.SetActive(true);
                }
                if (this.EmptyShellEffect)
                {
                    this.EmptyShellEffect.SetActive(true);
                }
                if (GameManager.Instance.EnableEffectSound && this.GunFireSound)
                {
                    this.GunFireSound.SetActive(true);
                }
                if (this.GunAnimator)
                {
                    this.GunAnimator.SetBool("IsFiring", true);
                }
            }
        }
        else // 撃っていないなら
        {
            if(this.GunFireType == GunFireType.MACHINEGUN)
            {
                if (this.MuzzleFlashEffect)
                {
                    this.MuzzleFlashEffect.SetActive(false);
                }
                if (this.EmptyShellEffect)
                {
                    this.EmptyShellEffect.SetActive(false);
                }
                if (this.GunFireSound)
                {
                    this.GunFireSound.SetActive(false);
                }
            }
            // 空撃ちアニメーション中でないならOFF
            if (!this.IsNeedNoBulletAction && this.GunAnimator)
            {
                // Left on during a dry-fire frame so the empty-gun animation can play.
                this.GunAnimator.SetBool("IsFiring", false);
            }
        }

        // The ONE_SHOT flash and sound are timed per shot and switched off by their own countdown,
        // whether or not the gun is still firing.
        if (this.GunFireType == GunFireType.ONE_SHOT)
        {
            // 持続系エフェクトをオフにする
            this.UpdateOneshotFireEffect();
        }
        return;
    }
    /// <summary>
    /// While paused, firing is ended outright and the pending request is dropped, so after
    /// unpausing the player must press Fire1 again. ONE_SHOT effects are left as they are, and
    /// their countdown resumes when time runs again.
    /// </summary>
    void UpdateFireForPauseState()
    {
        this.IsFiring = false;
        GameManager.Instance.EndMachinegunFire();
        if (this.HeatGauge)
        {
            this.HeatGauge.IsFiring = false;
        }
        this.WasFiringAtDisableFireTime = false;

        if (this.GunFireType == GunFireType.MACHINEGUN)
        {
            if (this.MuzzleFlashEffect)
            {
                this.MuzzleFlashEffect.SetActive(false);
            }
            if (this.EmptyShellEffect)
            {
                this.EmptyShellEffect.SetActive(false);
            }
            if (this.GunFireSound)
            {
                this.GunFireSound.SetActive(false);
            }
        }
        if (this.GunAnimator)
        {
            this.GunAnimator.SetBool("IsFiring", false);
        }
    }

    /// <summary>
    /// Plays the gun animation at FireSpeed times its normal speed; the FireSpeed setter calls
    /// this.
    /// </summary>
    public void UpdateAnimationSpeedByFireSpeed()
    {
        if (this.GunAnimator)
        {
            this.GunAnimator.speed = this.FireSpeed;
        }
        return;
    }

    /// <summary>
    /// Fires one shot after PreDelayTime. Everything after the wait happens on a later frame,
    /// including the ammo and heat changes.
    /// </summary>
    IEnumerator LaunchBullet()
    {
        yield return new WaitForSeconds(this.PreDelayTime);

        Vector3 CurrentVelocity = Vector3.zero;
        // The deltaTime check avoids dividing by zero. For example, a move of 2 units over a 0.02
        // s frame gives 100 units per second, which is passed to the bullet along with the
        // position and rotation.
        if (UnityEngine.Time.deltaTime > 0.0f)
        {
            CurrentVelocity = (this.gameObject.transform.position - this.PrevPosition) / UnityEngine.Time.deltaTime;
        }

        BulletMove Bullet = null;
        // 敵なら敵機の銃
        if (this.IsEnemyGunFire)
        {
            Bullet = GameManager.Instance.BulletManager.GetEnemyBulletInstance(this.gameObject.transform.position, this.gameObject.transform.rotation, CurrentVelocity);
        }
        else
        {
            // Player bullets spawn 2 units ahead along the gun's forward axis. Enemy bullets spawn
            // at the gun itself.
            Bullet = GameManager.Instance.BulletManager.GetPlayerBulletInstance(this.gameObject.transform.position + this.gameObject.transform.forward * 2.0f, this.gameObject.transform.rotation, CurrentVelocity);	
        }

        // Speed and damage-over-time settings are copied onto the bullet at launch, so later
        // changes to this gun affect only later shots.
        Bullet.Speed = this.BulletSpeed;

        Bullet.MaxGrenadeDotCount = this.MaxGrenadeDotCount;
        Bullet.GrenadeDotDamage = this.GrenadeDotDamage;
        Bullet.GrenadeDotDuration = this.GrenadeDotDuration;
        Bullet.GrenadeDotCycle = this.GrenadeDotCycle;

        // Only a player gun spends ammo and adds heat. At zero ammo, firing stops in the same way
        // as in ForceEndFiring, and recovery begins. The heat goes to the battle UI's
        // HeatGaugeBarUI, not to the HeatGauge field.
        if (!this.IsEnemyGunFire)
        {
            this.BulletCount--;
            if (this.BulletCount <= 0)
            {
                this.IsFiring = false;
                // 機銃発射中
                GameManager.Instance.EndMachinegunFire();
                if (this.HeatGauge)
                {
                    this.HeatGauge.IsFiring = false;
                }
                this.WasFiringAtDisableFireTime = false;
                this.BulletHasEmptied = true;
            }

            // 発熱値上昇
            if (GameManager.Instance.BattleUI != null && GameManager.Instance.BattleUI.HeatGaugeBarUI != null)
            {
                GameManager.Instance.BattleUI.HeatGaugeBarUI.AddHeatValue(this.HeatValuePerShot);
            }
        }

        if (this.GunFireType == GunFireType.ONE_SHOT)
        {
            this.StartOneshotFireEffect();
        }

        // Per-side shot counters kept on GameManager.
        if (this.IsEnemyGunFire)
        {
            GameManager.Instance.EnemyFireCount++;
        }
        else
        {
            GameManager.Instance.PlayerFireCount++;
        }
        yield break;
    }

    /// <summary>
    /// An enemy gun is controlled through its enemy-firing flag, a player gun through IsEnableFire.
    /// </summary>
    public void Activate()
    {
        if (this.IsEnemyGunFire)
        {
            this.StartEnemyFiring();
        }
        else
        {
            this.IsEnableFire = true;
        }

        return;
    }

    public void Deactivate()
    {
        if (this.IsEnemyGunFire)
        {
            this.EndEnemyFiring();
        }
        else
        {
            this.IsEnableFire = false;
        }

        // Both kinds of gun also end any fire in progress here.
        this.ForceEndFiring();

        return;
    }

    /// <summary>
    /// Also sets the pending request. If IsFiring is cleared or firing is disabled, the next
    /// UpdateKeyInput that finds firing enabled and ammo left starts fire again and uses up the
    /// request.
    /// </summary>
    public void ForceStartFiring()
    {
        this.IsFiring = true;
        GameManager.Instance.StartMachinegunFire();
        if (this.HeatGauge)
        {
            this.HeatGauge.IsFiring = true;
        }
        this.WasFiringAtDisableFireTime = true;
        return;
    }

    public void ForceEndFiring()
    {
        this.IsFiring = false;
        GameManager.Instance.EndMachinegunFire();
        if (this.HeatGauge)
        {
            this.HeatGauge.IsFiring = false;
        }
        this.WasFiringAtDisableFireTime = false;
        return;
    }

    /// <summary>
    /// Replaces the cooling effect only if the named asset loads; otherwise the current effect is
    /// kept. The new one is placed at zero local position and rotation under the gun and left
    /// inactive.
    /// </summary>
    public void SetCoolingEffect(string coolingEffectResourceName)
    {
        Object cache = GameManager.Instance.LoadResourceOfAssetBundle("Effect", coolingEffectResourceName);
        if (cache)
        {
            if (this.CoolingEffect != null)
            {
                Destroy(this.CoolingEffect);
                this.CoolingEffect = null;
            }
            this.CoolingEffect = (GameObject)Instantiate(cache, this.gameObject.transform.position, this.gameObject.transform.rotation);
            this.CoolingEffect.transform.parent = this.gameObject.transform;

            this.CoolingEffect.transform.localPosition = Vector3.zero;
            this.CoolingEffect.transform.localRotation = Quaternion.identity;
            this.CoolingEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Switching it off before on restarts an effect that is already active, instead of leaving it
    /// as it was.
    /// </summary>
    public void StartCoolingEffect()
    {
        if (this.CoolingEffect)
        {
            this.CoolingEffect.SetActive(false);
            this.CoolingEffect.SetActive(true);
        }
    }

    public void EndCoolingEffect()
    {
        if (this.CoolingEffect)
        {
            this.CoolingEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Follows the same rules as SetCoolingEffect, for the healing effect.
    /// </summary>
    public void SetHealingEffect(string healingEffectResourceName)
    {
        Object cache = GameManager.Instance.LoadResourceOfAssetBundle("Effect", healingEffectResourceName);
        if (cache)
        {
            if (this.HealingEffect != null)
            {
                Destroy(this.HealingEffect);
                this.HealingEffect = null;
            }
            this.HealingEffect = (GameObject)Instantiate(cache, this.gameObject.transform.position, this.gameObject.transform.rotation);
            this.HealingEffect.transform.parent = this.gameObject.transform;

            this.HealingEffect.transform.localPosition = Vector3.zero;
            this.HealingEffect.transform.localRotation = Quaternion.identity;
            this.HealingEffect.SetActive(false);
        }
    }

    public void StartHealingEffect()
    {
        if (this.HealingEffect)
        {
            this.HealingEffect.SetActive(false);
            this.HealingEffect.SetActive(true);
        }
    }

    public void EndHealingEffect()
    {
        if (this.HealingEffect)
        {
            this.HealingEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts the flash, and the sound if effect sound is enabled, and sets the 1 s countdown
    /// that UpdateOneshotFireEffect runs down.
    /// </summary>
    void StartOneshotFireEffect()
    {
        this.MuzzleFlashEffectRemainTime = this.MuzzleFlashEffectLifeTime;
        if (this.MuzzleFlashEffect)
        {
            this.MuzzleFlashEffect.SetActive(false);
            this.MuzzleFlashEffect.SetActive(true);
        }

        if (GameManager.Instance.EnableEffectSound && this.GunFireSound)
        {
            this.GunFireSound.SetActive(false);
            this.GunFireSound.SetActive(true);
        }
    }

    /// <summary>
    /// When the countdown crosses zero, the flash and the sound are both switched off once; at 60
    /// fps the 1 s countdown lasts about 60 frames. A new shot during the countdown resets it to
    /// the full second.
    /// </summary>
    void UpdateOneshotFireEffect()
    {
        if(this.MuzzleFlashEffectRemainTime > 0.0f)
        {
            this.MuzzleFlashEffectRemainTime -= UnityEngine.Time.deltaTime;
            if (this.MuzzleFlashEffectRemainTime <= 0.0f)
            {
                if (this.MuzzleFlashEffect)
                {
                    this.MuzzleFlashEffect.SetActive(false);
                }
                if (this.GunFireSound)
                {
                    this.GunFireSound.SetActive(false);
                }
            }
        }
    }
}
