using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers the scene builders share: objects, components, blank art and the prefab holder.
/// They play the part of the editor's scene files; no logic of the game's own lives here.
/// </summary>
public static class B
{
	static GameObject prefabs;

	/// <summary>Called by each builder first: a new scene gets its own inactive prefab holder.</summary>
	public static void NewScene()
	{
		prefabs = null;
	}

	/// <summary>A new object, a root where parent is null.</summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>A new object at a world position.</summary>
	public static GameObject Obj(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>A prefab: an object under the scene's inactive holder, so it never wakes; its clones do.</summary>
	public static GameObject Prefab(string name)
	{
		if (prefabs == null) prefabs = Obj("Prefabs", null, false);
		return Obj(name, prefabs);
	}

	/// <summary>A blank placeholder for art and sound.</summary>
	public static Sprite Blank(string name = "blank")
	{
		return new Sprite { name = name };
	}

	public static Sprite[] Blanks(int count, string name = "blank")
	{
		Sprite[] s = new Sprite[count];
		for (int i = 0; i < count; i++) s[i] = Blank(name + i);
		return s;
	}

	public static AudioClip Clip(string name = "clip")
	{
		return new AudioClip { name = name };
	}

	public static AudioClip[] Clips(int count)
	{
		AudioClip[] c = new AudioClip[count];
		for (int i = 0; i < count; i++) c[i] = Clip("clip" + i);
		return c;
	}

	/// <summary>A UI Text child.</summary>
	public static GameObject Text(string name, GameObject parent, string text = "")
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<RectTransform>();
		go.AddComponent<Text>().text = text;
		return go;
	}

	/// <summary>A UI Image child.</summary>
	public static GameObject Image(string name, GameObject parent, Sprite sprite = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<RectTransform>();
		go.AddComponent<Image>().sprite = sprite ?? Blank(name);
		return go;
	}

	/// <summary>An object with a SpriteRenderer.</summary>
	public static GameObject SpriteObj(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<SpriteRenderer>().sprite = Blank(name);
		return go;
	}

	/// <summary>A box collider.</summary>
	public static Collider Box(GameObject go, Vector3 size, bool trigger)
	{
		Collider c = go.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>An AudioSource (no clip: there is no sound device).</summary>
	public static AudioSource Audio(GameObject go)
	{
		return go.AddComponent<AudioSource>();
	}
}
