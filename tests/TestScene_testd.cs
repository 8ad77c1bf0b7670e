using System;
using UnityEngine;

// The objects a scene file holds for these tests, by the names the game's code finds them under.
static class TestScene_testd
{
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name);
		if (parent != null)
			child.transform.SetParent(parent.transform);
		foreach (Type component in components)
			child.AddComponent(component);
		return child;
	}
}
