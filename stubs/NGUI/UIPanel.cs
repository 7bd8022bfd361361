// Stand-in for NGUI's UIPanel: the owner of a group of widgets and of their clip area.
// clipRange is the area's centre (x, y) and size (z, w) in the panel's own space; a size of 0
// means no clipping on that axis, and the screen's size is used instead.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public bool widgetsAreStatic = false;

	Vector4 mClipRange = Vector4.zero;

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>
	/// Rebuilds the panel's draw calls; nothing is drawn here.
	/// </summary>
	public void Refresh()
	{
	}

	/// <summary>
	/// How far a rectangle from min to max (in the panel's space) must move to sit inside the
	/// clip area. A rectangle larger than the area is moved until it covers the area instead.
	/// Zero when it needs no move.
	/// </summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		float width = (mClipRange.z > 0f) ? mClipRange.z : Screen.width;
		float height = (mClipRange.w > 0f) ? mClipRange.w : Screen.height;
		float areaMinX = mClipRange.x - width * 0.5f;
		float areaMaxX = mClipRange.x + width * 0.5f;
		float areaMinY = mClipRange.y - height * 0.5f;
		float areaMaxY = mClipRange.y + height * 0.5f;
		return new Vector3(
			ConstrainAxis(min.x, max.x, areaMinX, areaMaxX),
			ConstrainAxis(min.y, max.y, areaMinY, areaMaxY),
			0f);
	}

	static float ConstrainAxis(float min, float max, float areaMin, float areaMax)
	{
		if (max - min <= areaMax - areaMin)
		{
			if (min < areaMin) return areaMin - min;
			if (max > areaMax) return areaMax - max;
		}
		else
		{
			if (min > areaMin) return areaMin - min;
			if (max < areaMax) return areaMax - max;
		}
		return 0f;
	}
}
