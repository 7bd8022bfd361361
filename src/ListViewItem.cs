/*
 * Base component whose empty virtual OnClick subclasses override.
 */
using UnityEngine;


public class ListViewItem : MonoBehaviour
{
	public virtual void OnClick()
	{
	
	}
}
