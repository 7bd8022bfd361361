/*
 * Sets an environment cube from the Skybox bundle on this renderer's material at Start.
 * SetShadowTexture sets a non-null shadow texture on the shared material.
 */
using UnityEngine;

public class TurnTableShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Texture tex = GameManager.Instance.LoadResourceOfAssetBundle("Skybox","sky_earth_cube_diff") as Texture;
		if(tex)
		{
			renderer.material.SetTexture("_DiffEnvCube",tex);
		}
	}

	public void SetShadowTexture(ref Texture shadowTexture)
	{
		if(shadowTexture != null)
			renderer.sharedMaterial.SetTexture("_ShadowTex", shadowTexture);
	}
}
