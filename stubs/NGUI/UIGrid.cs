// Stand-in for NGUI's UIGrid: lays its (active) children out in cells of cellWidth x cellHeight, maxPerLine to a
// line, sorted as set, relative to its pivot.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical }

	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (mReposition) Reposition();
	}

	public List<Transform> GetChildList() { return ChildList(transform, hideInactive, (int)sorting, onCustomSort); }

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	internal static List<Transform> ChildList(Transform parent, bool hideInactive, int sorting, System.Comparison<Transform> custom)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == (int)Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == (int)Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == (int)Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		else if (sorting == (int)Sorting.Custom && custom != null) list.Sort(custom);
		return list;
	}

	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int lines = 0, inLine = 0, longest = 0;
		foreach (Transform t in list)
		{
			float along = inLine, across = lines;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * along, -cellHeight * across, t.localPosition.z)
				: new Vector3(cellWidth * across, -cellHeight * along, t.localPosition.z);
			longest = Mathf.Max(longest, inLine);
			if (++inLine >= maxPerLine && maxPerLine > 0)
			{
				inLine = 0;
				++lines;
			}
		}
		if (list.Count > 0 && pivot != UIWidget.Pivot.TopLeft)
		{
			int lastLine = inLine == 0 ? lines - 1 : lines;
			float spanX = (arrangement == Arrangement.Horizontal ? longest : lastLine) * cellWidth;
			float spanY = (arrangement == Arrangement.Horizontal ? lastLine : longest) * cellHeight;
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			Vector3 shift = new Vector3(spanX * po.x, spanY * (po.y - 1f));
			foreach (Transform t in list) t.localPosition -= shift;
		}
		onReposition?.Invoke();
	}
}
