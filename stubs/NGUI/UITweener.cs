// Stand-in for NGUI's UITweener: the base of the tweens. While enabled it advances its factor
// by Time.deltaTime / duration (after delay), eases it by method, and hands it to OnUpdate.
// Once it reaches an end (style Once) it calls onFinished, sends callWhenFinished to
// eventReceiver with itself as the argument, and turns itself off. Loop restarts and PingPong
// turns back at the ends instead.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public OnFinished onFinished;
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public int tweenGroup = 0;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted = false;
	float mElapsed = 0f;
	float mAmountPerDelta = 1f;
	float mFactor = 0f;

	public float amountPerDelta
	{
		get
		{
			if (mAmountPerDelta == 0f || Mathf.Abs(mAmountPerDelta) != GetSpeed())
				mAmountPerDelta = GetSpeed() * Mathf.Sign(mAmountPerDelta == 0f ? 1f : mAmountPerDelta);
			return mAmountPerDelta;
		}
	}

	public float tweenFactor
	{
		get { return mFactor; }
	}

	public Direction direction
	{
		get { return (mAmountPerDelta < 0f) ? Direction.Reverse : Direction.Forward; }
	}

	float GetSpeed()
	{
		return (duration > 0f) ? 1f / duration : 1000f;
	}

	void Update()
	{
		float delta = Time.deltaTime;

		if (!mStarted)
		{
			mStarted = true;
			mElapsed = 0f;
		}
		mElapsed += delta;
		if (mElapsed <= delay)
			return;

		mFactor += amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f)
				mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);

			if (onFinished != null)
				onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);

			// A callback may have started the tween again; otherwise it stops here.
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
				enabled = false;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>
	/// Applies the tween at factor (0 start, 1 end) after easing it.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		const float pi2 = Mathf.PI * 2f;

		if (method == Method.EaseIn)
		{
			val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		}
		else if (method == Method.EaseOut)
		{
			val = Mathf.Sin(0.5f * Mathf.PI * val);
		}
		else if (method == Method.EaseInOut)
		{
			val = val - Mathf.Sin(val * pi2) / pi2;
		}
		else if (method == Method.BounceIn)
		{
			val = Bounce(val);
		}
		else if (method == Method.BounceOut)
		{
			val = 1f - Bounce(1f - val);
		}

		OnUpdate(val, isFinished);
	}

	static float Bounce(float val)
	{
		if (val < 0.363636f)
		{
			val = 7.5625f * val * val;
		}
		else if (val < 0.727272f)
		{
			val -= 0.545454f;
			val = 7.5625f * val * val + 0.75f;
		}
		else if (val < 0.909090f)
		{
			val -= 0.818181f;
			val = 7.5625f * val * val + 0.9375f;
		}
		else
		{
			val -= 0.9545454f;
			val = 7.5625f * val * val + 0.984375f;
		}
		return val;
	}

	/// <summary>
	/// Plays forward or in reverse from where the tween is.
	/// </summary>
	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward)
			mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	/// <summary>
	/// Goes back to the start of its current direction and waits out the delay again.
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = (mAmountPerDelta < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>
	/// Plays in the other direction.
	/// </summary>
	public void Toggle()
	{
		if (mFactor > 0f)
			mAmountPerDelta = -amountPerDelta;
		else
			mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// The T on go (added when missing), set to run forward from the start over duration.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}
