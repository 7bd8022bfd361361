// Stand-in for NGUI's UIDraggablePanel: scrolls a clipped panel by moving its transform and
// shifting its clip area the other way, so the content stays put in the panel's space while
// the view over it moves. scale says which axes may move (0 locks an axis).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = Vector3.one;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
				mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	// The bounds of the panel's widgets in the panel's space.
	Bounds bounds
	{
		get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
	}

	/// <summary>
	/// Moves the panel by relative, its clip area the opposite way.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		Transform t = transform;
		t.localPosition = t.localPosition + relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector4 cr = p.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			p.clipRange = cr;
		}
	}

	/// <summary>
	/// Scrolls back to the start: the content's left and top edges to the clip area's left and
	/// top, on the axes that may move.
	/// </summary>
	public void ResetPosition()
	{
		DisableSpring();
		UIPanel p = panel;
		if (p == null)
			return;
		if (GetComponentsInChildren<UIWidget>().Length == 0)
			return;
		Bounds b = bounds;
		Vector4 cr = p.clipRange;
		float width = (cr.z > 0f) ? cr.z : Screen.width;
		float height = (cr.w > 0f) ? cr.w : Screen.height;
		Vector3 delta = Vector3.zero;
		if (scale.x != 0f)
			delta.x = (cr.x - width * 0.5f) - b.min.x;
		if (scale.y != 0f)
			delta.y = (cr.y + height * 0.5f) - b.max.y;
		MoveRelative(delta);
	}

	/// <summary>
	/// Brings the content back inside the clip area, at once or by a spring. False when it was
	/// already inside.
	/// </summary>
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if (p == null)
			return false;
		Bounds b = bounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		if (scale.x == 0f)
			constraint.x = 0f;
		if (scale.y == 0f)
			constraint.y = 0f;
		if (constraint.magnitude > 0.001f)
		{
			if (!instant)
			{
				SpringPanel.Begin(p.gameObject, transform.localPosition + constraint, 13f);
			}
			else
			{
				MoveRelative(constraint);
				DisableSpring();
			}
			return true;
		}
		return false;
	}

	void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
			sp.enabled = false;
	}
}
