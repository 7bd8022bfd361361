/*
 * Numbers message kinds from 0, with NONE at -1, MAX as count, and GMT_SHOW_BOSS aliasing
 * AIRCRAFTE.
 */
using UnityEngine;

public enum EGlobalMessageType
{
	NONE = -1,
	LEVEL,
	VICTORY,
	AIRCRAFTE,
	TURRET,
	SKIN,
	PILOTCARD,
	MAX,
	GMT_SHOW_BOSS = AIRCRAFTE,
}
