// Enums used by the GameManager parts.

/// <summary>
/// Gear cost mode of the developer gear cost panel. GC_NONE hides the gear cost log.
/// </summary>
public enum EGearCost
{
	GC_NONE = 0,
}

/// <summary>
/// How a received pilot card changed. Sent as ReceviedPilotCardInfo.IsNewPCard.
/// </summary>
public enum EPilotCardChangeType
{
	NEW = 1,
}

/// <summary>
/// In-game tutorial numbers, as InGameTutorialSceneFrame's InGameTutorialIndex holds them.
/// </summary>
public enum ETutorialIndex
{
	Fourth = 4,
}

/// <summary>
/// Tutorial sequence values sent with SendTutorialNum. READY is the first step of a track, and
/// PERFECT_TUTORIAL_END is the step reported after the last first-time step (122, 7).
/// </summary>
public enum ETutorialStepIndex
{
	READY = 1,
	PERFECT_TUTORIAL_END = 7,
}
