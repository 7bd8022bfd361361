/*
 * Tracks a weapon heat value that rises through AddHeatValue or SetHeatValue and, while IsFiring
 * is false, falls each frame at CoolSpeed units per second. Reaching the maximum sets the overheat
 * flag and bumps OverheatCount. The flag clears only once heat drops below half the maximum, which
 * also resets the battle UI's overheat warning. Every change ends in UpdateGuageBar, which pushes
 * the 0..1 ratio to the slider, the thumb and the global material heat intensity.
 */
using UnityEngine;

public class HeatGaugeBar : MonoBehaviour
{
	public bool IsFiring;
	public UISlider HeatGaugeSlider;
	public UIScrollBar HeatGaugeThumbScrollBar;

	private bool IsOverheat;
	private float HeatValue;
	private int OverheatCount_;

	public int OverheatCount
	{
		get
		{
			return OverheatCount_;
		}
	}

	public float MaxHeatValue = 10.0f;
	public float CoolSpeed = 2.0f;
    
	void Start()
	{
		OverheatCount_ = 0;
		IsFiring = false;
		UpdateGuageBar(HeatValue / MaxHeatValue);
	}

	void Update() 
	{
		if (IsFiring == false)
		{
			if (HeatValue > 0)
			{
				// With CoolSpeed 2 and a 0.5 s frame, heat drops by 1 unit.
				HeatValue -= Time.deltaTime * CoolSpeed;
				if (HeatValue < 0)
		        {
					HeatValue = 0;
		        }

				// The flag is set at the maximum but cleared only below half of it: with
				// MaxHeatValue 10 it stays set until heat falls under 5.
				if (HeatValue < 0.5f * MaxHeatValue)
				{
					if (IsOverheat)
					{
						// 오버히트 UI 제거
						if (GameManager.Instance.BattleUI)
							GameManager.Instance.BattleUI.ResetOverheatWarningUI();
					}
					IsOverheat = false;
				}
				UpdateGuageBar(HeatValue / MaxHeatValue);
			}
		}
	}

	public void AddHeatValue(float addingHeatValue)
	{
		HeatValue += addingHeatValue; 
		// Only exceeding the maximum counts here, so adding exactly up to it does not overheat.
		// Each clamp adds to the count, even while already overheated.
		if (HeatValue > MaxHeatValue)
        {
            HeatValue = MaxHeatValue;
			
			//오버히트 상태
			IsOverheat = true;

			OverheatCount_ ++;
        }
		UpdateGuageBar(HeatValue / MaxHeatValue);
	}

	public float GetMaxHeatValue()
	{
		return MaxHeatValue;
	}
	public void SetMaxHeatValue(float maxHeatValue)
	{
		MaxHeatValue = maxHeatValue;
	}

	public float GetHeatValue()
	{
		return HeatValue;
	}

	public void SetHeatValue(float heatValue)
	{
		HeatValue = heatValue;
		// Unlike AddHeatValue, reaching the maximum exactly also overheats.
		if (HeatValue >= MaxHeatValue)
		{
			HeatValue = MaxHeatValue;
			IsOverheat = true;
			OverheatCount_ ++;
		}
		else
		{
			if (HeatValue < 0)
	        {
				HeatValue = 0;
	        }
				
			if (HeatValue < 0.5f * MaxHeatValue)
			{
				if (IsOverheat)
				{
					// 오버히트 UI 제거
					if (GameManager.Instance.BattleUI)
						GameManager.Instance.BattleUI.ResetOverheatWarningUI();
				}
				IsOverheat = false;
			}
		}
		UpdateGuageBar(HeatValue / MaxHeatValue);
	}

	public float GetCoolSpeed()
	{
		return CoolSpeed;
	}
	public void SetCoolSpeed(float coolSpeed)
	{
		CoolSpeed = coolSpeed;
	}

	public void ResetHeatGauge()
	{
		OverheatCount_ = 0;
		HeatValue = 0;
		IsOverheat = false;
		IsFiring = false;
		// Cooling returns at 1 unit per second, not the field's initial 2.
		CoolSpeed = 1.0f;
		UpdateGuageBar(0.0f);
	}
	public bool IsOverheating()
	{
		return IsOverheat;
	}

	// 게이지의 비율이 변할 때마다 반드시 이 함수를 호출해줘야 한다. 
	void UpdateGuageBar(float ratio) 
	{
		if (HeatGaugeSlider)
		{
			float fMinRatio = 0.1f;
			float fMaxRatio = 0.92f;
			// This maps the ratio onto the slider's visible span: 0 gives 0.1, 1 gives 0.92, and
			// 0.5 gives 0.51. The thumb uses the raw ratio.
			float ratioAlt = (fMaxRatio - fMinRatio) * ratio + fMinRatio;
			HeatGaugeSlider.sliderValue = ratioAlt;
			if (HeatGaugeThumbScrollBar)
			{
				HeatGaugeThumbScrollBar.scrollValue = ratio;
			}
		}
		// This is set even when no slider is assigned.
		MaterialApplier.GlobalHeatIntensity = ratio;
	}
}
