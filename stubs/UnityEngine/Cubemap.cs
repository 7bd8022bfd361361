// Stand-in for the Unity engine's Cubemap: a six-sided environment texture, held by name only.
namespace UnityEngine
{
	public class Cubemap : Texture
	{
	}
}
