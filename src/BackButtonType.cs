/// <summary>
/// Back button ids (BackButtonManager.Register takes an int); each is the case of
/// BackButtonManager.Back that closes that screen.
/// </summary>
public static class BackButtonType
{
	public const int DIALOG = 3;				// OfferPackagePopup
	public const int FIGHTER_EQUIPMENT_UI = 16;
}
