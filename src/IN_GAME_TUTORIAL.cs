/// <summary>
/// In-game tutorial indices by what they teach; the index is InGameEventFrame.InGameTutorialIndex.
/// </summary>
public enum IN_GAME_TUTORIAL
{
	USE_SPECIAL_MISSILE = 4,	// InGameTutorialFrame_4
}
