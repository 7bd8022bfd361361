/*
 * Tracks whether enemy colliders are inside this object's trigger volume and builds up lock-on
 * time while any are, turning that time into a charge level from 0 to 3. The level drives missile
 * button gauges, colors, flashing fire sprites, sounds and network notifications. OnTriggerEnter
 * and OnTriggerExit keep a count of overlapping enemies and set IsLockOn, which Update reads each
 * frame to advance the timers. Update then derives the level from AccumulatedLockOnTime against
 * the three stage costs and runs one-shot effects only when the level changes. Within this class
 * only Start zeroes the accumulated time; otherwise it only grows.
 */
using UnityEngine;

public class LockOnBox : MonoBehaviour {
	/// <summary>
	/// Number of enemy colliders currently overlapping. The lock stays on until it returns to zero,
	/// so with two enemies inside, one leaving keeps the lock.
	/// </summary>
	private int LockOnTriggeringCount = 0;
	private bool IsLockOn_ = false;
	/// <summary>
	/// Length of the current unbroken lock. Update zeroes it on any unlocked frame, unlike
	/// AccumulatedLockOnTime, which keeps counting across separate locks.
	/// </summary>
	private float ContinousLockOnTime = 0.0f;
	private int LockOnGaugeState_ = 0;
	/// <summary>
	/// Level seen on the previous pass of Update. Comparing it with the new level makes the
	/// transition effects run once per change instead of every frame.
	/// </summary>
	private int PrevLockOnGaugeState = 0;
    public GameObject LockOnAim = null;
	public UIImageButton SpecialMissileButton = null;
    public UIImageButton DefaultMissileButton = null;
    public HeatGaugeBar HeatGaugeBar;
    public GUIStyle LockOnTextStyle;
	//New Lock on
	public UISlider LockOnGaugeSlider;
	public UISlider SpecialMissileLockOnGaugeSlider;
	public UISlider DefaultMissileLockOnGaugeSlider;
	//New Missile Button
	private bool bSpecialMissileActivity = false;
	private bool bDefaultMissileActivity = false;
	public GameObject goSpecialMissileLockPanel;
	public GameObject goDefaultMissileLockPanel;
	private UIButtonMessage SpecialMissileButtonMessage;
	private UIButtonMessage DefaultMissileButtonMessage;
	public UISprite SpecialMissileFireSprite;
	public UISprite DefaultMissileFireSprite;
	public MissileLauncher MissileLauncher;

	/// <summary>
	/// Seconds each stage costs. With these defaults, level 1 is reached after more than 5 s of
	/// accumulated lock, level 2 after more than 8 s, and level 3 after more than 10 s.
	/// </summary>
	private float LaunchCostTime_ = 5.0f;
	private float LaunchCostTime2Level_ = 3.0f;
	private float LaunchCostTime3Level_ = 2.0f;
	private float MissileButtonActivationTime = 0.0f;
	/// <summary>
	/// Channels use the 0..1 scale, and the inline numbers are the 0-255 equivalents. Before each
	/// assignment the alpha is copied from the target sprite, so only the hue changes.
	/// </summary>
	private Color ColorFor1stLevel = new Color( 0.0f, /*184*/0.72156864f, /*246*/0.9647059f);
	private Color ColorFor2ndLevel = new Color( 1.00f, /*189*/0.7411765f, /*0*/0.0f);
	private Color ColorFor3rdLevel = new Color( /*249*/0.9764706f, /*10*/0.039215688f, /*0*/0.0f);

	// Use this for initialization
	void Start () {
		ContinousLockOnTime = 0.0f;
        AccumulatedLockOnTime = 0.0f;

		if(SpecialMissileButton){
			UIButtonMessage message = SpecialMissileButton.GetComponent<UIButtonMessage>();
			if(message){
				message.enabled = false;
			}
		}
		if(DefaultMissileButton){
			UIButtonMessage message = DefaultMissileButton.GetComponent<UIButtonMessage>();
			if(message){
				message.enabled = false;
			}
		}
		if(GameManager.Instance.BattleUI.SpecialMissileSprite){
			GameManager.Instance.BattleUI.SpecialMissileSprite.color = Color.gray;
		}
        if(GameManager.Instance.BattleUI.DefaultMissileSprite){
			GameManager.Instance.BattleUI.DefaultMissileSprite.color = Color.gray;
		}
		//New Lockon
		if(LockOnGaugeSlider){
			UISprite foreSprite = LockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
			ColorFor1stLevel.a = foreSprite.color.a;
			foreSprite.color = ColorFor1stLevel;
		}
		if(SpecialMissileLockOnGaugeSlider){
			UISprite foreSprite = SpecialMissileLockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
			ColorFor1stLevel.a = foreSprite.color.a;
			foreSprite.color = ColorFor1stLevel;
		}
		if(DefaultMissileLockOnGaugeSlider){
			UISprite foreSprite = DefaultMissileLockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
			ColorFor1stLevel.a = foreSprite.color.a;
			foreSprite.color = ColorFor1stLevel;
		}
		if(SpecialMissileFireSprite){
			ColorFor1stLevel.a = SpecialMissileFireSprite.color.a;
			SpecialMissileFireSprite.color = ColorFor1stLevel;
		}
		if(DefaultMissileFireSprite){
			ColorFor1stLevel.a = DefaultMissileFireSprite.color.a;
			DefaultMissileFireSprite.color = ColorFor1stLevel;
		}

		// Both lock panel objects must be assigned, because HideMissileChargeEffect uses them
		// without a null check.
		HideMissileChargeEffect(true);
		HideMissileChargeEffect(false);
	}

	// Update is called once per frame
	void Update () {
		//Check current if player has special missile or not
		bool bCurrentPlayerHaveSpecialMissile = false;
		// Special missile availability is re-read every frame, so the UI follows the launcher's
		// count as it changes.
		if (MissileLauncher) {
			bCurrentPlayerHaveSpecialMissile = MissileLauncher.SpecialMissileCount > 0;
		}
		if(IsLockOn){
			ContinousLockOnTime += Time.deltaTime;
			AccumulatedLockOnTime += Time.deltaTime;
		}
		else{
			ContinousLockOnTime = 0.0f;
		}
		// Gauge and state logic runs only when both buttons are assigned; without them the timers
		// above still advance, but the level is never updated.
		if (SpecialMissileButton != null && DefaultMissileButton != null) {
			if (!SpecialMissileButtonMessage) {
				SpecialMissileButtonMessage = SpecialMissileButton.GetComponent<UIButtonMessage> ();
			}
			if (!DefaultMissileButtonMessage) {
				DefaultMissileButtonMessage = DefaultMissileButton.GetComponent<UIButtonMessage> ();
			}

			// Fraction of the first stage, clamped to 1. For example, 2.5 s of a 5 s cost gives
			// 0.5, and 7 s gives 1.
			float SpecialFillAmount = Mathf.Min(AccumulatedLockOnTime, LaunchCostTime) / LaunchCostTime;
			
			float SpecialMissileFillAmount = SpecialFillAmount;
			// The staged fill restarts from 0 in each stage. With defaults, 6.5 s gives level 1
			// and min(1.5, 3) / 3 = 0.5, while 9 s gives level 2 and min(1, 2) / 2 = 0.5. The
			// comparisons are strict, so exactly 5.0 s is still level 0 with a first-stage fill of
			// 1.
			if (AccumulatedLockOnTime > LaunchCostTime+ LaunchCostTime2Level + LaunchCostTime3Level) {
				LockOnGaugeState_ = 3;
				SpecialMissileFillAmount = 1.0f;
			} else if (AccumulatedLockOnTime > LaunchCostTime + LaunchCostTime2Level) {
				LockOnGaugeState_ = 2;
				SpecialMissileFillAmount = Mathf.Min(AccumulatedLockOnTime - LaunchCostTime - LaunchCostTime2Level, LaunchCostTime3Level) / LaunchCostTime3Level;
			} else if (AccumulatedLockOnTime > LaunchCostTime) {
				LockOnGaugeState_ = 1;
				SpecialMissileFillAmount = Mathf.Min(AccumulatedLockOnTime - LaunchCostTime, LaunchCostTime2Level) / LaunchCostTime2Level;
			} else {
				LockOnGaugeState_ = 0;
			}
			//Global Slider
			if(LockOnGaugeSlider){
				if(bCurrentPlayerHaveSpecialMissile){
					LockOnGaugeSlider.sliderValue = SpecialMissileFillAmount;
				}
				else{
					LockOnGaugeSlider.sliderValue = SpecialFillAmount;
				}
			}
			//States
			if (LockOnGaugeState_ != PrevLockOnGaugeState) {
				// At level 3 only the fire sprite changes color, to the third color. The gauges
				// keep the color set on entering level 2.
				if (LockOnGaugeState_ == 3) {
					if(bCurrentPlayerHaveSpecialMissile){
						if (GameManager.Instance.BattleUI) {
							GameManager.Instance.BattleUI.ShowMissileReady ();
							GameManager.Instance.BattleUI.ShowMissileDamageRatio (GameManager.Instance.PlayerMissileLauncherScript.DamageRatioFor3rdLevel);
							ResetMissileChargeEffect (true);
						}
						if (SoundManager.Instance) {
							SoundManager.Instance.PlayMissileReadySound ();
						}
						if (SpecialMissileFireSprite) {
							ColorFor3rdLevel.a = SpecialMissileFireSprite.color.a;
							SpecialMissileFireSprite.color = ColorFor3rdLevel;
						}
						if (NetworkManager.Instance) {
							NetworkManager.Instance.NotifyLockOnChargeWarning (LockOnGaugeState_);
						}
					}
				} else if (LockOnGaugeState_ == 2) {
					if (bCurrentPlayerHaveSpecialMissile) {
						if (GameManager.Instance.BattleUI) {
							GameManager.Instance.BattleUI.ShowMissileReady ();
							GameManager.Instance.BattleUI.ShowMissileDamageRatio (GameManager.Instance.PlayerMissileLauncherScript.DamageRatioFor2ndLevel);
							ResetMissileChargeEffect (true);
						}
						if (SoundManager.Instance) {
							SoundManager.Instance.PlayMissileReadySound ();
						}
						// The gauge takes the next stage's color while the fire sprite takes the
						// current stage's color, so the gauge previews what it is filling toward.
						if (LockOnGaugeSlider) {
							UISprite foreSprite = LockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
							ColorFor3rdLevel.a = foreSprite.color.a;
							foreSprite.color = ColorFor3rdLevel;
						}
						if (SpecialMissileLockOnGaugeSlider) {
							UISprite foreSprite = SpecialMissileLockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
							ColorFor3rdLevel.a = foreSprite.color.a;
							foreSprite.color = ColorFor3rdLevel;
						}
						if (SpecialMissileFireSprite) {
							ColorFor2ndLevel.a = SpecialMissileFireSprite.color.a;
							SpecialMissileFireSprite.color = ColorFor2ndLevel;
						}
						if (NetworkManager.Instance) {
							NetworkManager.Instance.NotifyLockOnChargeWarning (LockOnGaugeState_);
						}
					}
				} else if (LockOnGaugeState_ == 1) {
					if (bCurrentPlayerHaveSpecialMissile) {
						if (GameManager.Instance.BattleUI) {
							GameManager.Instance.BattleUI.ShowMissileDamageRatio (1.0f);
							ResetMissileChargeEffect (true);
						}
						if (SpecialMissileButtonMessage) {
							SpecialMissileButtonMessage.enabled = true;
						}
						if (LockOnGaugeSlider) {
							UISprite foreSprite = LockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
							ColorFor2ndLevel.a = foreSprite.color.a;
							foreSprite.color = ColorFor2ndLevel;
						}
						if (SpecialMissileLockOnGaugeSlider) {
							UISprite foreSprite = SpecialMissileLockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
							ColorFor2ndLevel.a = foreSprite.color.a;
							foreSprite.color = ColorFor2ndLevel;
						}
						if (SpecialMissileFireSprite) {
							ColorFor1stLevel.a = SpecialMissileFireSprite.color.a;
							SpecialMissileFireSprite.color = ColorFor1stLevel;
						}
					} else {
						if (GameManager.Instance.BattleUI) {
							ResetMissileChargeEffect (false);
						}
					}
					if (DefaultMissileButtonMessage) {
						DefaultMissileButtonMessage.enabled = true;
					}
					if (GameManager.Instance.BattleUI) {
						GameManager.Instance.BattleUI.ShowMissileReady ();
						if(GameManager.Instance.BattleUI.SpecialMissileSprite){
							GameManager.Instance.BattleUI.SpecialMissileSprite.color = Color.white;
						}
						if(GameManager.Instance.BattleUI.DefaultMissileSprite){
							GameManager.Instance.BattleUI.DefaultMissileSprite.color = Color.white;
						}
					}
					if (SoundManager.Instance) {
						SoundManager.Instance.PlayMissileReadySound ();
					}
					if (NetworkManager.Instance) {
						NetworkManager.Instance.NotifyLockOnChargeWarning (LockOnGaugeState_);
					}
					// Restarts the flashing phase so every activation begins at full alpha.
					MissileButtonActivationTime = 0.0f;
				}  else if (LockOnGaugeState_ == 0) {
					if(GameManager.Instance.BattleUI){
						GameManager.Instance.BattleUI.HideMissileDamageRatio ();
						HideMissileChargeEffect(true);
						HideMissileChargeEffect(false);
					}
					if (LockOnGaugeSlider) {
						UISprite foreSprite = LockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
						ColorFor1stLevel.a = foreSprite.color.a;
						foreSprite.color = ColorFor1stLevel;
					}
					if (SpecialMissileLockOnGaugeSlider) {
						UISprite foreSprite = SpecialMissileLockOnGaugeSlider.foreground.gameObject.GetComponent<UISprite>();
						ColorFor1stLevel.a = foreSprite.color.a;
						foreSprite.color = ColorFor1stLevel;
					}
					if (SpecialMissileButtonMessage) {
						SpecialMissileButtonMessage.enabled = false;
					}
					if (DefaultMissileButtonMessage) {
						DefaultMissileButtonMessage.enabled = false;
					}
					if(GameManager.Instance.BattleUI){
						GameManager.Instance.BattleUI.HideMissileReady();
						if(GameManager.Instance.BattleUI.SpecialMissileSprite){
							GameManager.Instance.BattleUI.SpecialMissileSprite.color = Color.gray;
						}
						if(GameManager.Instance.BattleUI.DefaultMissileSprite){
							GameManager.Instance.BattleUI.DefaultMissileSprite.color = Color.gray;
						}
					}
					MissileButtonActivationTime = 0.0f;
				}
				PrevLockOnGaugeState = LockOnGaugeState_;
			}

			
			if(LockOnGaugeState_ > 0){
				MissileButtonActivationTime += Time.deltaTime;
				// The π/2 phase makes the alpha start at 1, then oscillate between 0 and 1 with a
				// period of about 0.63 s. For example, at t = 0.157 s the sine is sin(π) = 0,
				// giving 0.5.
				float FlashingValue = 0.5f+0.5f*Mathf.Sin(MissileButtonActivationTime*10+Mathf.PI/2);
				if(bCurrentPlayerHaveSpecialMissile){
					if(SpecialMissileFireSprite){
						SpecialMissileFireSprite.gameObject.SetActive(true);
						Color sc = SpecialMissileFireSprite.color;
						sc.a = FlashingValue;
						SpecialMissileFireSprite.color = sc;
					}
				}
				if(DefaultMissileFireSprite){
					DefaultMissileFireSprite.gameObject.SetActive(true);
					Color dc = DefaultMissileFireSprite.color;
					dc.a = FlashingValue;
					DefaultMissileFireSprite.color = dc;
				}
				if(SpecialMissileLockOnGaugeSlider){
					// The special gauge shows stage progress only below level 3; at level 3, or
					// without a special missile, it is emptied. Once charged, the default gauge is
					// always emptied.
					if(bCurrentPlayerHaveSpecialMissile && (LockOnGaugeState_ != 3)){
						SpecialMissileLockOnGaugeSlider.sliderValue = SpecialMissileFillAmount;
					}
					else{
						SpecialMissileLockOnGaugeSlider.sliderValue = 0;
					}
				}
				if(DefaultMissileLockOnGaugeSlider){
					DefaultMissileLockOnGaugeSlider.sliderValue = 0;
				}
			}
			else{
				if(SpecialMissileFireSprite){
					SpecialMissileFireSprite.gameObject.SetActive(false);
				}
				if(DefaultMissileFireSprite){
					DefaultMissileFireSprite.gameObject.SetActive(false);
				}
				if(SpecialMissileLockOnGaugeSlider){
					if(bCurrentPlayerHaveSpecialMissile){
						SpecialMissileLockOnGaugeSlider.sliderValue = SpecialMissileFillAmount;
					}
					else{
						SpecialMissileLockOnGaugeSlider.sliderValue = 0;
					}
				}
				if(DefaultMissileLockOnGaugeSlider){
					DefaultMissileLockOnGaugeSlider.sliderValue = SpecialFillAmount;
				}
			}
		}
	}

	/// <summary>
	/// Shows the chosen lock panel and, for each TweenScale component on it, calls TweenScale.Begin
	/// with that component's own duration and target scale so the animation restarts.
	/// </summary>
	void ResetMissileChargeEffect(bool bIsSpecial)
	{
		LogManager.ShowLogWarning ("ResetMissileChargeEffect : " + (bIsSpecial ? "true" : "false "));
		if (bIsSpecial) {
			bSpecialMissileActivity = true;
			goSpecialMissileLockPanel.gameObject.SetActive (bSpecialMissileActivity);
			TweenScale[] tscales = goSpecialMissileLockPanel.GetComponents<TweenScale> ();
			foreach (TweenScale tscale in tscales) {
				TweenScale.Begin (tscale.gameObject, tscale.duration, tscale.scale);
			}
		} else {
			bDefaultMissileActivity = true;
			goDefaultMissileLockPanel.gameObject.SetActive (bDefaultMissileActivity);
			TweenScale[] tscales = goDefaultMissileLockPanel.GetComponents<TweenScale> ();
			foreach (TweenScale tscale in tscales) {
				TweenScale.Begin (tscale.gameObject, tscale.duration, tscale.scale);
			}
		}
	}

	/// <summary>
	/// Hides the chosen panel. No tween handling is needed because the next show restarts the
	/// tweens.
	/// </summary>
	void HideMissileChargeEffect(bool bIsSpecial)
	{
		LogManager.ShowLogWarning ("HideMissileChargeEffect : " + (bIsSpecial ? "true" : "false "));
		if (bIsSpecial) {
			bSpecialMissileActivity = false;
			goSpecialMissileLockPanel.gameObject.SetActive (bSpecialMissileActivity);
		} else {
			bDefaultMissileActivity = false;
			goDefaultMissileLockPanel.gameObject.SetActive (bDefaultMissileActivity);
		}
	}

	void OnTriggerEnter(Collider ohter)
	{
		// Only colliders tagged Enemy count. Each entry increments the counter, so overlapping
		// enemies stack.
		if(ohter.gameObject.tag == "Enemy"){
			IsLockOn = true;
			LockOnTriggeringCount++;
			if (LockOnAim != null) {
				LockOnAim.renderer.material.SetColor ("_Color", Color.red);
			}
		}
	}
	
	void OnTriggerExit(Collider ohter)
	{
		if(ohter.gameObject.tag == "Enemy"){
			LockOnTriggeringCount--;
			// Clamping keeps the count from going negative when exits arrive without matching
			// entries. This happens, for example, after ForceLockOnRelease zeroes the count while
			// enemies are still inside and they later leave.
			if(LockOnTriggeringCount <= 0 ){
				LockOnTriggeringCount = 0;
				IsLockOn = false;
				ContinousLockOnTime = 0.0f;
				if (LockOnAim != null) {
					LockOnAim.renderer.material.SetColor ("_Color", Color.black);
				}
			}
		}
	}
	
	/// <summary>
	/// Drops the lock immediately but leaves AccumulatedLockOnTime alone, so the charge level is
	/// kept. Enemies still inside the volume do not re-lock until a new trigger entry.
	/// </summary>
	public void ForceLockOnRelease()
	{
		LockOnTriggeringCount = 0;
		IsLockOn = false;
		ContinousLockOnTime = 0.0f;
		if (LockOnAim != null) {
			LockOnAim.renderer.material.SetColor ("_Color", Color.black);
		}
	}
	public float LaunchCostTime{
		get {return LaunchCostTime_;}
		set {
			// Non-positive values are ignored, which keeps the stage costs used as divisors in
			// Update above zero.
			if(value > 0.0f){
				LaunchCostTime_ = value;
			}
		}
	}
	public float LaunchCostTime2Level{
		get {return LaunchCostTime2Level_;}
		set {
			if(value > 0.0f){
				LaunchCostTime2Level_ = value;
			}
		}
	}
	public float LaunchCostTime3Level{
		get {return LaunchCostTime3Level_;}
		set {
			if(value > 0.0f){
				LaunchCostTime3Level_ = value;
			}
		}
	}
	public bool IsLockOn { get {return IsLockOn_;} set {IsLockOn_ = value;} }
	/// <summary>
	/// When both buttons are assigned, Update recomputes the level each frame, overwriting anything
	/// written through this setter.
	/// </summary>
	public int LockOnGaugeState { get {return LockOnGaugeState_;} set{LockOnGaugeState_ = value;}}
	/// <summary>
	/// Total lock time summed over all locks, and the only input to the charge level; Update adds
	/// frame time to it only while IsLockOn is true.
	/// </summary>
	public float AccumulatedLockOnTime { get; set; }
}
