// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on the object (or the first
// one below it).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;

	public float alpha
	{
		get
		{
			UIWidget w = GetWidget();
			return (w != null) ? w.alpha : 0f;
		}
		set
		{
			UIWidget w = GetWidget();
			if (w != null)
				w.alpha = value;
		}
	}

	UIWidget GetWidget()
	{
		if (mWidget == null)
		{
			mWidget = GetComponent<UIWidget>();
			if (mWidget == null)
				mWidget = GetComponentInChildren<UIWidget>();
		}
		return mWidget;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Tweens go's alpha from where it is to alpha over duration seconds.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
