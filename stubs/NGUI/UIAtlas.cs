// Stand-in for NGUI's UIAtlas: a named list of sprites. No texture is held; a sprite is only
// its name, and GetSprite finds one by name.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name = "Unity Bug";
	}

	public List<Sprite> spriteList = new List<Sprite>();

	/// <summary>
	/// The sprite of that name, or null when the atlas has none.
	/// </summary>
	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		for (int i = 0; i < spriteList.Count; ++i)
		{
			Sprite s = spriteList[i];
			if (s != null && s.name == name)
				return s;
		}
		return null;
	}
}
