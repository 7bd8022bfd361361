using UnityEngine;

public class MaterialRefresh : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Reassigns the material's shader found by its own name; nothing happens when the lookup
	/// returns null.
	/// </summary>
	void forceRefreshShader()
	{
    	string s = renderer.material.shader.name;  
    	Shader shader = Shader.Find(s);
    	if (shader != null)
    	    renderer.material.shader = shader;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
