// Stand-in for NGUI's NGUIMath: colour from hex, pivot offsets, and the bounds of the widgets under a transform.
using UnityEngine;

public static class NGUIMath
{
	public static Color HexToColor(uint val)
	{
		return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
	}

	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans, false);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
	{
		return CalculateRelativeWidgetBounds(trans, trans, considerInactive);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive = false)
	{
		if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
		bool found = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			foreach (Vector3 corner in w.worldCorners)
			{
				Vector3 v = relativeTo.InverseTransformPoint(corner);
				if (!found)
				{
					b = new Bounds(v, Vector3.zero);
					found = true;
				}
				else b.Encapsulate(v);
			}
		}
		return b;
	}
}
