/*
 * Holds the sprite and label for one fighter entry; SetFighterUpgradeMapItem writes the given
 * sprite name and text into them and touches nothing else.
 */
using UnityEngine;

[System.Serializable]
public class FighterUpgradeMapItem : MonoBehaviour {

	public UISprite FighterImage;
	public UILabel FighterName;
	
	public UILabel HaveItemLabel;
	public UISprite DonthaveItemSprite;
	
	public int index;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void SetFighterUpgradeMapItem(string SpriteName, string LabelName)
	{
		FighterImage.spriteName = SpriteName;
		
		FighterName.text = LabelName;
	}
}
