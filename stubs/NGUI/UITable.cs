// Stand-in for NGUI's UITable: lays its (active) children out top-down in rows of `columns` (0: one row), each cell
// as large as the widgets under it plus padding, sorted as set, relative to its pivot.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	/// <summary>
	/// NGUI's UITable also sorts Horizontal and Vertical; this stub has only these three, and
	/// Alphabetic here compares names ordinally rather than with string.Compare.
	/// </summary>
	public enum Sorting { None, Alphabetic, Custom }

	public int columns;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	/// <summary>
	/// NGUI's UITable switches itself off after this layout and after each LateUpdate; this stub
	/// stays enabled.
	/// </summary>
	protected virtual void Start() { Reposition(); }

	protected virtual void LateUpdate()
	{
		if (mReposition) Reposition();
	}

	public List<Transform> GetChildList()
	{
		List<Transform> list = UIGrid.ChildList(transform, hideInactive);
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int perRow = columns > 0 ? columns : Mathf.Max(1, list.Count);
		int rows = (list.Count + perRow - 1) / perRow;
		Bounds[] cells = new Bounds[list.Count];
		float[] colWidth = new float[perRow];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < list.Count; ++i)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i], !hideInactive);
			b = new Bounds(Vector3.Scale(b.center, list[i].localScale), Vector3.Scale(b.size, list[i].localScale));
			cells[i] = b;
			colWidth[i % perRow] = Mathf.Max(colWidth[i % perRow], b.size.x + padding.x * 2f);
			rowHeight[i / perRow] = Mathf.Max(rowHeight[i / perRow], b.size.y + padding.y * 2f);
		}

		float y = 0f, width = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < perRow && r * perRow + c < list.Count; ++c)
			{
				Bounds b = cells[r * perRow + c];
				Transform t = list[r * perRow + c];
				t.localPosition = new Vector3(x + padding.x - b.min.x, y - padding.y - b.max.y, t.localPosition.z);
				x += colWidth[c];
			}
			width = Mathf.Max(width, x);
			y -= rowHeight[r];
		}
		if (list.Count == 0 || pivot == UIWidget.Pivot.TopLeft) return;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		Vector3 shift = new Vector3(width * po.x, y * (1f - po.y));
		foreach (Transform t in list) t.localPosition -= shift;
	}
}
