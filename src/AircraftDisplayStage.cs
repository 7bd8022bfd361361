/*
 * Shows one aircraft model on a display stage, plays a scripted take-off of it, and shows a timed
 * upgrade effect around it. ChangeAircraft or ChangeBossAircraft replaces the child model from
 * asset-bundle resources. Move starts a take-off that Update plays frame by frame: the model
 * speeds up along its negative local up axis while it pitches and turns. Stop ends the take-off
 * and destroys the model. ShowUpgradeEffect starts a countdown that Update ticks down until
 * HideUpgradeEffect runs.
 */
using UnityEngine;

public class AircraftDisplayStage : MonoBehaviour
{
	//인스펙터에서 사용
	public TurnTableShadow TurnTableShadow;

	//디스플레이 비행기
	private GameObject							DisplayAircraftObject;
	/// <summary>
	/// Cached DisplayAircraft component of the current model, assigned in ChangeAircraft; null when
	/// the model has none.
	/// </summary>
	private DisplayAircraft						DisplayAircraft_;
	public DisplayAircraft						DisplayAircraft
	{											get { return DisplayAircraft_; } }
	
	//비행기 출격 취소 : 스테이지 중지명령
	private bool								IsMoving = false;
	
	//비행기 출격 시작 : 추력 파라메터
	private float								MovingThrustPower = 80.0f;
	//비행기 출격 시작 : 최대시간[ 초 ]
	private float								MovingMaxTime = 1.8f;
	//비행기 출격 시작
	private float								MovingMaxAngularVelocity = 1.8f;
	/// <summary>
	/// Placeholder value; Start overwrites it so the pitch rate peaks at MovingMaxAngularVelocity
	/// halfway through MovingMaxTime.
	/// </summary>
	private float								MovingCoeffcient = 10.0f;
	//비행기 출격 시작 : 가속도
	private float								MovingAccelleration = 0.0f;
	//비행기 출격 시작 : 속도
	private float								MovingVelocity = 0.0f;
	//비행기 출격 시작 : 경과 시간[ 초 ]
	private float								MovingElapsedTime = 0.0f;
	//비행기 출격 시작 : 우측 회전 Roll
	private bool								MovingRightRollTurn_ = true;
	/// <summary>
	/// Chooses the sign of the turn about the local up axis during take-off: true turns around
	/// negative up, false around positive up.
	/// </summary>
	public bool									MovingRightRollTurn
	{
		get { return MovingRightRollTurn_; }
		set { MovingRightRollTurn_ = value; }
	}
	//비행기 출격 시작 : 우측 회전 Roll 비율
	private float								MovingRollTurnRatio = 0.8f;

	//업그레이드 이펙트
	private GameObject							UpgradeEffect;
	/// <summary>
	/// Seconds left before the upgrade effect is hidden; a value of zero or less means no countdown
	/// is running.
	/// </summary>
	private float								UpgradeEffectRemainTime;
	private float								UpgradeEffectLifeTime = 2.0f;
	
	/// <summary>
	/// -1 means no model has been shown yet, so the first ChangeAircraft call always passes its
	/// change check.
	/// </summary>
	private int									CurrentDisplayAircraftID_ = -1;
	public int									CurrentDisplayAircraftID
	{
		get { return CurrentDisplayAircraftID_; }
		set { CurrentDisplayAircraftID_ = value; }
	}
	
	private int									CurrentDisplayAircraftSkinID_ = -1;
	public int									CurrentDisplayAircraftSkinID
	{
		get { return CurrentDisplayAircraftSkinID_; }
		set { CurrentDisplayAircraftSkinID_ = value; }
	}
	
	// Use this for initialization
	void Start()
	{
		//Load UpgradeEffect
		Object				ResObject = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "FX_p_UiAirUp_001");
		// If the effect fails to load, UpgradeEffect stays null and the show and hide methods skip
		// it.
		if (ResObject)
		{
			UpgradeEffect = (GameObject)Instantiate(ResObject, Vector3.zero, Quaternion.identity);
			if (UpgradeEffect)
			{
				// The effect becomes a sibling of this stage, placed at the parent's origin, so it
				// does not move with the aircraft during take-off.
				UpgradeEffect.transform.parent = gameObject.transform.parent;
				UpgradeEffect.transform.localPosition = Vector3.zero;
				UpgradeEffect.transform.localRotation = Quaternion.identity;
				UpgradeEffect.gameObject.SetActive(false);
			}
		}

		//Setting MovingCoeffcient
		float				HalfTime = MovingMaxTime * 0.5f;
		// With MaxTime 1.8 and MaxAngularVelocity 1.8, HalfTime is 0.9 and the coefficient is 1.8
		// / 0.81 ≈ 2.22, so 2.22 × 0.9² gives the peak of 1.8.
		MovingCoeffcient = (float)MovingMaxAngularVelocity  / (float)(HalfTime * HalfTime);
	}
	
	// Update is called once per frame
	void Update()
	{
		if (IsMoving == true)
		{
			MovingElapsedTime += Time.deltaTime;
			
			// Acceleration grows by 80 each second, and velocity integrates it, so the aircraft
			// speeds up faster and faster.
			MovingAccelleration += MovingThrustPower * Time.deltaTime;
			MovingVelocity += MovingAccelleration * Time.deltaTime;
			
			if (DisplayAircraftObject)
			{
				// The step is velocity × deltaTime along the model's current negative up axis, so
				// the path curves as the pitch below changes that axis.
				Vector3			MovingPos = -DisplayAircraftObject.transform.up * (MovingVelocity * Time.deltaTime);
				DisplayAircraftObject.transform.position += MovingPos;
				
				//각속도 : 1.8 => 0.9 => 0.0		90 => 45
				float					DegreesPerSecond;
				// Rate rises as coeff × t² up to 1.8 at t = 0.9, then falls as coeff × (1.8 − t)².
				// For example, t = 1.35 gives 2.22 × 0.45² ≈ 0.45.
				if (MovingElapsedTime > (MovingMaxTime * 0.5f))
				{//시간에 따른 각속도 (가속)
					DegreesPerSecond = MovingMaxTime - MovingElapsedTime;
					DegreesPerSecond = Mathf.Max(0.0f, MovingCoeffcient * DegreesPerSecond * DegreesPerSecond);
				}
				else
				{
					DegreesPerSecond = (float)(MovingElapsedTime * MovingElapsedTime) * MovingCoeffcient;
				}
				DisplayAircraftObject.transform.RotateAroundLocal(-Vector3.right, DegreesPerSecond * Time.deltaTime);
								
				if (MovingRightRollTurn == true)
				{
					// The turn uses the square of the pitch rate times 0.8, so it is strongest
					// near the peak: 0.8 × 1.8² ≈ 2.6.
					DisplayAircraftObject.transform.RotateAroundLocal(-Vector3.up, MovingRollTurnRatio * DegreesPerSecond * DegreesPerSecond * Time.deltaTime);
				}
				else
				{
					DisplayAircraftObject.transform.RotateAroundLocal(Vector3.up, MovingRollTurnRatio * DegreesPerSecond * DegreesPerSecond * Time.deltaTime);
				}
			}
		}
		
		// Runs every frame whether or not a take-off is in progress.
		UpdateUpgradeEffect();
	}
	
	//디스플레이 비행기 출격
	public void Move()
	{
		// Repeated calls do nothing until Stop clears IsMoving, so the sound and vibration fire
		// once per take-off.
		if (IsMoving == false)
		{//출격을 시작했을 때 한번 호출되도록 한다.
			IsMoving = true;
			//초기화
			MovingAccelleration = 0.0f;
			MovingVelocity = 0.0f;
			MovingElapsedTime = 0.0f;
			
			if (DisplayAircraftObject != null)
			{
				DisplayAircraft			SelectShipScript = DisplayAircraftObject.GetComponent<DisplayAircraft>();
				if (SelectShipScript)
				{
					SelectShipScript.SetFastPropellerMode();
				}
			}
			
			if (GameManager.Instance.IsEnableVibration)
			{
				Handheld.Vibrate();
			}
			
			if (SoundManager.Instance)
			{
				SoundManager.Instance.Play("TakeOff");
			}
		}
	}
	
	//디스플레이 비행기 출격 취소
	public void Stop()
	{
		// Destroys the model, but leaves the current ID and skin as they are; a later
		// ChangeAircraft call with the same pair is skipped by its change check.
		if (IsMoving == true)
		{//출격을 중지했을 때 한번 호출되도록 한다.
			IsMoving = false;
			//초기화
			MovingAccelleration = 0.0f;
			MovingVelocity = 0.0f;
			MovingElapsedTime = 0.0f;
			
			if (DisplayAircraftObject)
			{
				//기존 디스플레이 비행기 삭제
			    Destroy(DisplayAircraftObject);
				DisplayAircraftObject = null;
			}
		}
	}

	//디스플레이 비행기 변경
	public void ChangeAircraft(int AircraftID, int SkinIndex = 0)
	{
		GameManager.Instance.DisplayLog("ChangeAircraft(" + AircraftID + "," + SkinIndex + ")");

		// Returns at once when the same aircraft and skin are already recorded, so the model is
		// not reloaded.
		if ((CurrentDisplayAircraftID_ != AircraftID) || (CurrentDisplayAircraftSkinID_ != SkinIndex))
		{
			if (DataTable.Instance.m_mapItemFighter.ContainsKey(AircraftID) == true)
			{
				CurrentDisplayAircraftID_ = AircraftID;
				CurrentDisplayAircraftSkinID_ = SkinIndex;
				
				string			AssetName = DataTable.Instance.m_mapItemFighter[AircraftID].DResource;
				// The skin asset is used only when the skin index is nonzero, exists in the global
				// skin table, and is listed in this fighter's own SkinData. Otherwise the
				// fighter's base asset stays.
				if ((SkinIndex != 0) && (DataTable.Instance.m_AllSkinData.ContainsKey(SkinIndex) == true) && (DataTable.Instance.m_mapItemFighter[AircraftID].SkinData.Count > 0))
				{
					for (int i = 0; i < DataTable.Instance.m_mapItemFighter[AircraftID].SkinData.Count; i++)
					{
						if (DataTable.Instance.m_mapItemFighter[AircraftID].SkinData[i].Index == SkinIndex)
						{
							AssetName = DataTable.Instance.m_AllSkinData[SkinIndex].DResource;
						}
					}
				}
				
				// A test resource index above zero replaces any asset chosen above.
				if (GameManager.Instance.TestFighterResourceNameIndex > 0)
				{
					AssetName = GameManager.Instance.TestFighterResourceName[GameManager.Instance.TestFighterResourceNameIndex] + "_display";
				}
				
				Object			NewDisplayAircraftResource = GameManager.Instance.LoadResourceOfAssetBundle("Fighter", AssetName);
				if (NewDisplayAircraftResource == null)
				{
					// Falls back to a default fighter asset and logs the missing name, so a model
					// still appears.
					NewDisplayAircraftResource = GameManager.Instance.LoadResourceOfAssetBundle("Fighter", "fighter_01_a_display");
					
					string			DebugMsg = "AircraftDisplayStage::ChangeAircraft() - Failed : ";
					DebugMsg = DebugMsg + "There is No Resource[ " + AssetName + " ]";
					GameManager.Instance.DisplayLog(DebugMsg);

					LogManager.ShowLog(DebugMsg);
				}
				
				if (NewDisplayAircraftResource != null)
				{//정상적으로 ID에 해당하는 디스플레이 비행기 리소스명이 존재할 때만,

					if (DisplayAircraftObject)
					{//기존 디스플레이 비행기가 존재하면, 기존 디스플레이 비행기 삭제
					    Destroy(DisplayAircraftObject);
						DisplayAircraftObject = null;
						DisplayAircraft_ = null;
					}
					
					//새 디스플레이 비행기 생성
					DisplayAircraftObject = (GameObject)Instantiate(NewDisplayAircraftResource);
					if (DisplayAircraftObject != null)
					{
						//부모 설정 및 로컬 위치, 회전, 크기 정보 복사
						Vector3			LocalPosition = DisplayAircraftObject.transform.localPosition;
						Quaternion		LocalRotation = DisplayAircraftObject.transform.localRotation;
						Vector3			LocalScale = DisplayAircraftObject.transform.localScale;
						
						DisplayAircraftObject.transform.parent = gameObject.transform;
						DisplayAircraftObject.transform.localPosition = LocalPosition;
						DisplayAircraftObject.transform.localRotation = LocalRotation;
						DisplayAircraftObject.transform.localScale = LocalScale;
						
						DisplayAircraft_ = DisplayAircraftObject.GetComponent<DisplayAircraft>();
						if (DisplayAircraft_ != null)
						{
							if (TurnTableShadow != null)
							{
								// Hands the new model's shadow texture to the turntable shadow, by
								// reference.
								TurnTableShadow.SetShadowTexture(ref DisplayAircraft_.ShadowTexture);
							}
							
							string			ShaderName = "MobileShader/HDRIReflectionShaderWithMaskDisplay";
							MeshRenderer[]		Renderers = DisplayAircraftObject.GetComponentsInChildren<MeshRenderer>();
							foreach (MeshRenderer iter in Renderers)
							{
								// Reading .material gives each renderer its own material instance,
								// so the shader and _Blender change affect only this model.
								iter.material.SetFloat("_Blender", 1.0f);
								iter.material.shader = Shader.Find(ShaderName);
							}
						}
					}
				}
			}
			else
			{
				string			DebugMsg = "AircraftDisplayStage::ChangeAircraft() - Failed : ";
				DebugMsg = DebugMsg + "Invalid AircraftID[ " + AircraftID.ToString() + " ]";
				GameManager.Instance.DisplayLog(DebugMsg);

				LogManager.ShowLog(DebugMsg);
			}
		}
	}


	//보스 전에 등장하는 디스플레이용 비행기 변경
	public void ChangeBossAircraft(string displayAircraftResourceName)
	{
		// Replaces the model with no ID lookup or fallback. It leaves the tracked ID and skin and
		// the cached DisplayAircraft component unchanged.
		Object NewDisplayAircraftResource 	= GameManager.Instance.LoadResourceOfAssetBundle("Fighter", displayAircraftResourceName);
		
		//기존 디스플레이 비행기 삭제
		if (DisplayAircraftObject)
		{
		    Destroy(DisplayAircraftObject);
			DisplayAircraftObject = null;
		}
		
		//새 디스플레이 비행기 생성
		DisplayAircraftObject = (GameObject)Instantiate( NewDisplayAircraftResource );
		
		//부모 설정
		Vector3			LocalPosition = DisplayAircraftObject.transform.localPosition;
		Quaternion		LocalRotation = DisplayAircraftObject.transform.localRotation;
		Vector3			LocalScale = DisplayAircraftObject.transform.localScale;
		
		DisplayAircraftObject.transform.parent = gameObject.transform;
		DisplayAircraftObject.transform.localPosition = LocalPosition;
		DisplayAircraftObject.transform.localRotation = LocalRotation;
		DisplayAircraftObject.transform.localScale = LocalScale;

	}
	
	//비행기 스테이지의 현재 비행기 정보를 반환한다.
	public GameObject GetDisplayAircraft()
	{
		return DisplayAircraftObject;
	}
	
	//업그레이드 이펙트 활성화
	public void ShowUpgradeEffect()
	{
		if (UpgradeEffect)
		{
			// Turning the effect off and then on restarts it, even if it is still active.
			UpgradeEffect.gameObject.SetActive(false);
			UpgradeEffect.gameObject.SetActive(true);
		}
		
		if (DisplayAircraftObject != null)
		{
			DisplayAircraft			SelectShipScript = DisplayAircraftObject.GetComponent<DisplayAircraft>();
			if (SelectShipScript)
			{
				SelectShipScript.ShowUpgradeEffect();
				
				// The hide countdown starts only when the model has a DisplayAircraft component;
				// otherwise the stage effect stays on until HideUpgradeEffect is called.
				UpgradeEffectRemainTime = UpgradeEffectLifeTime;
			}
		}
	}
	
	//업그레이드 이펙트 비활성화
	public void HideUpgradeEffect()
	{
		if (UpgradeEffect)
		{
			UpgradeEffect.gameObject.SetActive(false);
		}
		if (DisplayAircraftObject != null)
		{
			DisplayAircraft			SelectShipScript = DisplayAircraftObject.GetComponent<DisplayAircraft>();
			if (SelectShipScript)
			{
				SelectShipScript.HideUpgradeEffect();
			}
		}
	}
	
	//업그레이드 이펙트 갱신
	void UpdateUpgradeEffect()
	{
		// Counts down only while positive, so HideUpgradeEffect runs once when the timer crosses
		// zero.
		if (UpgradeEffectRemainTime > 0.0f)
		{
			UpgradeEffectRemainTime -= Time.deltaTime;
			if (UpgradeEffectRemainTime <= 0.0f)
			{
				HideUpgradeEffect();
			}
		}
	}

	//현재 비행기 정보
	public int GetCurrentDisplayAircraftID()
	{
		return CurrentDisplayAircraftID;
	}
	
	//현재 비행기 스킨 정보
	public int GetCurrentDisplayAircraftSkinID()
	{
		return CurrentDisplayAircraftSkinID;
	}
}
