using UnityEngine;

/// <summary>
/// Holds inspector references for one fighter entry; no behaviour of its own.
/// </summary>
public class UpgradeFighterInfo : MonoBehaviour {

    public int Fighterindex;
    public UILabel Description;

    public UISprite FighterImage;
    public UILabel FighterName;
    public UILabel RankLabel;
    public UISprite LockSprite;
    
    public UIButton  JumpHangarDisplayButton;
    public UILabel KeepItemLabel;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
