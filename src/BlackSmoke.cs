/*
 * Spawns the Black_Cloud effect from the Effect asset bundle once at Start, at this object's pose,
 * and parents it here so it follows; if loading returns nothing, no effect appears.
 */
using UnityEngine;

public class BlackSmoke : MonoBehaviour
{
		// Use this for initialization

		void Start ()
		{
				GameObject blackSmokeEffect;

				Object effectResrouce = GameManager.Instance.LoadResourceOfAssetBundle("Effect", "Black_Cloud");

				if (effectResrouce)
				{
						blackSmokeEffect = (GameObject)Instantiate(effectResrouce,
						                                        gameObject.transform.position,
						                                        gameObject.transform.rotation);

						blackSmokeEffect.transform.parent = gameObject.transform;
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
