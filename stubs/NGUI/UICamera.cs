// Stand-in for NGUI's UICamera: the component on a UI camera that turns touches into OnClick
// and similar messages. The host sends those messages itself, so nothing is raycast here.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
