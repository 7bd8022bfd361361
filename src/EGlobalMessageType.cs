using UnityEngine;

public enum EGlobalMessageType
{
	/// <summary>
	/// Kinds of global message; MAX must stay the last value.
	/// </summary>
	LEVEL,
	VICTORY,
	AIRCRAFTE,
	TURRET,
	SKIN,
	PILOTCARD,
	MAX,
}
