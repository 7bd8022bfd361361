// Stand-in for NGUI's UICheckbox: a toggle. A click flips isChecked; in a radio group (the
// checkboxes under radioButtonRoot) checking one unchecks the others, and a checked radio
// button cannot be unchecked by itself unless optionCanBeNone. Each change after Start is sent
// as functionName(isChecked) to eventReceiver (its own object when none is set).
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone = false;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (radioButtonRoot == null || value || optionCanBeNone || !mStarted)
				Set(value);
		}
	}

	void Awake()
	{
		mChecked = startsChecked;
	}

	void Start()
	{
		if (eventReceiver == null)
			eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (enabled)
			isChecked = !isChecked;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			// Before Start the value is only remembered; Start applies it.
			mChecked = state;
			startsChecked = state;
			return;
		}
		if (mChecked == state)
			return;

		if (radioButtonRoot != null && state)
		{
			UICheckbox[] group = radioButtonRoot.GetComponentsInChildren<UICheckbox>(true);
			for (int i = 0; i < group.Length; ++i)
			{
				UICheckbox cb = group[i];
				if (cb != this && cb.radioButtonRoot == radioButtonRoot)
					cb.Set(false);
			}
		}

		mChecked = state;

		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
	}
}
