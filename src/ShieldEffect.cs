using UnityEngine;

/// <summary>
/// Shield mark over the battle screen while a missile shield holds; it fades out by itself.
/// </summary>
public class ShieldEffect : MonoBehaviour
{
	public UIWidget EffectWidget;
	public float LifeTime = 1.0f;

	private float ElapsedTime = 0f;

	void Update()
	{
		ElapsedTime += Time.deltaTime;
		if (EffectWidget)
		{
			EffectWidget.alpha = Mathf.Max(0f, 1f - ElapsedTime / LifeTime);
		}
		if (ElapsedTime > LifeTime)
		{
			EndEffect();
		}
	}

	public void StartEffect()
	{
		// A new hit restarts the whole fade.
		ElapsedTime = 0f;
		if (EffectWidget)
		{
			EffectWidget.alpha = 1f;
		}
		gameObject.SetActive(true);
	}

	public void EndEffect()
	{
		gameObject.SetActive(false);
		ElapsedTime = 0f;
	}
}
