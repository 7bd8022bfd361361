// Stand-in for the Unity engine's GUIStyle: how GUI text would look; a headless run draws
// nothing, so a style is only passed along.
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name { get; set; } = "";
	}
}
