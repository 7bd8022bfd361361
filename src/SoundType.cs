/*
 * Two sound categories: Effect at 0 and BGM at 1.
 */
using UnityEngine;

public enum SoundType
{
	Effect,
	BGM,
};
