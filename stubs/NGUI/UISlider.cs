// Stand-in for NGUI's UISlider: a value from 0 to 1, snapped to numberOfSteps when that is
// above 1. It keeps its foreground and thumb references; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public Transform thumb;
	public int numberOfSteps = 0;

	float mRawValue = 1f;

	public float sliderValue
	{
		get
		{
			float val = mRawValue;
			if (numberOfSteps > 1)
				val = Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return val;
		}
		set { mRawValue = Mathf.Clamp01(value); }
	}
}
