// Stand-in for the Unity engine's Behaviour: a component that can be enabled and disabled;
// toggling a script calls its OnEnable/OnDisable (when its object is active).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (m_GameObject != null)
					Engine.RefreshState(this);
			}
		}
	}
}
