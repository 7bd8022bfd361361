// Builds what the engine's scene and prefab files would hold (see Scenes and Views).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Sets up a scene's objects: one root object per script the scene holds, and for each script's
// empty public field what the scene file would have put there: a serialized value is never null
// (an empty string, list or array, a new [Serializable] object); a reference to an object or
// component is a blank child object with that component. A screen or manager is one shared object of its
// type (screens start hidden), so the references between them meet; a widget or engine
// component is a child of its own per field.
// A screen of MainUI's that it makes from the prefab of its name stays unset.
// A prefab's builder puts its scripts on the prefab's root, and leaves the references to the
// scene's managers and screens unset, as a prefab file can't hold them.
public sealed class SceneBuilder
{
	const int MaxDepth = 3;
	readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
	readonly Queue<KeyValuePair<Component, int>> toWire = new Queue<KeyValuePair<Component, int>>();
	readonly GameObject prefab;

	public SceneBuilder()
	{
	}

	public SceneBuilder(GameObject prefab)
	{
		this.prefab = prefab;
	}

	public Component Add(Type type)
	{
		Component component = (prefab ?? new GameObject(type.Name)).AddComponent(type);
		shared[type] = component;
		toWire.Enqueue(new KeyValuePair<Component, int>(component, 0));
		return component;
	}

	public Component Get(Type type)
	{
		return shared[type];
	}

	public Component AddChild(Component owner, Type type, string name)
	{
		Component component = Child(owner, name).gameObject.AddComponent(type);
		toWire.Enqueue(new KeyValuePair<Component, int>(component, 1));
		return component;
	}

	public void Wire()
	{
		while (toWire.Count > 0)
		{
			KeyValuePair<Component, int> next = toWire.Dequeue();
			if (next.Value < MaxDepth)
				WireFields(next.Key, next.Value);
		}
	}

	void WireFields(Component owner, int depth)
	{
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type type = field.FieldType;
			if (field.IsInitOnly || field.DeclaringType.Assembly == typeof(GameObject).Assembly)
				continue;
			object value = field.GetValue(owner);
			if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null)
				continue;
			// The screens that MainUI makes from their prefab are not in the scene.
			if (owner is MainUI && Resources.Load(type.Name) is GameObject made && made.GetComponent(type) != null)
				continue;
			if (type == typeof(string))
				field.SetValue(owner, string.Empty);
			else if (type.IsArray)
				field.SetValue(owner, Array.CreateInstance(type.GetElementType(), 0));
			else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				field.SetValue(owner, Activator.CreateInstance(type));
			else if (!typeof(UnityEngine.Object).IsAssignableFrom(type) && (type.IsDefined(typeof(SerializableAttribute), false) || type == typeof(GUIStyle)) && type.IsClass && !type.IsAbstract)
				field.SetValue(owner, Activator.CreateInstance(type, true));
			else if (type == typeof(GameObject))
				field.SetValue(owner, Child(owner, field.Name).gameObject);
			else if (type == typeof(Transform))
				field.SetValue(owner, Child(owner, field.Name));
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				field.SetValue(owner, IsWidget(type) ? Widget(owner, field.Name, type) : Shared(owner, type, depth));
		}
	}

	// A widget that takes taps has the collider through which NGUI finds it; a sprite or a
	// label draws from the scene's one blank atlas or font (the art is not here).
	Component Widget(Component owner, string name, Type type)
	{
		GameObject child = Child(owner, name).gameObject;
		if (type.Name.Contains("Button") || type == typeof(UIInput) || type == typeof(UICheckbox) || type == typeof(UISlider) || type == typeof(UIScrollBar))
			child.AddComponent<BoxCollider>();
		Component widget = child.AddComponent(type);
		if (widget is UISprite)
			((UISprite)widget).atlas = (UIAtlas)Shared(owner, typeof(UIAtlas), MaxDepth);
		else if (widget is UILabel)
			((UILabel)widget).font = (UIFont)Shared(owner, typeof(UIFont), MaxDepth);
		// A scroll bar's or input's own sprites and label; a scroll bar's take drags.
		foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (typeof(UIWidget).IsAssignableFrom(field.FieldType) && field.GetValue(widget) == null)
			{
				Component part = Widget(widget, field.Name, field.FieldType);
				if (widget is UIScrollBar)
					part.gameObject.AddComponent<BoxCollider>();
				field.SetValue(widget, part);
			}
		return widget;
	}

	Component Shared(Component owner, Type type, int depth)
	{
		Component component;
		if (shared.TryGetValue(type, out component))
			return component;
		if (prefab != null && Scenes.InScene(type))
			return null;
		Transform child = Child(owner, type.Name);
		child.gameObject.SetActive(false);
		component = child.gameObject.AddComponent(type);
		shared[type] = component;
		toWire.Enqueue(new KeyValuePair<Component, int>(component, depth + 1));
		return component;
	}

	// A blank child object named name under owner.
	public static Transform Child(Component owner, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = owner.transform;
		return child.transform;
	}

	// The engine's own components and NGUI's widgets, tweens and panels.
	public static bool IsWidget(Type type)
	{
		return type.Assembly == typeof(GameObject).Assembly || type.Name.StartsWith("UI") || type.Name.StartsWith("Tween") || type.Name.StartsWith("Spring");
	}
}
