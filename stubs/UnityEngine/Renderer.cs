// Stand-in for the Unity engine's Renderer: what a drawn object holds (its materials); nothing is
// drawn. As in the engine, reading material gives this renderer its own copy of the shared one.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_SharedMaterial;
		bool m_OwnsMaterial;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set
			{
				m_SharedMaterial = value;
				m_OwnsMaterial = false;
			}
		}

		public Material material
		{
			get
			{
				if (!m_OwnsMaterial)
				{
					m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material(Shader.Find("Diffuse"));
					m_OwnsMaterial = true;
				}
				return m_SharedMaterial;
			}
			set
			{
				m_SharedMaterial = value;
				m_OwnsMaterial = true;
			}
		}
	}
}
