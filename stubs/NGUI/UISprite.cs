// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas. It keeps the
// atlas and the sprite name; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	UIAtlas mAtlas;
	string mSpriteName = "";

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = (value != null) ? value : ""; }
	}
}
