// Stand-in for NGUI's UITable: lays its (active) children out in rows of `columns` (0: one row), each cell as large
// as the widgets under it plus padding, rows going down (or up), sorted as set, relative to its pivot.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Direction { Down, Up }

	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public int columns;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Start() { Reposition(); }

	protected virtual void LateUpdate()
	{
		if (mReposition) Reposition();
	}

	public List<Transform> GetChildList() { return UIGrid.ChildList(transform, hideInactive, (int)sorting, onCustomSort); }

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

		float sign = direction == Direction.Down ? -1f : 1f;
		float y = 0f, totalWidth = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < perRow && r * perRow + c < list.Count; ++c)
			{
				int i = r * perRow + c;
				Bounds b = cells[i];
				float top = direction == Direction.Down ? b.max.y : b.min.y;
				list[i].localPosition = new Vector3(x + padding.x - b.min.x, y + sign * padding.y - top, list[i].localPosition.z);
				x += colWidth[c];
			}
			totalWidth = Mathf.Max(totalWidth, x);
			y += sign * rowHeight[r];
		}

		if (list.Count > 0 && pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			Vector3 shift = new Vector3(totalWidth * po.x, direction == Direction.Down ? y * (1f - po.y) : y * po.y);
			foreach (Transform t in list) t.localPosition -= shift;
		}
		onReposition?.Invoke();
	}
}
