using UnityEngine;

public class OilHitEffect : MonoBehaviour
{

	private float ElapsedTime = 0f;
	private float LifeTime = 5f;
	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	private float Frequency = 10f;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		ElapsedTime += Time.deltaTime;

		// The effect hides itself once it has been active for longer than LifeTime (5 seconds of
		// scaled time).
		if (ElapsedTime > LifeTime)
		{
			EndEffect();
		}
	}

	public void StartEffect()
	{
		// Resetting the timer lets a new hit restart the full 5-second duration.
		ElapsedTime = 0f;
		gameObject.SetActive(true);
	}

	public void EndEffect()
	{
		gameObject.SetActive(false);
		ElapsedTime = 0f;
	}
}
