// Stand-in for NGUI's UILabel: a text widget. It keeps its text, font and effect settings;
// nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	[SerializeField] UIFont mFont;
	string mText = "";
	Effect mEffectStyle = Effect.None;
	Vector2 mEffectDistance = Vector2.one;

	public string text
	{
		get { return mText; }
		set { mText = (value != null) ? value : ""; }
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { mEffectDistance = value; }
	}
}
