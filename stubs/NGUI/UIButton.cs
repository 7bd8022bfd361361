// Stand-in for NGUI's UIButton: a UIButtonColor that can be turned off. isEnabled follows the
// button's collider when it has one (NGUI turns the collider off), else a flag of its own, and
// a disabled button shows its disabled colour.
using UnityEngine;

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	bool mEnabled = true;

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return (col != null) ? col.enabled : mEnabled;
		}
		set
		{
			Collider col = collider;
			if (col != null)
				col.enabled = value;
			mEnabled = value;
			Init();
			SetTargetColor(value ? mColor : disabledColor);
		}
	}

	protected override void OnEnable()
	{
		if (isEnabled)
			base.OnEnable();
		else if (mStarted)
			SetTargetColor(disabledColor);
	}

	protected override void OnHover(bool isOver)
	{
		if (isEnabled)
			base.OnHover(isOver);
	}

	protected override void OnPress(bool isPressed)
	{
		if (isEnabled)
			base.OnPress(isPressed);
	}
}
