// Stand-in for the Unity engine's Font: a font asset, held by name.
namespace UnityEngine
{
	public class Font : Object
	{
		// Glyphs are never rendered here, so there is nothing to prepare.
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
	}
}
