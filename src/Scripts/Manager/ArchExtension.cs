/*
 * Wraps AcGameObject lookups as extension methods on GameObject and Component, passing every
 * argument straight through, and adds a helper that removes a list's last item.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AcGameObject 찾기를 GameObject/Transform 확장으로 쓴다.
/// </summary>
public static class ArchExtension
{
	public static class Console
	{
	}

	public static GameObject FindChild(this GameObject go, string name)
	{
		return AcGameObject.FindChild(go, name);
	}

	public static T FindComponent<T>(this Component component, string name) where T : Component
	{
		return AcGameObject.FindComponent<T>(component, name);
	}

	public static T FindComponent<T>(this GameObject go, string name) where T : Component
	{
		return AcGameObject.FindComponent<T>(go, name);
	}

	public static void FindComponent<T>(this GameObject go, string name, out T comp) where T : Component
	{
		AcGameObject.FindComponent(go, name, out comp);
	}

	/// <summary>
	/// isWarning defaults to true here and is passed on unchanged.
	/// </summary>
	public static void FindComponent<T>(this GameObject go, string name, ref T comp, bool isWarning = true) where T : Component
	{
		AcGameObject.FindComponent(go, name, ref comp, isWarning);
	}

	public static void FindComponent<T>(this GameObject go, out T comp, bool inChildren) where T : Component
	{
		AcGameObject.FindComponent(go, out comp, inChildren);
	}

	public static void FindComponentsInchild<T>(this GameObject go, out List<T> list) where T : Component
	{
		AcGameObject.FindComponentsInchild(go, out list);
	}

	public static void RemoveLastItem<T>(this List<T> list)
	{
		// The list must hold at least one item; on an empty list the index is -1 and RemoveAt
		// throws ArgumentOutOfRangeException.
		list.RemoveAt(list.Count - 1);
	}
}
