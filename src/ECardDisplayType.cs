/*
 * Lists three card display contexts, implicitly numbered 0, 1 and 2.
 */
using UnityEngine;

public enum ECardDisplayType
{
	ECDP_HOME,
	ECDP_PILOTUI,
	ECDP_ANI,
}
