// Stand-in for the Unity engine's SerializeField: a non-public field of a script that a scene or
// prefab keeps, so Instantiate copies it as it copies public fields.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
