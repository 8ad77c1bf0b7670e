// Stand-in for NGUI's UIWrapContent: a few children standing for a long list. They sit itemSize apart along the
// scroll view's movement; when one leaves the panel's view it moves to the other end (within minIndex..maxIndex),
// and onInitializeItem tells the game which list index it now shows.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex;
	public int maxIndex;
	public bool hideInactive;
	public OnInitializeItem onInitializeItem;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected UIScrollView mScroll;
	protected bool mHorizontal;
	protected bool mFirstTime = true;
	protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		// NGUI assigns onClipMove, replacing any other handler; this stub adds OnMove alongside
		// them.
		if (mPanel != null) mPanel.onClipMove += OnMove;
		mFirstTime = false;
	}

	protected virtual void OnMove(UIPanel panel) { WrapContent(); }

	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
	}

	public void SortAlphabetically()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		// Ordinal here; NGUI sorts by name with string.Compare, which can order mixed-case names
		// differently.
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i)
		{
			Transform t = mTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeInHierarchy) mChildren.Add(t);
		}
	}

	protected bool CacheScrollView()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		// NGUI's UIWrapContent gives up on movements other than Horizontal and Vertical; this stub
		// lays out every non-horizontal movement vertically.
		mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	protected virtual void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	public virtual void WrapContent()
	{
		if (mScroll == null || mChildren.Count == 0) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		for (int i = 0; i < 4; ++i) corners[i] = mTrans.InverseTransformPoint(corners[i]);
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		bool allWithinRange = true;

		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			Vector3 pos = t.localPosition;
			float distance = mHorizontal ? pos.x - center.x : pos.y - center.y;
			if (distance < -extents || distance > extents)
			{
				float shift = distance < 0f ? extents * 2f : -extents * 2f;
				if (mHorizontal) pos.x += shift;
				else pos.y += shift;
				int realIndex = mHorizontal ? Mathf.RoundToInt(pos.x / itemSize) : Mathf.RoundToInt(pos.y / itemSize);
				if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
				{
					t.localPosition = pos;
					UpdateItem(t, i);
				}
				else allWithinRange = false;
			}
			else if (mFirstTime) UpdateItem(t, i);

			if (cullContent)
			{
				float d = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
				float half = mHorizontal ? (corners[2].x - corners[0].x) * 0.5f : (corners[2].y - corners[0].y) * 0.5f;
				if (!UICamera.IsPressed(t.gameObject)) NGUITools.SetActive(t.gameObject, Mathf.Abs(d) < half + itemSize, false);
			}
		}
		mScroll.restrictWithinPanel = !allWithinRange;
		mScroll.InvalidateBounds();
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / itemSize);
		onInitializeItem(item.gameObject, index, realIndex);
	}
}
