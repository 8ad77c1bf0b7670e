// Stand-in for NGUI's UIGrid: lays its (active) children out in cells of cellWidth x cellHeight, maxPerLine to a
// row (0: one row), relative to its pivot.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;

	protected bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (mReposition) Reposition();
	}

	public List<Transform> GetChildList() { return ChildList(transform, hideInactive); }

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	internal static List<Transform> ChildList(Transform parent, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform t = parent.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int rows = 0, column = 0, widest = 0;
		foreach (Transform t in list)
		{
			// Cells always fill left to right here, whereas NGUI's grid can also arrange
			// vertically and sort its children.
			t.localPosition = new Vector3(cellWidth * column, -cellHeight * rows, t.localPosition.z);
			widest = Mathf.Max(widest, column);
			if (++column >= maxPerLine && maxPerLine > 0)
			{
				column = 0;
				++rows;
			}
		}
		if (list.Count == 0 || pivot == UIWidget.Pivot.TopLeft) return;
		int lastRow = column == 0 ? rows - 1 : rows;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		Vector3 shift = new Vector3(widest * cellWidth * po.x, lastRow * cellHeight * (po.y - 1f));
		foreach (Transform t in list) t.localPosition -= shift;
	}
}
