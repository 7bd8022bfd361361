using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows and hides effect objects by list index; HasPlayFinished is set only by Finalize and
/// cleared by Initialize.
/// </summary>
public class AnimationCallbackEffect : MonoBehaviour {

	//======================================================
	//	Parametes
	//======================================================
	public List<GameObject> EffectList;
	public GameObject BasisObjectForCameraTM;
	public GameObject LinkObjectForDisplay;
	
	bool HasPlayFinished_ = false;
	public bool HasPlayFinished {
      get { return HasPlayFinished_; }
    }
	
	void Start () {
		Initialize();
	}
	
	void Update () {	
	}
	
	/// <summary>
	/// Initialize this successful.
	/// </summary>
	public void Initialize() {
		HasPlayFinished_ = false;
		HideAllEffect();
	}
	
	/// <summary>
	/// Finalize this successful.
	/// </summary>
	public void Finalize() {
		HasPlayFinished_ = true;
		HideAllEffect();
	}

	/// <summary>
	/// Make appointed index effect object visible.
	/// </summary>
	/// <param name="nIndex">Index.</param>
	public void ShowEffect(int nIndex) {
		// Only the upper bound is checked; a negative index is not guarded and indexing would
		// throw.
		if( nIndex < EffectList.Count )
		{
			if(EffectList[nIndex] != null)
			{
				EffectList[nIndex].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides the effect.
	/// </summary>
	/// <param name="nIndex">N index.</param>
	public void HideEffect(int nIndex) {
		if( nIndex < EffectList.Count )
		{
			if(EffectList[nIndex] != null)
			{
				EffectList[nIndex].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides all effect.
	/// </summary>
	public void HideAllEffect() {
		// Null entries in EffectList are skipped, so gaps in the list are allowed.
		foreach(GameObject obj in EffectList)
		{
			if( obj != null )
			{
				obj.SetActive(false);
			}
		}
	}
}
