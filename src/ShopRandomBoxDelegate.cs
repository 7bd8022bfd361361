/*
 * Base class with an overridable, empty purchase-button callback that receives the row.
 */
using UnityEngine;

public class ShopRandomBoxDelegate : MonoBehaviour
{
	public virtual void OnPushPurchaseButton(ShopRandomBoxListItem item)
	{
	}
}
