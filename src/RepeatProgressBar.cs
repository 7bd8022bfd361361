using UnityEngine;

/// <summary>
/// Progress bar that fills over CycleTime seconds and starts again, while the matching waits.
/// </summary>
public class RepeatProgressBar : MonoBehaviour
{
	public UISlider ProgressSlider;
	public float CycleTime = 3.0f;

	float ElapsedTime = 0f;

	void Update()
	{
		ElapsedTime += Time.deltaTime;
		if (CycleTime > 0f && ElapsedTime >= CycleTime)
		{
			ElapsedTime -= CycleTime;
		}
		SetValue(CycleTime > 0f ? ElapsedTime / CycleTime : 0f);
	}

	public void ResetTime()
	{
		ElapsedTime = 0f;
		SetValue(0f);
	}

	void SetValue(float fValue)
	{
		if (ProgressSlider)
		{
			ProgressSlider.sliderValue = fValue;
		}
	}
}
