// Stand-in for the Unity engine's ScriptableObject: a data asset that is not on a GameObject.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
