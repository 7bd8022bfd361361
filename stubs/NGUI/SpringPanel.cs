// Stand-in for NGUI's SpringPanel: springs a panel's transform to a target local position,
// moving its clip area the other way so the view scrolls, then calls onFinished and turns off.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;

	void Start()
	{
		mPanel = GetComponent<UIPanel>();
	}

	void Update()
	{
		if (mPanel == null)
			mPanel = GetComponent<UIPanel>();

		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
		bool done = false;
		if ((after - target).magnitude < 0.01f)
		{
			after = target;
			done = true;
		}
		t.localPosition = after;

		if (mPanel != null)
		{
			Vector3 offset = after - before;
			Vector4 cr = mPanel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			mPanel.clipRange = cr;
		}

		if (done)
		{
			enabled = false;
			if (onFinished != null)
				onFinished();
		}
	}

	/// <summary>
	/// Starts (or retargets) the spring on the panel's object.
	/// </summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
