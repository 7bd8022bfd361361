// Stand-in for the Unity engine's RenderSettings: the scene's render settings, kept as set.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}
}
