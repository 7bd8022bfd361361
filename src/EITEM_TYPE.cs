/*
 * Numbers the item kinds 0 to 2, with IT_MAX equal to their count of 3.
 */
using UnityEngine;

public enum EITEM_TYPE
{
    IT_GOLD,
    IT_MEDAL,
    IT_UPGRADE,
    IT_MAX
}
