/*
 * Pulses this renderer's material while the static oil or dot-damage flags are set, on instances
 * with UseAircraftEffects on. Each frame the instance copies the global flags into its own. When a
 * flag turns off, it restores the sky intensity from GameManager or the color cached in Start.
 * While any flag is on, a sine cycle scales the sky intensity or tints the color red.
 */
using UnityEngine;

public class MaterialApplierForDisplay : MonoBehaviour {

	public static bool GlobalAircraftDotDamageMode = false;
	public static bool GlobalAircraftOilEffectMode = false;
	bool AircraftOilEffectMode = false;
	bool AircraftDotDamageMode = false;
	public bool UseAircraftEffects = false;
	private float EffectCycleSpeed = 10f; 
	private float EffectElapsedTime = 0f;
	private Color _originalColor = Color.white;

	private GameManager mGM = null;
	private float mOldSunIntensity = 0f;
	private float mOldSkyRotation = 0f;

	// Use this for initialization
	void Start () {
		mGM = GameManager.Instance;
		// Shaders without _Color keep white as the color restored on turn-off.
		if(renderer.material.HasProperty("_Color"))
		{
			_originalColor = renderer.material.color;
		}

		// Forcing applies the off state at once when the global flags start false.
		UpdateAircraftEffects(true);
	}

	void forceRefreshShader()
	{
    	string s = renderer.material.shader.name;  
    	Shader shader = Shader.Find(s);
    	if (shader != null)
    	    renderer.material.shader = shader;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateAircraftEffects();
	}

	private void UpdateAircraftEffects(bool forceUpdate = false)
	{
		if(UseAircraftEffects)
		{
			if(AircraftOilEffectMode != GlobalAircraftOilEffectMode || forceUpdate)
			{
				AircraftOilEffectMode = GlobalAircraftOilEffectMode;
				if(!AircraftOilEffectMode)
				{
					renderer.material.SetFloat("_SkyIntensity", mGM.SunIntensity);
					EffectElapsedTime = 0;
				}
			}
			if(AircraftDotDamageMode != GlobalAircraftDotDamageMode || forceUpdate)
			{
				AircraftDotDamageMode = GlobalAircraftDotDamageMode;
				if(!AircraftDotDamageMode)
				{
					renderer.material.color = _originalColor;
					EffectElapsedTime = 0;
				}
			}
			
			if(AircraftOilEffectMode || AircraftDotDamageMode)
			{
				// Ranges from 0 to 0.5 and starts at 0, since sin(-π/2) is -1; at speed 10 one
				// pulse lasts about 0.63 s. Both effects share this timer.
				float effectCycle = 0.25f + (0.25f * Mathf.Sin((EffectCycleSpeed * EffectElapsedTime) - Mathf.PI / 2f ));
				EffectElapsedTime += Time.deltaTime;
				
				if(AircraftOilEffectMode)
				{
					float newIntensity = mGM.SunIntensity * effectCycle;
					renderer.material.SetFloat("_SkyIntensity",newIntensity);
				}
				if(AircraftDotDamageMode)
				{
					Color newColor = new Color(1f,effectCycle,effectCycle,1f);
					renderer.material.color = newColor;
				}
			}
		}
	}

}
