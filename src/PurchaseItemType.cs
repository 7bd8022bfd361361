using UnityEngine;

// 인게임, 상점 IAP 구매 아이템 형식
public enum PurchaseItemType
{
    /// <summary>
    /// Kinds of item bought in the game or in the shop.
    /// </summary>
    Fuel,
    Gold,
    Medal,
};
