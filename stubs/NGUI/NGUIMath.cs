// Stand-in for NGUI's NGUIMath: the maths helpers the UI uses. A widget's rectangle is one unit
// in its own transform's space, placed by its pivot, so its size is its transform's scale.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// The bounds, in root's space, of every active widget on child and below it. Empty bounds at
	/// the origin when there is none.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
			return new Bounds(Vector3.zero, Vector3.zero);

		bool first = true;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			Vector2 min, max;
			w.GetLocalRect(out min, out max);
			Transform t = w.transform;
			Vector3[] corners =
			{
				new Vector3(min.x, min.y, 0f),
				new Vector3(min.x, max.y, 0f),
				new Vector3(max.x, max.y, 0f),
				new Vector3(max.x, min.y, 0f),
			};
			for (int c = 0; c < corners.Length; ++c)
			{
				Vector3 v = root.InverseTransformPoint(t.TransformPoint(corners[c]));
				if (first)
				{
					b = new Bounds(v, Vector3.zero);
					first = false;
				}
				else
				{
					b.Encapsulate(v);
				}
			}
		}
		return b;
	}

	/// <summary>
	/// Moves from toward to as a damped spring of this strength over deltaTime seconds.
	/// </summary>
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		float t = 1f - Mathf.Exp(-strength * deltaTime);
		return from + (to - from) * t;
	}
}
