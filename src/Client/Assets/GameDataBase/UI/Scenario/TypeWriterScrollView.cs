/*
 * Overrides scroll-view repositioning so each scrollable axis starts at the opposite end from
 * NGUI's default, which follows the content pivot.
 */
using UnityEngine;

public class TypewriterScrollView : UIScrollView
{
	public override void UpdatePosition()
	{
		if (!mIgnoreCallbacks)
		{
			mIgnoreCallbacks = true;
			mCalculatedBounds = false;

			Vector2 pivotOffset = NGUIMath.GetPivotOffset(contentPivot);
			float x = shouldMoveHorizontally ? 1f - pivotOffset.x : pivotOffset.x;
			// For a top-left pivot (0,1) with vertical scrolling, relativeY is 1, where the
			// default would be 0.
			float relativeY = shouldMoveVertically ? pivotOffset.y : 1 - pivotOffset.y;
			SetDragAmount(x, relativeY, false);
			mIgnoreCallbacks = false;
		}
	}
}
