// Stand-in for NGUI's UIButtonMessage: when its object gets the trigger event (OnClick by
// default), it sends functionName to the target object (its own object when none is set),
// with its own object as the argument, or to the target and all its children.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	void OnHover(bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
			Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
			Send();
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
			Send();
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
			Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName))
			return;
		GameObject to = (target != null) ? target : gameObject;

		if (includeChildren)
		{
			Transform[] transforms = to.GetComponentsInChildren<Transform>();
			for (int i = 0; i < transforms.Length; ++i)
				transforms[i].gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
