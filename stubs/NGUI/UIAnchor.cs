// Stand-in for NGUI's UIAnchor: keeps an object at a side of the screen as the camera sees it.
// Only the camera reference is kept; nothing is placed.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera = null;
}
