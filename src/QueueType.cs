/// <summary>
/// Back button ids of the notice popups (BackButtonManager.Register takes an int).
/// </summary>
public static class QueueType
{
	public const int EventNoticeUI = 2;
	public const int HelpPopupUI = 12;		// GameModeHelpPopupUI
}
