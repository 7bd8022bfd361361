/*
 * Runs a display-only aircraft model. Awake disables audio on all four main propeller objects, and
 * Start switches to the slow propellers and prepares a hidden upgrade effect. The slow and fast
 * modes swap which propeller objects are active. Slow mode keeps every slow propeller silent. Fast
 * mode enables a fast propeller's AudioSource only when GameManager.Instance.EnableEffectSound is
 * true. ShowUpgradeEffect and HideUpgradeEffect toggle the effect prepared in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisplayAircraft : MonoBehaviour
{
	public GameObject SlowPropeller;
	public GameObject FastPropeller;
	public GameObject SlowPropellerExtra;
	public GameObject FastPropellerExtra;
	public List<GameObject> ExtraSlowPropellerList;
	public List<GameObject> ExtraFastPropellerList;

	public Texture ShadowTexture;

	GameObject UpgradeEffect = null;
	
	void Awake ()
	{
		// Muting in Awake happens before any Start, so the propellers do not play sound on their
		// first frame.
		Mute ();
	}

	// Use this for initialization
	void Start ()
	{
		SetSlowPropellerMode ();
		Object effectResrouce = GameManager.Instance.LoadResourceOfAssetBundle ("Effect", "aircraft_Upgrade");
		
		if (effectResrouce)
		{
			UpgradeEffect = (GameObject)Instantiate (effectResrouce,
			                                         Vector3.zero, Quaternion.identity);
			
			if (UpgradeEffect)
			{
				UpgradeEffect.transform.parent = gameObject.transform;
				// The effect sits one unit above the model's origin and stays inactive until
				// ShowUpgradeEffect.
				UpgradeEffect.transform.localPosition = Vector3.up * 1;
				UpgradeEffect.transform.localRotation = Quaternion.identity;
				UpgradeEffect.gameObject.SetActive (false);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}

	void Mute()
	{
		if (SlowPropeller)
		{
			AudioSource propellerAudio = SlowPropeller.GetComponent<AudioSource>();
			if (propellerAudio)
			{
				propellerAudio.enabled = false;
			}
		}
		
		if (SlowPropellerExtra)
		{
			AudioSource propellerExtraAudio = SlowPropellerExtra.GetComponent<AudioSource>();
			if (propellerExtraAudio)
			{
				propellerExtraAudio.enabled = false;
			}
		}
		
		if (FastPropeller)
		{
			AudioSource propellerAudio = FastPropeller.GetComponent<AudioSource>();
			if (propellerAudio)
			{
				propellerAudio.enabled = false;
			}
		}
		
		if (FastPropellerExtra)
		{
			AudioSource propellerExtraAudio = FastPropellerExtra.GetComponent<AudioSource>();
			if (propellerExtraAudio)
			{
				propellerExtraAudio.enabled = false;
			}
		}
	}

	public void SetSlowPropellerMode()
	{
		if (SlowPropeller)
		{
			SlowPropeller.SetActive (true);
			AudioSource propellerAudio = SlowPropeller.GetComponent<AudioSource>();

			if (propellerAudio)
			{
				propellerAudio.enabled = false;
			}
		}

		if (SlowPropellerExtra)
		{
			SlowPropellerExtra.SetActive (true);
			AudioSource propellerExtraAudio = SlowPropellerExtra.GetComponent<AudioSource>();
			
			if (propellerExtraAudio)
			{
				propellerExtraAudio.enabled = false;
			}
		}
		
		if (FastPropeller)
		{
			FastPropeller.SetActive (false);
		}
		
		if (FastPropellerExtra)
		{
			FastPropellerExtra.SetActive (false);
		}

		// Both extra lists must be assigned, because foreach over a null list throws.
		foreach (GameObject propeller in ExtraSlowPropellerList)
		{
			propeller.SetActive(true);
			AudioSource propellerAudio = propeller.GetComponent<AudioSource>();
			
			if (propellerAudio)
			{
				propellerAudio.enabled = false;
			}
		}

		foreach (GameObject propeller in ExtraFastPropellerList)
		{
			propeller.SetActive(false);
		}
	}

	public void SetFastPropellerMode()
	{
		if (SlowPropeller)
		{
			SlowPropeller.SetActive (false);
		}
		
		if (FastPropeller)
		{
			FastPropeller.SetActive (true);

			// Fast propeller sound follows the effect-sound setting each time fast mode is
			// entered.
			if (!GameManager.Instance.EnableEffectSound)
			{
				AudioSource propellerAudio = FastPropeller.GetComponent<AudioSource>();
				if (propellerAudio)
				{
					propellerAudio.enabled = false;
				}
			}
			else
			{
				AudioSource propellerAudio = FastPropeller.GetComponent<AudioSource>();
				if (propellerAudio)
				{
					propellerAudio.enabled = true;
				}
			}
		}
		
		if (SlowPropellerExtra)
		{
			SlowPropellerExtra.SetActive (false);
		}
		
		if (FastPropellerExtra)
		{
			FastPropellerExtra.SetActive (true);

			if (!GameManager.Instance.EnableEffectSound)
			{
				AudioSource propellerAudio = FastPropellerExtra.GetComponent<AudioSource>();
				if (propellerAudio)
				{
					propellerAudio.enabled = false;
				}
			}
			else
			{
				AudioSource propellerAudio = FastPropellerExtra.GetComponent<AudioSource>();
				if (propellerAudio)
				{
					propellerAudio.enabled = true;
				}
			}
		}

		foreach (GameObject propeller in ExtraSlowPropellerList)
		{
			propeller.SetActive(false);
		}
		
		foreach (GameObject propeller in ExtraFastPropellerList)
		{
			propeller.SetActive(true);

			if (!GameManager.Instance.EnableEffectSound)
			{
				AudioSource propellerAudio = propeller.GetComponent<AudioSource>();
				if (propellerAudio)
				{
					propellerAudio.enabled = false;
				}
			}
			else
			{
				AudioSource propellerAudio = propeller.GetComponent<AudioSource>();
				if (propellerAudio)
				{
					propellerAudio.enabled = true;
				}
			}
		}
	}

	public void ShowUpgradeEffect()
	{
		if (UpgradeEffect)
		{
			// Turning the effect off first means a repeated call re-activates it instead of
			// leaving it unchanged.
			UpgradeEffect.gameObject.SetActive(false);
			UpgradeEffect.gameObject.SetActive(true);
		}
	}
	
	public void HideUpgradeEffect()
	{
		if (UpgradeEffect)
		{
			UpgradeEffect.gameObject.SetActive(false);
		}
	}
}
