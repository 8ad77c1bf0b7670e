// Stand-in for NGUI's UIScrollView: moves its content inside its panel's clip region. The position is kept as the
// transform's local position against the panel's clip offset; ResetPosition, SetDragAmount, MoveRelative and Scroll
// move it, and its vertical scroll bar follows it and drives it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	public float scrollWheelFactor = 0.25f;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public UIProgressBar verticalScrollBar;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected Bounds mBounds;
	protected bool mCalculatedBounds;
	protected bool mIgnoreCallbacks;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				if (mTrans == null) mTrans = transform;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal; } }

	public bool canMoveVertically { get { return movement == Movement.Vertical; } }

	public virtual bool shouldMoveHorizontally { get { return canMoveHorizontally && bounds.size.x > panel.GetViewSize().x; } }

	public virtual bool shouldMoveVertically { get { return canMoveVertically && bounds.size.y > panel.GetViewSize().y; } }

	protected virtual void Start()
	{
		// Only a vertical scroll bar is wired here, whereas NGUI's version also drives a
		// horizontal one.
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, UpdatePosition);
	}

	public void InvalidateBounds() { mCalculatedBounds = false; }

	public void ResetPosition()
	{
		// There is no active check here, whereas NGUI's version skips an inactive scroll view.
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	// x, y in 0..1: how far the view has travelled over the content, left to right and top to bottom.
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (panel == null) return;
		if (mTrans == null) mTrans = transform;
		mCalculatedBounds = false;
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = mPanel.finalClipRegion;
		Vector2 view = mPanel.GetViewSize();
		float ox = Mathf.Lerp(b.min.x + view.x * 0.5f, b.max.x - view.x * 0.5f, x);
		float oy = Mathf.Lerp(b.max.y - view.y * 0.5f, b.min.y + view.y * 0.5f, y);
		Vector3 offset = new Vector3(canMoveHorizontally ? clip.x - ox : 0f, canMoveVertically ? clip.y - oy : 0f);
		if (!updateScrollbars) MoveRelative(offset);
		else UpdateScrollbars();
	}

	public virtual void MoveRelative(Vector3 relative)
	{
		if (mTrans == null) mTrans = transform;
		mTrans.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		mPanel.clipOffset = co;
		UpdateScrollbars();
	}

	public void Scroll(float delta)
	{
		if (!enabled || delta == 0f) return;
		Vector2 view = panel.GetViewSize();
		// The content moves at once here, whereas NGUI's version adds the wheel delta to a
		// momentum spent over later frames.
		float step = delta * scrollWheelFactor;
		MoveRelative(new Vector3(canMoveHorizontally ? step * view.x : 0f, canMoveVertically ? -step * view.y : 0f));
		if (restrictWithinPanel) RestrictWithinBounds();
	}

	public void RestrictWithinBounds()
	{
		Bounds b = bounds;
		Vector4 clip = panel.finalClipRegion;
		Vector2 view = mPanel.GetViewSize();
		Vector3 offset = Vector3.zero;
		if (canMoveHorizontally) offset.x = Overflow(b.min.x, b.max.x, clip.x - view.x * 0.5f, clip.x + view.x * 0.5f);
		if (canMoveVertically) offset.y = Overflow(b.min.y, b.max.y, clip.y - view.y * 0.5f, clip.y + view.y * 0.5f);
		// The content moves at once here, whereas NGUI's version can instead spring it back.
		if (offset != Vector3.zero) MoveRelative(offset);
	}

	static float Overflow(float min, float max, float viewMin, float viewMax)
	{
		if (max - min <= viewMax - viewMin) return viewMax - max;
		if (min > viewMin) return viewMin - min;
		return max < viewMax ? viewMax - max : 0f;
	}

	public virtual void UpdatePosition()
	{
		if (mIgnoreCallbacks || verticalScrollBar == null) return;
		mIgnoreCallbacks = true;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, verticalScrollBar.value, false);
		mIgnoreCallbacks = false;
	}

	public void UpdateScrollbars()
	{
		if (mIgnoreCallbacks || panel == null) return;
		Bounds b = bounds;
		Vector4 clip = mPanel.finalClipRegion;
		Vector2 view = mPanel.GetViewSize();
		mIgnoreCallbacks = true;
		// Only the vertical bar's value is set here, whereas NGUI also sizes a UIScrollBar's thumb
		// and updates a horizontal bar.
		if (verticalScrollBar != null && b.size.y > view.y) verticalScrollBar.value = (b.max.y - clip.y - view.y * 0.5f) / (b.size.y - view.y);
		mIgnoreCallbacks = false;
	}
}
