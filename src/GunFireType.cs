/*
 * Two fire kinds; MACHINEGUN and Bullet alias BURST_SHOT, so all three equal 0.
 */
using UnityEngine;

public enum GunFireType
{
	BURST_SHOT,
	ONE_SHOT,
	MACHINEGUN = BURST_SHOT,
	Bullet = BURST_SHOT,
};
