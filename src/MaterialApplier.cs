/*
 * Copies game-wide effect state from static fields onto this object's material each frame. It
 * writes only when a value has changed since the last write, or when Start forces a first write.
 * Heat intensity and heat color go to the shared material, so they reach every renderer using it,
 * while the sky settings, colors and aircraft effects go to this renderer's own material instance.
 * Aircraft effect modes pulse the sky intensity or tint while active and restore the original
 * values when switched off.
 */
using UnityEngine;

public class MaterialApplier : MonoBehaviour 
{
	public static float GlobalHeatIntensity = 0.0f;
	
	public static bool GlobalCoolGaugeMode = false;
	
	public static bool GlobalAircraftOilEffectMode = false;
	public static bool GlobalAircraftDotDamageMode = false;
	public static bool GlobalAircraftWeakStateMode = false;
	public static bool GlobalAircraftBerserkStateMode = false;
	
	private bool CoolGaugeMode;
	
	private float HeatIntensity;
	
	private bool AircraftOilEffectMode;
	private bool AircraftDotDamageMode;
	private bool AircraftWeakStateMode;
	private bool AircraftBerserkStateMode;
	
	private float EffectCycleSpeed = 10.0f;
	
	public bool UseAircraftEffects = false;
	
	private GameManager mGM;
	
	Cubemap oldDiffCubemap;
	Cubemap oldSpeccubemap;
	float oldSunIntensity;
	float oldSkyRotation;
	
	private float EffectElapsedTime;
	private Color _originalColor = Color.white;
	
	void Start()
	{
		mGM = GameManager.Instance;
		
		// Saved before any tint, so turning a colored effect off can restore it.
		if(renderer.material.HasProperty("_Color"))
			_originalColor = renderer.material.color;
		
		setEnvironment();
		UpdateHeatIntensity(true);
		UpdateHeatColor(true);
		UpdateAircraftEffects(true);
	}
	
	void forceRefreshShader()
	{
		string currentName = renderer.material.shader.name;
		Shader refreshTarget = Shader.Find(currentName);
		if(refreshTarget != null)
		{
			renderer.material.shader = refreshTarget;
		}
	}
	
	void setEnvironment()
	{
		renderer.material.SetTexture("_DiffEnvCube", mGM.SkyboxDiffuseCubeMap);
		renderer.material.SetTexture("_EnvCube", mGM.SkyboxSpecularCubeMap);
		renderer.material.SetFloat("_SkyIntensity", mGM.SunIntensity);
		renderer.material.SetFloat("_SkyRotation", mGM.SkyRotation);
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateHeatIntensity();
		UpdateHeatColor();
		UpdateAircraftEffects();
	}
	
	void UpdateHeatIntensity(bool forceUpdate = false)
	{
		if((HeatIntensity != GlobalHeatIntensity) || forceUpdate)
		{
			HeatIntensity = GlobalHeatIntensity;
			
			renderer.sharedMaterial.SetFloat("_HeatIntensity", HeatIntensity);
		}
	}
	
	void UpdateHeatColor(bool forceUpdate = false)
	{
		if((CoolGaugeMode != GlobalCoolGaugeMode) || forceUpdate)
		{
			CoolGaugeMode = GlobalCoolGaugeMode;
			if(CoolGaugeMode)
				renderer.sharedMaterial.SetColor("_HeatColor", Color.blue);
			else
				renderer.sharedMaterial.SetColor("_HeatColor", Color.red);
		}
	}
	
	void UpdateAircraftEffects(bool forceUpdate = false)
	{
		// Only renderers that opt in run the aircraft effects; the others ignore these global
		// modes.
		if(UseAircraftEffects)
		{
			if(AircraftOilEffectMode != GlobalAircraftOilEffectMode || forceUpdate)
			{
				AircraftOilEffectMode = GlobalAircraftOilEffectMode;
				if(!AircraftOilEffectMode)
				{
					renderer.material.SetFloat("_SkyIntensity", mGM.SunIntensity);
					// Restores the full sky intensity and restarts the wave; the timer is shared,
					// so this also restarts the pulse of any mode still on.
					EffectElapsedTime = 0.0f;
				}
			}

			if(AircraftDotDamageMode != GlobalAircraftDotDamageMode || forceUpdate)
			{
				AircraftDotDamageMode = GlobalAircraftDotDamageMode;
				if(!AircraftDotDamageMode)
				{
					renderer.material.color = _originalColor;
					EffectElapsedTime = 0.0f;
				}
			}
			
			if(AircraftWeakStateMode != GlobalAircraftWeakStateMode || forceUpdate)
			{
				AircraftWeakStateMode = GlobalAircraftWeakStateMode;
				if(!AircraftWeakStateMode)
				{
					renderer.material.color = _originalColor;
					EffectElapsedTime = 0.0f;
				}
			}
			
			if(AircraftBerserkStateMode != GlobalAircraftBerserkStateMode || forceUpdate)
			{
				AircraftBerserkStateMode = GlobalAircraftBerserkStateMode;
				if(!AircraftBerserkStateMode)
				{
					renderer.material.color = _originalColor;
					EffectElapsedTime = 0.0f;
				}
			}

			if(AircraftOilEffectMode || AircraftDotDamageMode || AircraftWeakStateMode || AircraftBerserkStateMode)
			{
				// A sine wave from 0 to 0.5 that starts at 0: at time 0 the sine of -π/2 gives
				// 0.25 - 0.25 = 0, and with a speed of 10 one cycle takes about 0.63 seconds.
				float normalizeElapsedTime = 0.25f + 0.25f * Mathf.Sin(EffectCycleSpeed * EffectElapsedTime - Mathf.PI / 2.0f);
				EffectElapsedTime += Time.deltaTime;

				if(AircraftOilEffectMode)
				{
					float _alpha = mGM.SunIntensity * normalizeElapsedTime;
					renderer.material.SetFloat("_SkyIntensity", _alpha);
				}

				// Only one tint applies: berserk takes precedence over weak, and weak over damage.
				// Example: with the wave at 0.5, berserk gives (1, 0.5, 1), weak gives (1, 1, 0.5)
				// and damage gives (1, 0.5, 0.5).
				if(AircraftBerserkStateMode)
				{
					Color effectColor = new Color(1.0f, normalizeElapsedTime, 1.0f, 1.0f);
					renderer.material.color = effectColor;
				}
				else if(AircraftWeakStateMode)
				{
					Color effectColor = new Color(1.0f, 1.0f, normalizeElapsedTime, 1.0f);
					renderer.material.color = effectColor;
				}
				else if(AircraftDotDamageMode)
				{
					Color effectColor = new Color(1.0f, normalizeElapsedTime, normalizeElapsedTime, 1.0f);
					renderer.material.color = effectColor;
				}
			}
		}
	}
}
