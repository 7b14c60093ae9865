// The host's building blocks for scenes made in code: objects, colliders, prefabs and a filler that does what
// the editor's inspector would: every unset widget/Component/GameObject field of a component gets a fresh
// object of its type (a child named after the field), strings and arrays get empty values as the engine's
// loader gives them, and plain [Serializable] data gets an instance.
using System;
using System.Reflection;
using UnityEngine;

public static class Make
{
	static readonly Assembly game = typeof(UIControl).Assembly;

	// A new object under parent (or a root), with the parent's layer.
	public static GameObject Go(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Go(string name, Transform parent, int layer)
	{
		GameObject go = Go(name, parent);
		go.layer = layer;
		return go;
	}

	// A new child carrying T, filled.
	public static T Add<T>(string name, Transform parent, params string[] skip) where T : Component
	{
		return Fill(Go(name, parent).AddComponent<T>(), skip);
	}

	// An object that is an asset from the start (no messages, not in the scene): a prefab's root.
	public static GameObject Prefab(string name, int layer = 0)
	{
		GameObject go = Engine.Prefab(new GameObject(name));
		go.layer = layer;
		return go;
	}

	// A tween that waits, switched off, for the game to play it.
	public static T Tween<T>(GameObject go) where T : UITweener
	{
		T t = go.AddComponent<T>();
		t.enabled = false;
		return t;
	}

	public static BoxCollider Box(GameObject go, int layer, Vector3 size, bool trigger, float cy = 0f)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		go.layer = layer;
		box.size = size;
		box.center = new Vector3(0f, cy, 0f);
		box.isTrigger = trigger;
		return box;
	}

	public static Texture Tex(string name)
	{
		Texture t = new Texture();
		t.name = name;
		return t;
	}

	public static AudioClip Clip(string name)
	{
		AudioClip c = new AudioClip();
		c.name = name;
		return c;
	}

	public static T Fill<T>(T c, params string[] skip) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.DeclaringType.Assembly != game || Array.IndexOf(skip, f.Name) >= 0 || f.IsDefined(typeof(HideInInspector), true) || f.GetValue(c) != null)
			{
				continue;
			}
			Type t = f.FieldType;
			if (t == typeof(GameObject))
			{
				f.SetValue(c, Go(f.Name, c.transform));
			}
			else if (typeof(Component).IsAssignableFrom(t) && t.Assembly != game)
			{
				GameObject child = Go(f.Name, c.transform);
				if (t == typeof(Transform))
				{
					f.SetValue(c, child.transform);
					continue;
				}
				Component made = child.AddComponent(t == typeof(UITweener) ? typeof(TweenScale) : t == typeof(UIWidget) ? typeof(UISprite) : t == typeof(Collider) ? typeof(BoxCollider) : t);
				if (made is UITweener tweener)
				{
					tweener.enabled = false;
				}
				f.SetValue(c, made);
			}
			else
			{
				object v = Data(t);
				if (v != null)
				{
					f.SetValue(c, v);
				}
			}
		}
		return c;
	}

	// What the engine's loader gives a serialized field that the inspector left alone.
	static object Data(Type t)
	{
		if (t == typeof(string))
		{
			return "";
		}
		if (t.IsArray)
		{
			return Array.CreateInstance(t.GetElementType(), 0);
		}
		if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
		{
			object o = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(o) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray))
				{
					f.SetValue(o, Data(f.FieldType));
				}
			}
			return o;
		}
		return null;
	}
}
