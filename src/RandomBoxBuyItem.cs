using UnityEngine;

/// <summary>
/// One prize entry in the random box scroll list, created from the RandomBoxBuyItem resource.
/// </summary>
public class RandomBoxBuyItem : MonoBehaviour {
	public UISprite IconSprite;
	public UISprite IconFrame;
	public UISprite PilotCardBg;

	bool GameObjectActivity_ = false;// just for determining to be activated

	public bool GameObjectActivity{
		get{ return GameObjectActivity_;}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
