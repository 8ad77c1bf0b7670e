/*
 * Finds child objects by name and the components on them, logging a warning through AcLogger on a
 * miss unless the caller turns it off. FindTransform tries Transform.Find on a node first, then
 * searches its children depth-first. The ref and out overloads wrap the returning versions, and
 * each keeps its own defaults for warnings and inactive objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 이름(또는 경로)으로 하위 오브젝트와 컴포넌트를 찾는다.
/// </summary>
public static class AcGameObject
{
	/// <summary>
	/// At each level Transform.Find runs first, so a direct child or relative path match beats a
	/// deeper one. The first child's whole subtree is searched before the second child.
	/// </summary>
	private static Transform FindTransform(Transform root, string name)
	{
		if (root == null || string.IsNullOrEmpty(name))
			return null;

		// Transform.Find takes a plain name or a path such as "A/B", and it also finds inactive
		// children.
		Transform found = root.Find(name);
		if (found != null)
			return found;

		// Recurses with each child as the new root, so a path can also match from deeper nodes.
		for (int i = 0; i < root.childCount; ++i)
		{
			found = FindTransform(root.GetChild(i), name);
			if (found != null)
				return found;
		}
		return null;
	}

	private static void Warn(GameObject go, string name, System.Type type)
	{
		AcLogger.LogWarning("[AcGameObject] {0} not found: {1}/{2}", type.Name, go == null ? "null" : go.name, name);
	}

	public static GameObject FindChild(GameObject go, string name)
	{
		// When nothing below matches, the object itself counts if its own name equals the name. A
		// null object gives null.
		Transform found = go == null ? null : FindTransform(go.transform, name) ?? (go.name == name ? go.transform : null);
		return found == null ? null : found.gameObject;
	}

	public static GameObject FindChild(Component component, string name)
	{
		return component == null ? null : FindChild(component.gameObject, name);
	}

	/// <summary>
	/// Leaves out the object itself and appends without clearing, so repeated calls add up. A null
	/// list is created even when go is null.
	/// </summary>
	public static void FindChilds(GameObject go, string name, ref List<GameObject> list, bool includeInactive = true)
	{
		if (list == null)
			list = new List<GameObject>();
		if (go == null)
			return;
		foreach (Transform tr in go.GetComponentsInChildren<Transform>(includeInactive))
		{
			if (tr != go.transform && tr.name == name)
				list.Add(tr.gameObject);
		}
	}

	/// <summary>
	/// Starts from a fresh list, with inactive objects included.
	/// </summary>
	public static void FindChilds(GameObject go, string name, out List<GameObject> list)
	{
		list = new List<GameObject>();
		FindChilds(go, name, ref list);
	}

	/// <summary>
	/// Returns null and warns if the child is missing or lacks T. The match can be go itself,
	/// through FindChild.
	/// </summary>
	public static T FindComponent<T>(GameObject go, string name, bool isWarning = true) where T : Component
	{
		GameObject child = FindChild(go, name);
		T comp = child == null ? null : child.GetComponent<T>();
		if (comp == null && isWarning)
			Warn(go, name, typeof(T));
		return comp;
	}

	public static T FindComponent<T>(Component component, string name, bool isWarning = true) where T : Component
	{
		return FindComponent<T>(component == null ? null : component.gameObject, name, isWarning);
	}

	public static void FindComponent<T>(GameObject go, string name, ref T comp, bool isWarning = true, bool isShowLog = true) where T : Component
	{
		// Warns only when both isWarning and isShowLog are true.
		comp = FindComponent<T>(go, name, isWarning && isShowLog);
	}

	public static void FindComponent<T>(GameObject go, string name, out T comp, bool isWarning = true) where T : Component
	{
		comp = FindComponent<T>(go, name, isWarning);
	}

	public static void FindComponent<T>(GameObject go, ref T comp, bool inChildren = false, bool isWarning = true) where T : Component
	{
		// With inChildren, the search covers go itself and its descendants, inactive ones
		// included; without it, only go.
		comp = go == null ? null : (inChildren ? go.GetComponentInChildren<T>(true) : go.GetComponent<T>());
		if (comp == null && isWarning)
			Warn(go, string.Empty, typeof(T));
	}

	public static void FindComponent<T>(GameObject go, out T comp, bool inChildren = false) where T : Component
	{
		comp = null;
		// Always warns on a miss, since isWarning keeps its default.
		FindComponent(go, ref comp, inChildren);
	}

	public static void FindComponentInChild<T>(GameObject go, ref T comp, bool optional = false, bool includeInactive = true) where T : Component
	{
		// The search includes go itself; optional only turns off the warning.
		comp = go == null ? null : go.GetComponentInChildren<T>(includeInactive);
		if (comp == null && !optional)
			Warn(go, string.Empty, typeof(T));
	}

	public static void FindComponentInChild<T>(GameObject go, out T comp, bool optional = false) where T : Component
	{
		comp = null;
		FindComponentInChild(go, ref comp, optional);
	}

	public static void FindComponentsInchild<T>(GameObject go, ref List<T> list, bool includeInactive = true) where T : Component
	{
		if (list == null)
			list = new List<T>();
		// Unlike FindChilds, this clears the list before filling it, so it holds only this call's
		// results.
		list.Clear();
		if (go != null)
			list.AddRange(go.GetComponentsInChildren<T>(includeInactive));
	}

	public static void FindComponentsInchild<T>(GameObject go, out List<T> list) where T : Component
	{
		list = new List<T>();
		FindComponentsInchild(go, ref list);
	}
}
