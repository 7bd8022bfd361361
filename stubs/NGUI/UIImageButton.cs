// Stand-in for NGUI's UIImageButton: a button that swaps its sprite by state. The code only
// finds it and reaches its object, so it holds nothing here.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
