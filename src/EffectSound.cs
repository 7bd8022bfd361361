/*
 * Turns off every AudioSource on this object when GameManager reports effect sounds disabled,
 * checking in both Awake and Start.
 */
using UnityEngine;

public class EffectSound : MonoBehaviour {

	void Awake()
	{
		if(GameManager.Instance && !GameManager.Instance.EnableEffectSound)
		{
			AudioSource[] sources = gameObject.GetComponents<AudioSource>();
			foreach(AudioSource source in sources)
			{
				source.enabled = false;
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Checked again here in case the GameManager instance did not exist yet during Awake.
		if(GameManager.Instance != null && !GameManager.Instance.EnableEffectSound)
		{
			AudioSource[] sources = gameObject.GetComponents<AudioSource>();
			foreach(AudioSource source in sources)
			{
				source.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
