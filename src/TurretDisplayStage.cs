/*
 * Shows one turret model on a display stage, with a dummy target placed 40 units in front of it,
 * and plays timed upgrade effects over it. ChangeTurret swaps the model using the turret data
 * table, sets its gun stats and bullet resources, reuses a single dummy target and picks the
 * turret and upgrade-flash textures. The public Show methods only start countdown timers. Update
 * runs those timers down each frame: it drives the upgrade texture's alpha curve, fires the
 * upgrade particle once, and calls the matching Hide method when the cooling or healing timer runs
 * out.
 */
using UnityEngine;

public class TurretDisplayStage : MonoBehaviour
{
	public UITexture TurretTextureObject;
	public UITexture TurretUpgradeTextureObject;
	
	/// <summary>
	/// -1 means nothing is shown yet, so the first ChangeTurret call with a valid ID loads a model.
	/// </summary>
	int CurrentDisplayTurretID_ = -1;

	GameObject TurretDisplayObject = null;									

	/// <summary>
	/// Created on the first successful ChangeTurret and kept afterwards; later turret changes only
	/// move it and point it at the new turret.
	/// </summary>
	DummyTarget DummyTarget = null;
	DisplayMachingun DisplayTurret_ = null;

	float UpgradeEffectLifeTime = 0.5f;							// How long does the effect last?
	float UpgradeEffectRemainTime = 0.0f;						// How much does it have left?
	/// <summary>
	/// Remaining time at which the upgrade texture reaches full alpha and the particle fires; with
	/// the 0.5 lifetime this gives a short rise and then a 0.4 s fade-out.
	/// </summary>
	float UpgradeEffectHighlightTime = 0.4f;
	/// <summary>
	/// Lets the particle fire only once per ShowUpgradeEffect call, which resets it.
	/// </summary>
	bool HasShowUpgradeEffectParticle = false;

	Object TurretUpgradeEffectResource = null;
	GameObject TurretUpgradeEffect = null;

	float DamageUpgradeEffectLifeTime = 2.0f;				// How long do the Damage effect particles last?
	float DamageUpgradeEffectRemainTime = 0.0f;			// How much is left?

	float HeatGaugeUpgradeEffectLifeTime = 2.0f;			// How long do the cooling effect particles last?
	float HeatGaugeUpgradeEffectRemainTime = 0.0f;			// How much is left?

	// accessors
	public int CurrentDisplayTurretID { get { return CurrentDisplayTurretID_; } }
	public DisplayMachingun DisplayTurret { get { return DisplayTurret_; } }

	void Start()
	{
		if (TurretUpgradeTextureObject)
		{
			TurretUpgradeTextureObject.gameObject.SetActive(false);
			TurretUpgradeTextureObject.color = new Color(1f, 1f, 1f, 0);
		}

		TurretUpgradeEffectResource = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "turretFX_Upgrade");
		TurretUpgradeEffect = (GameObject)Object.Instantiate(TurretUpgradeEffectResource, Vector3.zero, Quaternion.identity);
		if (TurretUpgradeEffect)
		{
			TurretUpgradeEffect.transform.parent = gameObject.transform;
			// Sits at local (0, 0, -100) under the stage and stays inactive until
			// ShowUpgradeEffectParticle enables it.
			TurretUpgradeEffect.transform.localPosition = Vector3.forward * -100.0f;
			TurretUpgradeEffect.transform.localRotation = Quaternion.identity;
			TurretUpgradeEffect.SetActive(false);
		}
	}

	void Update()
	{
		// TurretUpgradeEffects
		if (UpgradeEffectRemainTime > 0.0f)
		{
			UpgradeEffectRemainTime -= Time.deltaTime;

			if (TurretUpgradeTextureObject)
			{
                float alpha = 0.0f;							// Fading out...
                // Below the highlight time, alpha falls in a straight line from 1 to 0: a
                // remaining time of 0.2 gives 0.2 / 0.4 = 0.5.
                if (UpgradeEffectRemainTime < UpgradeEffectHighlightTime)
                {
                    float gradient = 1.0f / UpgradeEffectHighlightTime;
                    alpha = gradient * UpgradeEffectRemainTime;

				    if (HasShowUpgradeEffectParticle == false)
				    {
					    ShowUpgradeEffectParticle();
				    }
                }
                else
                {
                    // A line through (highlight time, 1) and (1, 0). With a highlight time of 0.4
                    // the gradient is about -1.667 and the intercept about 1.667, so at a
                    // remaining time of 0.5 alpha is about 0.83, and it climbs to 1 as the
                    // remaining time reaches 0.4.
                    float gradient = 1.0f / (UpgradeEffectHighlightTime - 1.0f);
                    float yIntercept = 1.0f - (UpgradeEffectHighlightTime / (UpgradeEffectHighlightTime - 1.0f));

                    alpha = gradient * UpgradeEffectRemainTime + yIntercept;
                }

				TurretUpgradeTextureObject.color = new Color(1f, 1f, 1f, alpha);						// Fading out...
			}
			
			// The last frame can leave the remaining time and alpha slightly negative; setting the
			// timer to zero and hiding the texture ends the effect, and Update stops touching it.
			if (UpgradeEffectRemainTime < 0.0f)
			{

				UpgradeEffectRemainTime = 0.0f;

				if (TurretUpgradeTextureObject)
				{
					TurretUpgradeTextureObject.gameObject.SetActive(false);
					TurretUpgradeTextureObject.color = new Color(1f, 1f, 1f, 0);
				}
			}
		}

		// The cooling and healing timers run every frame, separately from the upgrade flash.
		UpdateHeatGaugeUpgradeEffect();
		UpdateDamageUpgradeEffect();
	}

	public void ChangeTurret(int TurretID)
	{
		// Asking for the turret already shown does nothing, so the model is not rebuilt.
		if (CurrentDisplayTurretID_ != TurretID) 
		{
			if (DataTable.Instance.m_mapTurretData.ContainsKey(TurretID) == true)
			{
				// The ID is stored before loading, so if both resource loads fail, a later call
				// with the same ID is ignored.
				CurrentDisplayTurretID_ = TurretID;
				CItemTurret TurretData = DataTable.Instance.m_mapTurretData[TurretID];

				if (TurretDisplayObject != null)
				{
					Destroy(TurretDisplayObject);
					TurretDisplayObject = null;
					DisplayTurret_ = null;
				}

				string ResourcesName = TurretData.DResource;
				// A positive test index replaces the table's resource name with a test name plus
				// the _display suffix.
				if (GameManager.Instance.TestTurretResourceNameIndex > 0)
				{
					ResourcesName = GameManager.Instance.TestTurretResourceName[GameManager.Instance.TestTurretResourceNameIndex] + "_display";
				}

				Object ResourceObject = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", ResourcesName);
				// Falls back to a fixed display model and logs the missing name.
				if (ResourceObject == null)
				{
					ResourceObject = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", "gun_01_display");
					string msg = "TurretDisplayStage::ChangeTurret() - Failed : ";
					msg += "There is No Resource[ " + ResourcesName + " ]";
					GameManager.Instance.DisplayLog(msg);
					LogManager.ShowLog(msg);
				}

				if (ResourceObject != null)
				{
					TurretDisplayObject = (GameObject)Object.Instantiate(ResourceObject);
					TurretDisplayObject.transform.parent = transform;

					DisplayTurret_ = TurretDisplayObject.GetComponent<DisplayMachingun>();
					if (DisplayTurret_ != null)
					{
						DisplayTurret_.SetDisplayCameraOfGunFires(GameManager.Instance.MainUI.PerspectiveCamera);
						if (GameManager.Instance.BulletManager != null)
						{
							// ColiderScale is multiplied by 0.001 before it is passed on, so 500
							// becomes 0.5.
							GameManager.Instance.BulletManager.SetPlayerBulletResource(DisplayTurret_.BulletResourceName, 0.001f* TurretData.ColiderScale);
						}

						// Table stats are applied only when no test resource is in use; test
						// models keep their component's own values.
						if (GameManager.Instance.TestTurretResourceNameIndex <= 0)
						{
							DisplayTurret_.BulletSpeed = TurretData.BulletSPD;
							DisplayTurret_.FireSpeed = TurretData.FireSpeed * 0.001f;

							if (0 < TurretData.BulletDot)
							{
								// BulletDotTime 3000 with BulletDotCycle 6 gives a 3.0 s duration
								// that ticks every 0.5 s. Because the division is done in float, a
								// cycle of 0 yields infinity instead of throwing.
								float FlBulletDotTIme = TurretData.BulletDotTime * 0.001f;
								
								DisplayTurret_.MaxGrenadeDotCount = TurretData.BulletDotOvr;
								DisplayTurret_.GrenadeDotDamage = TurretData.BulletDot;
								DisplayTurret_.GrenadeDotDuration = FlBulletDotTIme;
								DisplayTurret_.GrenadeDotCycle = FlBulletDotTIme / (float)TurretData.BulletDotCycle;
							}
							DisplayTurret_.UpdateGunFireStats();
						}
					}

					// The dummy is built only once, and each of its renderers gets the display
					// shader with _Blender set to 1.
					if (DummyTarget == null)
					{
						Object ResourceObject2 = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", "DummyTarget");
						if (ResourceObject2 != null)
						{
							GameObject ObjectDunny = (GameObject)Object.Instantiate(ResourceObject2);
							if (ObjectDunny != null)
							{
								DummyTarget = ObjectDunny.GetComponent<DummyTarget>();

								ObjectDunny.transform.parent = transform;
								// 여기서 float 조절
								string HDRIReflectionShaderWithMask = "MobileShader/HDRIReflectionShaderWithMaskDisplay";
								MeshRenderer[] MeshRenderers = ObjectDunny.GetComponentsInChildren<MeshRenderer>();
								for (int i = 0; i < MeshRenderers.Length; ++i)
								{
									// Reading .material gives each renderer its own material
									// instance, so these changes stay off the shared asset.
									MeshRenderers[i].material.SetFloat("_Blender", 1f);
									MeshRenderers[i].material.shader = Shader.Find(HDRIReflectionShaderWithMask);
								}
							}
						}
					}
					if (DummyTarget != null)
					{
						// Placed 40 units along the new turret's forward axis with the same
						// rotation, directly in front of it.
						DummyTarget.SetBasePositionAndRotation(
							TurretDisplayObject.transform.position + TurretDisplayObject.transform.forward * 40.0f,
							TurretDisplayObject.transform.rotation
						);

						if (DisplayTurret_ != null)
						{
							DummyTarget.SetTurretIndex(TurretID);
							DummyTarget.SetEnemyBulletHitResource(DisplayTurret_.BulletHitResourceName);
							DummyTarget.SetEnemyBulletCriticalHitResource(DisplayTurret_.BulletCriticalHitResourceName);
						}
					}

					ChangeTurretDisplayTexture(TurretID);
				}
			}
			else
			{
				string msg = "TurretDisplayStage::ChangeTurret() - Failed : ";
				msg += "Invalid TurretID[ " + TurretID.ToString() + " ]";
				GameManager.Instance.DisplayLog(msg);
				LogManager.ShowLog(msg);
			}
		}
	}

	void ChangeTurretDisplayTexture(int TurretID)
	{
		if (TurretTextureObject != null)
		{
			// Expects TurretID to be in the table; ChangeTurret calls this only after checking
			// that.
			string Tresource = DataTable.Instance.m_mapTurretData[TurretID].Tresource;
			Object TurretTextureResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", Tresource);
			TurretTextureObject.mainTexture = (Texture)TurretTextureResource;
		}

		if (TurretUpgradeTextureObject != null)
		{
			string UpgradeEffectTextureResourceName = string.Empty;
			switch (TurretID)
			{
			// Any ID not listed uses the class1 image; 2000300 maps to class5 and 2000400 to
			// class4.
			default:
			case 2000000: UpgradeEffectTextureResourceName = "hangar_image_turretFX_class1"; break;
			case 2000100: UpgradeEffectTextureResourceName = "hangar_image_turretFX_class2"; break;
			case 2000200: UpgradeEffectTextureResourceName = "hangar_image_turretFX_class3"; break;
			case 2000300: UpgradeEffectTextureResourceName = "hangar_image_turretFX_class5"; break;
			case 2000400: UpgradeEffectTextureResourceName = "hangar_image_turretFX_class4"; break;
			}
			Object UpgradeEffectTextureResource = GameManager.Instance.LoadResourceOfAssetBundle("Weapon", UpgradeEffectTextureResourceName);
			TurretUpgradeTextureObject.mainTexture = (Texture)UpgradeEffectTextureResource;
		}
	}

	public void ShowHeatGaugeUpgradeEffect()
	{
		// Without a shown turret nothing starts and the timer is not set; calling again while it
		// runs restarts the 2 s countdown.
		if (TurretDisplayObject != null && DisplayTurret_ != null)
		{
			DisplayTurret_.StartCoolingEffect();
			HeatGaugeUpgradeEffectRemainTime = HeatGaugeUpgradeEffectLifeTime;
		}
	}

	public void HideHeatGaugeUpgradeEffect()
	{
		if (TurretDisplayObject != null && DisplayTurret_ != null)
		{
			DisplayTurret_.EndCoolingEffect();
		}
	}

	void UpdateHeatGaugeUpgradeEffect()
	{
		if (HeatGaugeUpgradeEffectRemainTime > 0.0f)
		{
			// Hide is called once, on the frame the timer first reaches zero or below, because the
			// timer is then no longer positive.
			HeatGaugeUpgradeEffectRemainTime -= Time.deltaTime;

			if (HeatGaugeUpgradeEffectRemainTime <= 0.0f)
			{
				HideHeatGaugeUpgradeEffect();
			}
		}
	}

	public void ShowDamageUpgradeEffect()
	{
		// Works the same way as the cooling effect, using the healing effect and its own 2 s
		// timer.
		if (TurretDisplayObject != null && DisplayTurret_ != null)
		{
			DisplayTurret_.StartHealingEffect();
			DamageUpgradeEffectRemainTime = DamageUpgradeEffectLifeTime;
		}
	}

	public void HideDamageUpgradeEffect()
	{
		if (TurretDisplayObject != null && DisplayTurret_ != null)
		{
			DisplayTurret_.EndHealingEffect();
		}
	}

	void UpdateDamageUpgradeEffect()
	{
		if (DamageUpgradeEffectRemainTime > 0.0f)
		{
			DamageUpgradeEffectRemainTime -= Time.deltaTime;

			if (DamageUpgradeEffectRemainTime <= 0.0f)
			{
				HideDamageUpgradeEffect();
			}
		}
		
	}

	public void ShowUpgradeEffect()
	{
		HasShowUpgradeEffectParticle = false;
		// Starts the 0.5 s flash; the texture is visible but transparent black until Update's next
		// frame sets white with the curve's alpha.
		UpgradeEffectRemainTime = UpgradeEffectLifeTime;
		if (TurretUpgradeTextureObject)
		{
            TurretUpgradeTextureObject.color = new Color(0, 0, 0, 0);
			TurretUpgradeTextureObject.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The timer keeps running, so Update can still set alpha and fire the particle after this
	/// call.
	/// </summary>
	public void HideUpgradeEffect()
	{
		if (TurretUpgradeTextureObject)
		{
			TurretUpgradeTextureObject.gameObject.SetActive(false);
		}
		
		if (TurretUpgradeEffect)
		{
			TurretUpgradeEffect.SetActive(false);
		}
	}

	void ShowUpgradeEffectParticle()
	{
		HasShowUpgradeEffectParticle = true;

		if (TurretUpgradeEffect)
		{
			// Switching it off before on makes an effect that is still active from an earlier
			// upgrade get enabled again, instead of being left as it is.
			TurretUpgradeEffect.SetActive(false);
			TurretUpgradeEffect.SetActive(true);
		}
	}
}
