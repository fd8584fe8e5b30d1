/*
 * Helpers that the level builders call again and again. They make a named object at a world
 * position under an optional parent, give an object a box collider of a set size, which is solid
 * unless trigger is set, make a button with a 1 by 1 by 0.1 box and its type, and make a named
 * empty clip.
 */
using UnityEngine;

/// <summary>
/// What building a level takes again and again: placed objects, boxes, buttons and clips.
/// </summary>
public static class Scene
{
	public static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.position = position;
		o.transform.parent = parent;
		return o;
	}

	public static BoxCollider Box(GameObject o, Vector3 size, bool trigger = false)
	{
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	public static UIButtonTests Button(string name, UIButtonTests.UIButtonType type, Vector3 position, Transform parent = null)
	{
		GameObject o = Make(name, position, parent);
		Box(o, new Vector3(1, 1, 0.1f));
		UIButtonTests button = o.AddComponent<UIButtonTests>();
		button.button = type;
		return button;
	}

	public static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
