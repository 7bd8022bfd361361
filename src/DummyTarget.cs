/*
 * Practice target that takes bullet trigger hits, shows floating damage numbers, and counts a
 * health pool down to an explosion and a timed respawn. Each frame, Update eases the object back
 * toward a stored rest pose, adds a device-tilt offset, then ages the damage labels, updates the
 * HP bar, detects death, and advances the explosion and respawn timers. LateUpdate adds hit
 * shaking and ticks grenade damage-over-time entries. SetTurretIndex must run before the first
 * hit, because labels take their colours from the turret row it stores. SetBasePositionAndRotation
 * sets the pose that the easing returns to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DummyTarget : MonoBehaviour {

	/// <summary>
	/// One damage-over-time entry: its damage is added up on every tick, and its remaining time is
	/// reduced by the elapsed cycle time.
	/// </summary>
	public class GrenadeDot {
		public int GrenadeDotDamage;
		public float GrenadeDotRemainTime;
	}
	/// <summary>
	/// Kept at most MaxGrenadeDotCount long, because AddGrenadeDot drops the oldest entry when the
	/// count goes over.
	/// </summary>
	private Queue<GrenadeDot> GrenadeDotQueue = new Queue<GrenadeDot>();
	public int MaxGrenadeDotCount { get { return MaxGrenadeDotCount_; } set { MaxGrenadeDotCount_ = value; } }
	private int MaxGrenadeDotCount_ = 6;
	
	/// <summary>
	/// The elapsed time builds up in LateUpdate and triggers a tick once it passes the cycle. The
	/// cycle starts at 60 seconds and becomes 1 second after the first GRENADE_DOT hit.
	/// </summary>
	private float GrenadeDotElapsedTime = 0.0f;
	private float GrenadeDotCycle = 60.0f;

	private float ShakingRemainTime = 0.0f;
	private float PositionShakingIntensity = 0.3f;

	private float RollShakingIntensity = 10.0f;
	private float RollShakingIntensityDecreaseSpeed = 10.0f;
	private float RollShakingElapsedTime = 0.0f;
	private float RollShakingPrequency = 20.0f;
	/// <summary>
	/// Holds the last sine sample, so each frame rotates only by the change from the previous
	/// sample instead of stacking the full value.
	/// </summary>
	private float RollShakingPrevValue = 0.0f;

	/// <summary>
	/// Rest pose that Update eases toward. SetBasePositionAndRotation sets it; until then it is the
	/// origin with no rotation.
	/// </summary>
	private Vector3 BasePosition = Vector3.zero;
	private Quaternion BaseRotation = Quaternion.identity;

	private string EnemyBulletHitResourceName = "Spark_base";
	private string EnemyBulletCriticalHitResourceName = "Spark_critical";

	private Object EnemyBulletHitResource;
	private Object EnemyBulletCriticalHitResource;
	public GameObject DummyFighterObject;

	public GameObject ExplosionObject;
	/// <summary>
	/// The HP bar fraction is DummyFighterHP / BaseDummyFighterHP, so 5000 shows half a bar.
	/// </summary>
	float BaseDummyFighterHP = 10000.0f;
	float DummyFighterHP = 10000.0f;

	/// <summary>
	/// Durations in seconds: the explosion stays visible for 4.8 s and the fighter stays hidden for
	/// 3 s.
	/// </summary>
	float tBaseExplosionAnimation = 4.8f;
	private float tBaseWaitDummyFighterRespawn = 3.0f;

	private float tExplosionAnimation = 0.0f;
	private float tWaitDummyFighterRespawn = 0.0f;
	bool IsExplosionAnimation = false;

	bool IsWaitDummyFighterRespawn = false;


	void Start()
	{
		EnemyBulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", EnemyBulletHitResourceName);
		EnemyBulletCriticalHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", EnemyBulletCriticalHitResourceName);
	}

	void Update()
	{
		// Runs only when not paused. Each frame moves 10% of the way back to rest, so a 10-unit
		// offset becomes 9, then 8.1. The rate is per frame, not per second.
		if( Time.timeScale > 0.0f) {
			if( this.rigidbody != null) {
				this.rigidbody.WakeUp();
			}

			this.gameObject.transform.position = this.gameObject.transform.position * 0.9f + BasePosition * 0.1f;
			this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, BaseRotation, 0.1f);
		}
		CalcShakeByAcceleration();
		UpdateDamageProcess();
		CheckExplosionAnimation();
		CheckWaitDummyFighterRespawn();
	}
	
	public int DisplayTurretindex;
	private CItemTurret dTurret;

	/// <summary>
	/// Works out per-hit damage from table data. Example: TurretDmg 100, TDLvUpAdd 5, TDDMGLevel 2
	/// gives a level bonus of 10; gunman TurretDmg 20 makes 130; a TurretDmgScale of 1000 keeps it
	/// at 130. It then clears any explosion and respawns the fighter.
	/// </summary>
	public void SetTurretIndex(int _index)
	{
		this.DisplayTurretindex = _index;
		
		this.dTurret = DataTable.Instance.m_mapTurretData[_index];
		
		int dmgUpLv = 1;
		float toScl = 1.0f;
		
		// If the player has no inventory entry for this turret, the level bonus stays at 1.
		if (PlayerInfomation.Instance.Inven.ContainsKey(this.DisplayTurretindex))
		{
			Invenitem myitem = PlayerInfomation.Instance.Inven[this.DisplayTurretindex];
			dmgUpLv = ((int)this.dTurret.TDLvUpAdd) * myitem.TDDMGLevel;
		}
		
		CGunman gm = (CGunman)DataTable.Instance.m_mapGunman[(PlayerInfomation.Instance.Level)];
		int dmg = (int)this.dTurret.TurretDmg + (dmgUpLv) + gm.TurretDmg;
		dmg = (int)((toScl) * dmg);
		
		// 테이블 비율
		float add = (0.001f * this.dTurret.TurretDmgScale);
		// The scale is per mille: 1000 keeps the value, 500 halves it. Each int cast truncates.
		dmg = (int)((add) * dmg);
		
		SetBulletDamage(dmg);

		ResetExplosionAnimation();
		ResetDummyFighterStatus();
	}

	/// <summary>
	/// Deactivates the explosion and releases the reference, so the next kill creates a new one.
	/// </summary>
	void ResetExplosionAnimation()
	{
		IsExplosionAnimation = false;
		tExplosionAnimation = 0.0f;
		if( ExplosionObject != null) {
			ExplosionObject.gameObject.SetActive(false);
			ExplosionObject = null;
		}
	}

	/// <summary>
	/// Restores full HP and ends the respawn wait. When a fighter object is assigned, it also
	/// nudges the target. Zspread of 0.5 moves it 5 units up, 40 units left or right, and rolls it
	/// 22.5°. Update then eases this offset back toward rest.
	/// </summary>
	void ResetDummyFighterStatus()
	{
		IsWaitDummyFighterRespawn = false;
		DummyFighterHP = 10000.0f;
		tWaitDummyFighterRespawn = 0.0f;
		if(DummyFighterObject != null ) {
			DummyFighterObject.gameObject.SetActive(true);

			float Zspread = Random.Range(-1.0f, 1.0f);
			this.gameObject.transform.position += this.gameObject.transform.up * 10.0f * Zspread;
			this.gameObject.transform.position += this.gameObject.transform.right * ((Random.Range(0, 2) == 0) ? 40.0f : -40.0f);
			this.gameObject.transform.Rotate(this.gameObject.transform.forward, (45.0f * Zspread), Space.Self);
		}
	}

	public void SetBulletDamage(float tdmg)
	{
		BulletDamage = tdmg;
	}

	void LateUpdate()
	{
		// While paused, shaking and damage-over-time both stop.
		if( Time.timeScale <= 0.0f) { return; }
		UpdateShaking();
		UpdateDotDamage();
	}

	void OnTriggerEnter(Collider other)
	{
		// 충돌 물의 타입이 총알만을 조작한다.
		if(other.gameObject.tag == "Bullet") {
			// Hits during the respawn wait return early, so the bullet's IsUsing flag is left
			// unchanged.
			if(IsWaitDummyFighterRespawn == true) {
				return;
			}

			BulletMove bm = other.GetComponent<BulletMove>();
			// 5% 확률로 크리티컬
			bool IsCritical = false;
			// The int overload gives 0–999, so 50 of the 1000 values are critical, which is 5%.
			if( Random.Range(0, 1000) < 50) {
				IsCritical = true;
			}
			// 총알이 다른 방향으로 나와도 총알의 진행 방향에 발생하고 싶습니다.
			// 광선의 원점
			Vector3 MyRayStart = other.transform.position;
			// 광선 방향
			Vector3 MyRayDirection = other.transform.forward;
			// 충돌과 판정 범위에 광선이 이동한 거리
			Vector3 RayPosition = MyRayStart + (MyRayDirection * (Vector3.Dot(MyRayDirection, ((transform.position - (MyRayStart))))-3.0f));

			// The effect goes where the bullet's path passes closest to this target's centre,
			// moved 3 units back toward the bullet. Example: a bullet at z=0 heading +z and a
			// target at z=20 give z=17.
			GameObject obj = (GameObject)Instantiate(IsCritical ? EnemyBulletCriticalHitResource : EnemyBulletHitResource, RayPosition, other.transform.rotation);
			// Parenting makes the spark move with the shaking target.
			obj.transform.parent = this.gameObject.transform;

			Vector3 DamageHitPosition = obj.transform.position;
			AddDamageDisplay(DamageHitPosition, IsCritical);
			// A grenade-DOT hit switches to 1-second ticks with up to 10 entries and adds one
			// entry worth 1 damage for 3 seconds.
			if( bm.BulletType == BulletType.GRENADE_DOT ) {
				GrenadeDotCycle = 1.0f;
				MaxGrenadeDotCount = 10;
				AddGrenadeDot(1, 3.0f);
				MaterialApplierForDisplay.GlobalAircraftDotDamageMode = true;
				StartShaking(0.5f, 0.3f, 10.0f);
			} else if( bm.BulletType == BulletType.GRENADE) {
				StartShaking(0.5f, 0.3f, 10.0f);
			} else {
				StartShaking(0.3f, 0.05f, 1.0f);
			}
			bm.IsUsing = false;
		}
	}

	/// <summary>
	/// Expired labels are first collected in the second list and removed after the loop, because
	/// removing from a List inside its foreach would throw.
	/// </summary>
	private List<DamageDisplay> DamageDisplayList = new List<DamageDisplay>();
	private List<DamageDisplay> DeleteDamageDisplayList = new List<DamageDisplay>();

	public class DamageDisplay {
		public Vector3 DamagePosition;
		public int DamageAmount = 1;
		public float Age = 0.0f;
		public float LifeTime = 1.0f;
		public bool IsBodyDamage = false;
		public bool IsCriticalDamage = false;
		public bool IsMissileDamage = false;
		public UILabel DamageLabelUI;
		public UISprite CriticalHitSpriteUI;
		public float BaseScale = 30.0f;
	}

	private float DamageDisplayUpAniSpeed = 30.0f;
	private Object DamageLabelUIResource;

	private float BulletDamage = 1.0f;
	
	/// <summary>
	/// Applies the damage to HP as well as showing it. The ratio is 1.0, plus 0.2 on a critical,
	/// plus a random -0.15 to +0.14. Example: 130 damage, a critical and a +0.05 roll give 162. HP
	/// drops even if the label prefab fails to load.
	/// </summary>
	public void AddDamageDisplay(Vector3 DamageHitPosition, bool IsCritical = false)
	{
		DamageDisplay dd = new DamageDisplay();
		dd.DamagePosition = DamageHitPosition;
		LogManager.ShowLog("DamagePosition : " + dd.DamagePosition);
		// Integer Range excludes the upper bound, so x moves by -2 to +3 and y by 3 or 4.
		dd.DamagePosition.x -= Random.Range(-3,3);
		dd.DamagePosition.y += Random.Range(3,5); 

		float DamageRatio = 1.0f;
		if( IsCritical == true) {
			DamageRatio += 0.2f;
		}
		float AddDamageRatio = 0.01f * Random.Range(-15, 15);
		DamageRatio += AddDamageRatio;

		int tDamage = (int)(BulletDamage * DamageRatio);

		DummyFighterHP -= tDamage;
		LogManager.ShowLog("DummyFighterHP : " + DummyFighterHP);

		float baseLifeTime = 0.5f;
		// Labels last 0.5 s, or 1.0 s for criticals.
		float myLifeTime = baseLifeTime * (IsCritical ? 2.0f : 1.0f);

		dd.DamageAmount = tDamage;
		dd.Age = 0.0f;
		dd.LifeTime = myLifeTime;

		DamageLabelUIResource = Resources.Load("DamageLabel");
		if(DamageLabelUIResource != null) {
			GameObject DamageLabelUIObject = (GameObject)GameObject.Instantiate(DamageLabelUIResource);
			if( DamageLabelUIObject != null ) {
				const float baseScale = 1.0f;

				Vector3 myScale = Vector3.one;
				myScale.x = 1.3f;
				myScale.y = 1.3f;
				myScale.z = 0.0f;
				// Scale is 1.3 for normal hits and 1.95 for criticals. The z value is replaced on
				// the next line.
				myScale *= baseScale * (IsCritical ? 1.5f : 1.0f);
				// Displayは前にする
				myScale.z = 0.1f;

				// Reads dTurret, so SetTurretIndex must already have run.
				Color tempColor = IsCritical ? GameManager.Instance.ParseTableColor(dTurret.CriticalFontColor) :
								GameManager.Instance.ParseTableColor(dTurret.DMGFontColor);

				dd.DamageLabelUI = DamageLabelUIObject.GetComponent<UILabel>();
				DamageLabelUIObject.transform.parent = this.gameObject.transform.parent;
				Vector3 myLocalPosition = dd.DamagePosition;
				DamageLabelUIObject.transform.localPosition = myLocalPosition;

				DamageLabelUIObject.transform.localScale = myScale;

				// The x scale is stored so the fade can shrink the label from it.
				dd.BaseScale = myScale.x;

				dd.DamageLabelUI.text = dd.DamageAmount.ToString();
				dd.DamageLabelUI.color = tempColor;
				DamageDisplayList.Add(dd);
			}
		} else {
			LogManager.ShowLog("DamageLabelUIResource Is Null");
		}
}

	/// <summary>
	/// Adds device tilt to the position each frame. Together with the 10% easing, a steady tilt
	/// settles at about three times the per-frame step: x acceleration 0.5 holds the target about
	/// 1.5 units off rest.
	/// </summary>
	private void CalcShakeByAcceleration()
	{
		float OrientationXAxis = Input.acceleration.x;
		float OrientationYAxis = Input.acceleration.y;
		this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x + OrientationXAxis * 0.3f,
		                                                 this.gameObject.transform.position.y + OrientationYAxis * 0.17f,
		                                     		    this.gameObject.transform.position.z);
	}

	// ダメージの更新通知
	private void UpdateDamageProcess()
	{
		// ダメージ表示テキストアニメーション
		Vector3 BaseScale = Vector3.zero;
		// Alpha is the fraction of life left, and scale shrinks from 100% to 50%. Example:
		// lifetime 0.5 and age 0.25 give alpha 0.5 and scale 1.3 × 0.75 = 0.975.
		foreach (DamageDisplay dd in DamageDisplayList) {
			dd.Age += Time.deltaTime;
			if( dd.Age < dd.LifeTime) {
				float Ratio;
				if(dd.DamageLabelUI != null) {
					dd.DamageLabelUI.alpha = (dd.LifeTime - dd.Age) / dd.LifeTime;
					Ratio = dd.DamageLabelUI.alpha * 0.5f + 0.5f;
					BaseScale.x = BaseScale.y = dd.BaseScale * Ratio;
					BaseScale.z = 1.0f;
					dd.DamageLabelUI.gameObject.transform.localScale = BaseScale;
					if( dd.CriticalHitSpriteUI != null ) {
						dd.CriticalHitSpriteUI.alpha = dd.DamageLabelUI.alpha;
						BaseScale.x = 203.0f * Ratio;
						BaseScale.y = 64.0f * Ratio;
						BaseScale.z = 1.0f;
						BaseScale *= 0.05f;
						dd.CriticalHitSpriteUI.gameObject.transform.localScale = BaseScale;
					}
				}
			} else {
				DeleteDamageDisplayList.Add(dd);
			}
		}

		foreach (DamageDisplay dd in DeleteDamageDisplayList) {
			if(dd.DamageLabelUI != null) {
				GameObject.Destroy(dd.DamageLabelUI.gameObject);
				dd.DamageLabelUI = null;
			}
			if( dd.CriticalHitSpriteUI != null ) {
				GameObject.Destroy(dd.CriticalHitSpriteUI.gameObject);
				dd.CriticalHitSpriteUI = null;
			}
			DamageDisplayList.Remove(dd);
		}
		DeleteDamageDisplayList.Clear();

		// Death handling sits inside this block, so explosion and respawn only happen when the HP
		// bar set is assigned.
		if(EnemyCenterHPBarUISet != null ) {
			EnemyCenterHPBarUISet.transform.localPosition = new Vector3(0.0f, 0.0f, 3.0f);
			EnemyCenterHPBarUISet.transform.rotation = new Quaternion(70.0f, 0, 0, 1.0f);
			EnemyCenterHPBarUISet.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
			
			if(EnemyCenterHPBarUI != null && EnemyCenterHPThumbScrollBarUI != null) {
				float MinHP = 0.03f;
				float MaxHP = 1.0f;
				float ScrollValue = 0.0f;
				float tempValue = DummyFighterHP / BaseDummyFighterHP;
				// The thumb position comes from the slider value before it is updated, so it
				// trails by one frame. The range 0.03–1.0 maps to 0–1; for example, 0.515 maps to
				// 0.5.
				ScrollValue = (EnemyCenterHPBarUI.sliderValue - MinHP) / (MaxHP - MinHP);
				EnemyCenterHPThumbScrollBarUI.scrollValue = ScrollValue;
				EnemyCenterHPBarUI.sliderValue = tempValue;
			}
			// Exactly 0 HP does not trigger this. The explosion is created inactive, and
			// CheckExplosionAnimation shows it. The flags stop repeat spawns while HP stays
			// negative until the reset restores it.
			if( DummyFighterHP < 0.0f ) {
				if( IsExplosionAnimation == false ) {
					Object BulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "aircraft_explosion");
					ExplosionObject = (GameObject)Instantiate(BulletHitResource, this.transform.position, this.transform.rotation);
					ExplosionObject.gameObject.SetActive(false);
					IsExplosionAnimation = true;
				}
				if( IsWaitDummyFighterRespawn == false ) {
					if( DummyFighterObject != null) {
						// The respawn check later in the same Update hides the fighter again while
						// the wait runs.
						DummyFighterObject.gameObject.SetActive(true);
					}
					IsWaitDummyFighterRespawn = true;
				}
			}
		}
	}

	private void CheckExplosionAnimation()
	{
		if( IsExplosionAnimation == true) {
			if( tExplosionAnimation < tBaseExplosionAnimation ) {
				tExplosionAnimation += Time.deltaTime;
				// The explosion is re-activated every frame until 4.8 s pass, then reset. A kill
				// inside that window spawns no new explosion.
				ExplosionObject.gameObject.SetActive(true);
			} else {
				// 처음 상태로 되돌리기
				ResetExplosionAnimation();
			}
		}
	}

	private void CheckWaitDummyFighterRespawn()
	{
		if( IsWaitDummyFighterRespawn == true) {
			if( tWaitDummyFighterRespawn < tBaseWaitDummyFighterRespawn ) {
				tWaitDummyFighterRespawn += Time.deltaTime;
				if( DummyFighterObject != null) {
					// The fighter stays hidden for 3 s. After that the reset restores HP and moves
					// the target.
					DummyFighterObject.gameObject.SetActive(false);
				}
			} else {
				// 처음 상태로 되돌리기
				ResetDummyFighterStatus();
			}
		}
	}
	
	/// <summary>
	/// Snaps to the pose and records it as the rest pose used by the easing in Update.
	/// </summary>
	public void SetBasePositionAndRotation(Vector3 position, Quaternion rotation)
	{
		this.transform.position = position;
		this.transform.rotation = rotation;
		this.BasePosition = position;
		this.BaseRotation = rotation;
	}

	private void AddGrenadeDot(int dotDamage, float remainTime)
	{
		GrenadeDot gd = new GrenadeDot();
		gd.GrenadeDotDamage = dotDamage;
		gd.GrenadeDotRemainTime = remainTime;
		GrenadeDotQueue.Enqueue(gd);
		// With a cap of 10, the eleventh entry pushes out the first.
		if( GrenadeDotQueue.Count > MaxGrenadeDotCount ) {
			GrenadeDotQueue.Dequeue();
		}
	}

	/// <summary>
	/// While time remains, adds random jitter inside a sphere of the given radius. Roll strength
	/// drops linearly, 10 per second, and is floored at 0. The roll follows a sine at 20 rad/s.
	/// </summary>
	private void UpdateShaking()
	{
		if( ShakingRemainTime > 0.0f ) {
			ShakingRemainTime -= Time.deltaTime;
			this.transform.position += Random.insideUnitSphere * PositionShakingIntensity;

			if(RollShakingIntensity > 0.0f) {
				RollShakingIntensity -= RollShakingIntensityDecreaseSpeed * Time.deltaTime;
				if(RollShakingIntensity < 0.0f) {
					RollShakingIntensity = 0.0f;
				}
			}
			RollShakingElapsedTime += Time.deltaTime;
			float RollShakingValue = RollShakingIntensity * Mathf.Sin(RollShakingElapsedTime * RollShakingPrequency);
			float AddRollShakingValue = RollShakingValue - RollShakingPrevValue;
			Quaternion AddRollQuaternion = Quaternion.AngleAxis(AddRollShakingValue, Vector3.forward);
			Quaternion TempQuaternion = this.transform.localRotation;
			TempQuaternion = TempQuaternion * AddRollQuaternion;
			NormalizeQuaternion(ref TempQuaternion);
			this.transform.localRotation = TempQuaternion;
			RollShakingPrevValue = RollShakingValue;
		}
	}

	/// <summary>
	/// Divides all four components by their combined length, which removes drift from the repeated
	/// multiplications.
	/// </summary>
	private void NormalizeQuaternion(ref Quaternion q)
	{
		float length = 0.0f;
		for(int i = 0; i < 4; i++) {
			length += q[i] * q[i];
		}
		float invLength = 1.0f / Mathf.Sqrt(length);
		for(int i = 0; i < 4; i++) {
			q[i] *= invLength;
		}
	}

	/// <summary>
	/// Each call replaces the current shake settings instead of adding to them.
	/// </summary>
	private void StartShaking(float shakingLifeTime, float positionShakingIntensity, float rollShakingIntensity)
	{
		ShakingRemainTime = shakingLifeTime;
		PositionShakingIntensity = positionShakingIntensity;
		RollShakingIntensity = rollShakingIntensity;
		LogManager.ShowLog("Bullet Damage=" + BulletDamage);
	}

	/// <summary>
	/// On each tick, adds up every entry's damage and reduces each entry's time. The counter counts
	/// entries that are still alive, and the queue is trimmed from the front down to that many.
	/// Example: a 3 s entry on 1 s ticks leaves after the third tick. The sum is not taken from HP;
	/// it only decides between an effect plus a shake, or turning off the global DOT display.
	/// </summary>
	private void UpdateDotDamage()
	{
		GrenadeDotElapsedTime += Time.deltaTime;
		if( GrenadeDotElapsedTime > GrenadeDotCycle ) {
			int dotDamage = 0;
			int deleteCount = 0;
			foreach (GrenadeDot gd in GrenadeDotQueue) {
				dotDamage += gd.GrenadeDotDamage;
				gd.GrenadeDotRemainTime -= GrenadeDotElapsedTime;
				if( gd.GrenadeDotRemainTime > 0.0f ) {
					deleteCount++;
				}
			}
			while(GrenadeDotQueue.Count > deleteCount) {
				GrenadeDotQueue.Dequeue();
			}
			// 経過時間をリセット
			GrenadeDotElapsedTime = 0.0f;
			if(dotDamage > 0) {
				GameObject obj = (GameObject)GameObject.Instantiate(EnemyBulletHitResource, this.transform.position, this.transform.rotation);
				obj.transform.parent = this.gameObject.transform;
				StartShaking(0.3f, 0.05f, 1.0f);
			} else {
				MaterialApplierForDisplay.GlobalAircraftDotDamageMode = false;
			}
		}
	}
	
	public void SetEnemyBulletHitResource(string bulletHitResourceName)
	{
		// Loads only when the name changes. If loading returns null, the current effect and name
		// are kept.
		if( bulletHitResourceName != EnemyBulletHitResourceName) {
			Object bulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", bulletHitResourceName);
			if( bulletHitResource != null) {
				EnemyBulletHitResource = bulletHitResource;
				EnemyBulletHitResourceName = bulletHitResourceName;
			}
		}
	}
	public void SetEnemyBulletCriticalHitResource(string bulletHitResourceName)
	{
		if( bulletHitResourceName != EnemyBulletCriticalHitResourceName) {
			Object bulletHitResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", bulletHitResourceName);
			if( bulletHitResource != null) {
				EnemyBulletCriticalHitResource = bulletHitResource;
				EnemyBulletCriticalHitResourceName = bulletHitResourceName;
			}
		}
	}

	/// <summary>
	/// HP bar widgets. Assigning the set turns on bar updates and death handling in
	/// UpdateDamageProcess.
	/// </summary>
	public GameObject EnemyCenterHPBarUISet;
	public UISlider EnemyCenterHPBarUI;
	public UIScrollBar EnemyCenterHPThumbScrollBarUI;

}
