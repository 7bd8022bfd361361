using UnityEngine;

public enum SoundType
{
	/// <summary>
	/// Categories of sound.
	/// </summary>
	EFFECT,
	BGM,
};
