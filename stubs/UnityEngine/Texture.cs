// Stand-in for the Unity engine's Texture: an image asset; only its name and size are kept.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
}
