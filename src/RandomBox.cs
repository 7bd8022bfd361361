/*
 * Switches scene objects in an inspector-filled list on or off, one by index or all together, by
 * setting each object's active state.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomBox : MonoBehaviour {
    public List<GameObject> ParticleList;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ShowParticle(int nIndex)
    {
        // An index equal to or past Count returns without change, so index 3 on a three-item list
        // does nothing.
        if (ParticleList.Count <= nIndex)
            return;

        ParticleList[nIndex].SetActive(true);
    }

    public void HideParticle(int nIndex)
    {
        if (ParticleList.Count <= nIndex)
            return;

        ParticleList[nIndex].SetActive(false);
    }

    public void HideAllParticle()
    {
        foreach (GameObject a_rEachGameObject in ParticleList)
        {
            a_rEachGameObject.SetActive(false);
        }
    }
}
