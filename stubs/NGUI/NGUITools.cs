// Stand-in for NGUI's NGUITools: child creation, parent lookup, activation, layers, depths and widget colliders.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		return AddChild(parent, true);
	}

	/// <summary>
	/// undo is ignored in this stub, whereas NGUI registers the new object with the editor's undo.
	/// </summary>
	public static GameObject AddChild(GameObject parent, bool undo)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null) Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.SetParent(parent.transform, false);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	public static T AddWidget<T>(GameObject go, int depth = int.MaxValue) where T : UIWidget
	{
		T widget = AddChild(go).AddComponent<T>();
		widget.depth = depth == int.MaxValue ? CalculateNextDepth(go) : depth;
		widget.gameObject.name = typeof(T).Name;
		return widget;
	}

	public static UISprite AddSprite(GameObject go, INGUIAtlas atlas, string spriteName, int depth = int.MaxValue)
	{
		UISprite sprite = AddWidget<UISprite>(go, depth);
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
			depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T[] FindActive<T>() where T : Component
	{
		return Object.FindObjectsOfType<T>();
	}

	public static void SetActive(GameObject go, bool state, bool compatibilityMode = true)
	{
		if (go != null && go.activeSelf != state) go.SetActive(state);
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		for (int i = 0; i < go.transform.childCount; ++i) SetLayer(go.transform.GetChild(i).gameObject, layer);
	}

	// Takes the object out of its parent at once (so the parent's children no longer list it), then destroys it.
	public static void Destroy(Object obj)
	{
		if (obj is GameObject go) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyChildren(Transform t)
	{
		for (int i = t.childCount - 1; i >= 0; --i) Object.Destroy(t.GetChild(i).gameObject);
	}

	public static void AddWidgetCollider(GameObject go)
	{
		// This stub always adds a 2D collider, whereas NGUI adds a 3D BoxCollider unless its
		// UICamera uses 2D physics.
		if (go.GetComponent<BoxCollider2D>() == null) go.AddComponent<BoxCollider2D>();
		UpdateWidgetCollider(go);
	}

	public static void UpdateWidgetCollider(GameObject go)
	{
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) w.ResizeCollider();
	}
}
