// Stand-in for the Unity engine's Animator: the state machine's parameters and speed, kept as
// set; no states run.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

		public float speed { get; set; } = 1f;

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
	}
}
