/*
 * Numbers output kinds IN, OUT and INOUT 0 to 2; Global and GMMSG_ALARM alias INOUT.
 */
using UnityEngine;

public enum EGlobalMessageOutputType
{
	IN,
	OUT,
	INOUT,
	MAX,
	Global = INOUT,
	GMMSG_ALARM = INOUT,
}
