// Stand-in for NGUI's NGUITools: helpers to add and remove UI objects and to search upwards.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// A copy of prefab under parent, at its origin with no rotation and unit scale, on its layer.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (go == null || parent == null)
			return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>
	/// Destroys obj; a game object leaves its parent at once, so its siblings can be counted and
	/// laid out again in the same frame.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null)
			return;
		GameObject go = obj as GameObject;
		if (go != null)
			go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>
	/// The first T on go or one of its parents, or null.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
			return null;
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			Transform t = go.transform.parent;
			while (t != null && comp == null)
			{
				comp = t.gameObject.GetComponent<T>();
				t = t.parent;
			}
		}
		return comp;
	}
}
