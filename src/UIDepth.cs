/// <summary>
/// Back button ids of the purchase popups (BackButtonManager.Register takes an int).
/// </summary>
public static class UIDepth
{
	public const int PLAYER_INFO = 4;		// PurchasePlayerLevelInfoPopup
	public const int ITEM_SHOP = 5;			// PurchasePopupUI
}
