// Stand-in for NGUI's UIWidget: the base of every drawn UI element. Nothing is rendered; the
// widget keeps its colour, alpha, depth and pivot. Its size is its transform's scale, and the
// pivot places that unit rectangle around the transform's origin.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	/// <summary>
	/// The widget's rectangle in its own transform's space before scaling: one unit wide and high,
	/// placed by the pivot (a top-left pivot spans x 0..1 and y -1..0).
	/// </summary>
	public void GetLocalRect(out Vector2 min, out Vector2 max)
	{
		float px = 0.5f;
		float py = 0.5f;
		switch (mPivot)
		{
		case Pivot.TopLeft: px = 0f; py = 0f; break;
		case Pivot.Top: px = 0.5f; py = 0f; break;
		case Pivot.TopRight: px = 1f; py = 0f; break;
		case Pivot.Left: px = 0f; py = 0.5f; break;
		case Pivot.Center: px = 0.5f; py = 0.5f; break;
		case Pivot.Right: px = 1f; py = 0.5f; break;
		case Pivot.BottomLeft: px = 0f; py = 1f; break;
		case Pivot.Bottom: px = 0.5f; py = 1f; break;
		case Pivot.BottomRight: px = 1f; py = 1f; break;
		}
		min = new Vector2(-px, py - 1f);
		max = new Vector2(1f - px, py);
	}
}
