// Stand-in for NGUI's UIButtonColor: tints its target widget with the hover or pressed colour
// while the button is hovered or pressed. The colour is set at once instead of tweened.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public float duration = 0.2f;

	protected Color mColor;
	protected bool mStarted = false;
	protected bool mHighlighted = false;

	/// <summary>
	/// The colour the target has when the button is idle.
	/// </summary>
	public Color defaultColor
	{
		get
		{
			Init();
			return mColor;
		}
		set
		{
			Init();
			mColor = value;
		}
	}

	protected void Init()
	{
		if (mStarted)
			return;
		mStarted = true;
		if (tweenTarget == null)
			tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		mColor = (widget != null) ? widget.color : Color.white;
	}

	void Start()
	{
		Init();
	}

	protected virtual void OnEnable()
	{
		if (mStarted && !mHighlighted)
			SetTargetColor(mColor);
	}

	protected virtual void OnHover(bool isOver)
	{
		if (!enabled)
			return;
		Init();
		SetTargetColor(isOver ? hover : mColor);
		mHighlighted = isOver;
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!enabled)
			return;
		Init();
		SetTargetColor(isPressed ? pressed : (mHighlighted ? hover : mColor));
	}

	protected void SetTargetColor(Color c)
	{
		if (tweenTarget == null)
			return;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null)
			widget.color = c;
	}
}
