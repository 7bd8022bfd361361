/// <summary>
/// Lists of DataTable.m_mapPurchaseShop, also PurchasePopupUI.State (0 fuel, 1 gold, 2 medals);
/// the same numbers as EPATternItemType.
/// </summary>
public enum ShopItemIndex
{
	FUEL_INNER_ITEMLIST = 0,
	GOLD_INNER_ITEMLIST = 1,
	MEDAL_OUTTER_ITEMLIST = 2,
}
