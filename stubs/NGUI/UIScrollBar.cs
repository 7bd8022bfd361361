// Stand-in for NGUI's UIScrollBar: a scroll position and a bar size, each from 0 to 1, with
// its background and foreground sprites. Its alpha is the sprites' alpha; nothing is drawn.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public UISprite background;
	public UISprite foreground;

	float mScroll = 0f;
	float mSize = 1f;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}

	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}

	public float alpha
	{
		get
		{
			if (foreground != null)
				return foreground.alpha;
			if (background != null)
				return background.alpha;
			return 0f;
		}
		set
		{
			if (foreground != null)
				foreground.alpha = value;
			if (background != null)
				background.alpha = value;
		}
	}
}
