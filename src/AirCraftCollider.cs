/*
 * Relays trigger hits on one part of an aircraft to the owning AirCraft and copies the HP the
 * aircraft actually lost onto a linked Machinegun turret. When the turret's HP drops below zero,
 * the turret switches to repair mode. An optional detached piece, found at Start by index in the
 * aircraft's AirCraftResourceSetting, is then flung backward and falls for 0.7 s before being
 * hidden. Update runs auto-repair, the falling-piece animation and HP-bar placement in that order
 * each frame, sharing repair state with the turret through its IsUnderRepair and TurretHP fields.
 * The HP bar and target UI do nothing until SetTurretHPBarSet has supplied them.
 */
using UnityEngine;

public class AirCraftCollider : MonoBehaviour
{
		public AirCraft AirCraft;
		public Machinegun LinkedTurret;
		public float DamageRatio = 0.5f;
		public bool IsAirCraftBody = false;

		public bool IsEnableAutoRepair = true;

		/// <summary>
		/// -1 means no detached piece; Start resolves the index only when it is below the
		/// DestructedObjects count.
		/// </summary>
		public int LinkedDestructedObjectIndex = -1;

		private GameObject LinkedDestructedObject = null;
		private float RepairElapsedTime = 0f;
		private GameObject LinkedTurretHPBarSet = null;
		private UISlider LinkedTurretHPBarSliderUI = null;
		private UISprite LinkedTurretHPBarForeSpriteUI = null;
		private EnemyTurretTargetUI LinkedTurretTargetUI = null;

		private bool IsProcessingDestructedObejct = false;
		private float ProcessingDestructedObjectElapsedTime = 0f;
		/// <summary>
		/// Seconds the detached piece falls before it is hidden.
		/// </summary>
		private float ProcessingDestructedObjectEndTime = 0.7f;
		private Vector3 DestructedObjectVelocity = Vector3.zero;
		private Object ExplosionEffectResource = null;
		private Vector3 DestructedObejctOriginPos = Vector3.zero;
		private Quaternion DestructedObejctOriginRot = Quaternion.identity;
		/// <summary>
		/// Vertical acceleration added to the piece's velocity each frame; LaunchedMissile sets it
		/// to -60 and the end of each fall restores -20.
		/// </summary>
		private float DestructedObjectWeight = -20f;

		// Use this for initialization
		void Start ()
		{
				if (LinkedDestructedObjectIndex != -1) {
						AirCraftResourceSetting resourceSetting = AirCraft.gameObject.GetComponentInChildren<AirCraftResourceSetting> ();

						if (resourceSetting && LinkedDestructedObjectIndex < resourceSetting.DestructedObjects.Count) {
								LinkedDestructedObject = resourceSetting.DestructedObjects [LinkedDestructedObjectIndex];
								// Loaded only when a piece was resolved, which is also the only
								// case in which UpdateDestructedObject reaches the Instantiate
								// call.
								ExplosionEffectResource = GameManager.Instance.LoadResourceOfAssetBundle ("Effect", "FX_P_BossFlame_001");

								// Saved local pose lets ResetDestructedObject put the piece back
								// after the turret is repaired.
								DestructedObejctOriginPos = LinkedDestructedObject.transform.localPosition;
								DestructedObejctOriginRot = LinkedDestructedObject.transform.localRotation;
						}
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				UpdateLinkedTurretRepair ();
				UpdateDestructedObject ();
				UpdateTurretHPBar ();
		}

	/// <summary>
	/// Adds RepairHPPerCycle once each time the accumulated time passes RepairCycle. Repair ends
	/// only when HP goes strictly above max; HP is then clamped and firing resumes. Example: max
	/// 100, 30 per cycle, start 0 gives 30, 60, 90, then 120 clamped to 100 on the fourth cycle.
	/// </summary>
	private void UpdateLinkedTurretRepair()
	{
		if (LinkedTurret != null && LinkedTurret.IsUnderRepair && IsEnableAutoRepair)
		{
			RepairElapsedTime += Time.deltaTime;
			if (RepairElapsedTime > LinkedTurret.RepairCycle)
			{
				RepairElapsedTime = 0f;
				
				LinkedTurret.TurretHP += LinkedTurret.RepairHPPerCycle;
				
				if (LinkedTurret.TurretHP > LinkedTurret.TurretMaxHP)
				{
					LinkedTurret.TurretHP = LinkedTurret.TurretMaxHP;
					LinkedTurret.IsUnderRepair = false;
					LinkedTurret.ActivateGunFires();

					if (LinkedTurret.UnderRepairEffect)
					{
						LinkedTurret.UnderRepairEffect.SetActive(false);
					}
					
					if (LinkedTurretHPBarForeSpriteUI)
					{
						LinkedTurretHPBarForeSpriteUI.color = Color.white;
					}

					// In missile-raid mode, finishing repair undoes DeactivateLinkedTurret: NPC
					// launching returns to the configured possibility and the detached piece is
					// restored.
					if (GameManager.Instance.EnemyBossAddMissileRaidType) {
						SetNPCAutoLaunchPossibility ((int)GameManager.Instance.EnemyMissileFirePossibility);
						ResetDestructedObject ();
					}

					AirCraft.UpdateBossFighterTurretRepairState ();
				}
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (AirCraft)
		{
			int preHp = AirCraft.AirCraftHP;
			// The hit point is the point on the line along the other object's forward axis that is
			// closest to this collider's position.
			Vector3 hitPoint = other.gameObject.transform.position + other.gameObject.transform.forward * 
				Vector3.Dot (other.gameObject.transform.forward, transform.position - other.gameObject.transform.position);

			AirCraft.OnTriggerEnterByOtherCollider (other, DamageRatio, IsAirCraftBody, hitPoint);

			if (LinkedTurret != null && !LinkedTurret.IsUnderRepair)
			{
				// Turret damage is the HP the aircraft really lost across
				// OnTriggerEnterByOtherCollider, so DamageRatio and any aircraft-side rules are
				// already applied. Example: 500 → 480 costs the turret 20.
				int airCraftRealDamage = preHp - AirCraft.AirCraftHP;

				if (airCraftRealDamage > 0)
				{
					LinkedTurret.TurretHP -= airCraftRealDamage;
					
					// Only a value strictly below zero destroys the turret; exactly 0 leaves it
					// active.
					if (LinkedTurret.TurretHP < 0)
					{
						LinkedTurret.Explosion();
						DeactivateLinkedTurret();
						StartDestructedObjectProcess();
					}
				}
			}
		}
	}

	/// <summary>
	/// Called both on destruction and from LaunchedMissile. Zeroing the repair timer makes the
	/// first repair cycle last the full RepairCycle. In raid mode, NPC launching is set to 0 and
	/// the missile countdown is hidden until repair finishes.
	/// </summary>
	public void DeactivateLinkedTurret()
	{
		LinkedTurret.TurretHP = 0;
		LinkedTurret.IsUnderRepair = true;
		RepairElapsedTime = 0f;
		LinkedTurret.DeactivateGurFires();

		if (LinkedTurret.UnderRepairEffect)
		{
			LinkedTurret.UnderRepairEffect.SetActive(true);
		}
		
		if (LinkedTurretHPBarForeSpriteUI)
		{
			LinkedTurretHPBarForeSpriteUI.color = Color.green;
		}

		if (GameManager.Instance.EnemyBossAddMissileRaidType) {
			SetNPCAutoLaunchPossibility (0);
			GameManager.Instance.BattleUI.EnableMissileCountdown (false);
		}

			AirCraft.UpdateBossFighterTurretRepairState ();
	}

	/// <summary>
	/// Caches the slider, its foreground sprite and the target UI; the target UI stays hidden until
	/// ActivateTargetUI is called.
	/// </summary>
	public void SetTurretHPBarSet(GameObject turretHPBarSet)
	{
		LinkedTurretHPBarSet = turretHPBarSet;

		if (LinkedTurretHPBarSet != null)
		{
			LinkedTurretHPBarSliderUI = LinkedTurretHPBarSet.GetComponentInChildren<UISlider>();

			if (LinkedTurretHPBarSliderUI != null)
			{
				LinkedTurretHPBarForeSpriteUI = LinkedTurretHPBarSliderUI.foreground.GetComponent<UISprite>();

				if (LinkedTurretHPBarForeSpriteUI)
				{
					LinkedTurretHPBarForeSpriteUI.color = Color.white;
				}
			}

			LinkedTurretTargetUI = LinkedTurretHPBarSet.GetComponentInChildren<EnemyTurretTargetUI>();

			if (LinkedTurretTargetUI)
			{
				LinkedTurretTargetUI.gameObject.SetActive(false);
			}
		}
	}

	public void UpdateTurretHPBar()
	{
		// Projects the collider to screen space, moves the origin to the screen centre, rescales
		// to a 1280x720 layout, then lifts the bar by an amount inversely proportional to camera
		// distance.
		if (LinkedTurretHPBarSet != null && GameManager.Instance.BattleUI.CameraForProjectionFrom3DTo2D != null)
		{
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;

			Vector3 drawingPos = GameManager.Instance.BattleUI.CameraForProjectionFrom3DTo2D.WorldToScreenPoint(transform.position);

			drawingPos.x -= 0.5f * screenWidth;
			drawingPos.y -= 0.5f * screenHeight;
			// Depth is fixed instead of using the projected distance.
			drawingPos.z = 10f;

			float baseMoveY = 30; // center를 원점으로 현재 Aspect 비율일 때의 머리 위로 올라오는 값은 30 이다. 이 구에 대한 30
			float distance = (GameManager.Instance.BattleUI.CameraForProjectionFrom3DTo2D.transform.position - transform.position).magnitude;

			// Example: on a 1920-wide screen, an offset of 480 px becomes 320 layout units.
			drawingPos.x *= 1280 / screenWidth;
			drawingPos.y *= 720 / screenHeight;

			// 광각이나 줌 등 상대적인 변화에 대한 보정도 추가해준다.
			float moveY = 50 / (distance / baseMoveY);
			drawingPos.y += moveY;
			
			LinkedTurretHPBarSet.transform.localPosition = drawingPos;
			
			if (LinkedTurretHPBarSliderUI != null)
			{
				// Fill is the HP fraction, e.g. 45/90 = 0.5.
				LinkedTurretHPBarSliderUI.sliderValue = (float)LinkedTurret.TurretHP / (float)LinkedTurret.TurretMaxHP;
			}
			
			if (LinkedTurretTargetUI)
			{
				// Shifts the target marker back down by moveY in the bar's local units (divided by
				// its scale), so it sits over the collider while the bar floats above.
				LinkedTurretTargetUI.transform.localPosition = Vector3.up * (-1f * moveY / LinkedTurretHPBarSet.transform.localScale.y);
			}

		}
	}

	public void ResetDestructedObject()
	{
		if (LinkedDestructedObject) {
			LinkedDestructedObject.transform.localPosition = DestructedObejctOriginPos;
			LinkedDestructedObject.transform.localRotation = DestructedObejctOriginRot;
			LinkedDestructedObject.SetActive (true);
		}
	}

	/// <summary>
	/// The fall starts at 10 units/s along the piece's backward direction; without a piece, nothing
	/// happens.
	/// </summary>
	private void StartDestructedObjectProcess()
	{
		if (LinkedDestructedObject)
		{
			IsProcessingDestructedObejct = true;
			ProcessingDestructedObjectElapsedTime = 0f;
			DestructedObjectVelocity = LinkedDestructedObject.transform.forward * -10f;
		}
	}

	private void UpdateDestructedObject()
	{
		if (IsProcessingDestructedObejct && LinkedDestructedObject != null)
		{
			ProcessingDestructedObjectElapsedTime += Time.deltaTime;
			if (ProcessingDestructedObjectElapsedTime < ProcessingDestructedObjectEndTime)
			{
				// Weight integrates into velocity and velocity into position, so the piece arcs
				// downward.
				DestructedObjectVelocity += Vector3.up * DestructedObjectWeight * Time.deltaTime;
				LinkedDestructedObject.transform.position += DestructedObjectVelocity * Time.deltaTime;
				
				if (GameManager.Instance.DodgerController && !GameManager.Instance.EnemyBossAddMissileRaidType)
				{
					// Outside raid mode, the piece spins about the DodgerControl axis in the
					// opposite direction at five times its turn speed.
					LinkedDestructedObject.transform.rotation *= Quaternion.AngleAxis(-GameManager.Instance.DodgerController.TurnSpeed * 5f * Time.deltaTime,
					                                                                  GameManager.Instance.DodgerController.RotationAxis);
				}
			}
			else
			{
				if (!GameManager.Instance.EnemyBossAddMissileRaidType)
				{
					GameObject exlposionEffect = (GameObject)Instantiate(ExplosionEffectResource,
					                                                     LinkedDestructedObject.transform.position,
					                                                     LinkedDestructedObject.transform.rotation);
					// Parented here so the explosion follows this collider.
					exlposionEffect.transform.parent = transform;
				}
				LinkedDestructedObject.SetActive(false);
				IsProcessingDestructedObejct = false;
				DestructedObjectWeight = -20f;
			}
		}
	}

	public void ActivateTargetUI()
	{
		if (LinkedTurretTargetUI)
		{
			LinkedTurretTargetUI.gameObject.SetActive(true);
		}
	}
	
	public void DeactivateTargetUI()
	{
		if (LinkedTurretTargetUI)
		{
			LinkedTurretTargetUI.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing when no enemy missile launcher exists.
	/// </summary>
	public void SetNPCAutoLaunchPossibility(int iMissileFirePossibility)
	{
		if (GameManager.Instance.EnemyMissileLauncherScript)
		{
			GameManager.Instance.EnemyMissileLauncherScript.SetNPCAutoLauchData(iMissileFirePossibility);
		}
	}

	/// <summary>
	/// A missile launch deactivates the turret and drops the piece with triple weight (-60 instead
	/// of -20), so it falls faster.
	/// </summary>
	public void LaunchedMissile()
	{
		DeactivateLinkedTurret();
		if (LinkedDestructedObject) {
			DestructedObjectWeight = -60f;
			StartDestructedObjectProcess();
		}
	}
}
