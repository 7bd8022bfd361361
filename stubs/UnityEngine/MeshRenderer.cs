// Stand-in for the Unity engine's MeshRenderer: the renderer of a mesh.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
