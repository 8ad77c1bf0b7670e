/*
 * Extends NGUI's UIWrapContent so a recycled pool of children can scroll over a longer data range,
 * including children that a UIGrid lays out several to a line. ResetChildPositions lays the
 * children out and binds each one to an index. WrapContent moves any child that drifts more than
 * half the pooled span from the panel centre over to the opposite side. UpdateItem turns a child's
 * local position into the data index it should show. The owning scroll view sets mFirstTime around
 * a data refresh so that every child is rebound in place instead of wrapped.
 */
using System;
using UnityEngine;

public class AcUIWrapContent : UIWrapContent
{
    UIGrid _grid;

    // 외부에서 호출용도
    public void SetFirstTime(bool isFirstTime)
    {
        // While true, the next WrapContent only rebinds each child at its current position and
        // moves none.
        mFirstTime = isFirstTime;
    }

    private void Awake()
    {
        _grid = GetComponent<UIGrid>();
    }

    /// <summary>
    /// NGUI 기본 external처리가 되어있지않아서 AcUIWrapContent를 상속받으면서 external처리
    /// </summary>
    public void External_ResetChildPositions()
    {
        ResetChildPositions();
    }

    /// <summary>
    /// Ensure that all children are positioned properly.
    /// </summary>
    protected override void ResetChildPositions()
    {
        if (!CacheScrollView()) return;

        // grid에 reposition 설정이 꼬일수도 있어서 체크
        if (_grid)
        {
            // With a grid, the grid places the children and the loop below only rebinds them.
            // Without a grid, children are placed at multiples of itemSize.
            _grid.Reposition();
        }

        int checkCount = mChildren.Count;

        // 아이템을 한줄만 생성하여 데이터 갯수만큼 WrapContent하는 경우,
        // >> wrapContent는 mChildren갯수 만큼 차있어야 하므로 count 만큼만 따로 처리(NGUI WrapContent 위치 초기화)
        if (maxIndex > 0 && mScroll.contentPivot.ToString().Contains("Bottom")) // wrapContent를 사용중이고, maxIndex가 0보다 클 때
        {
            // Example: three children and maxIndex 5 give six passes. Passes 3 to 5 reuse children
            // 0 to 2 through the modulo, so each of those is bound twice and keeps its last
            // binding.
            checkCount = maxIndex + 1;
        }

        for (int i = 0; i < checkCount; ++i)
        {
            int childIdx = i < mChildren.Count ? i : i % mChildren.Count;
            if (_grid == null)
            {
                mChildren[childIdx].localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            }
            UpdateItem(mChildren[childIdx], i);
        }
    }

    /// <summary>
    /// Immediate update of the position and contents of the wrapped elements.
    /// </summary>
    public override void WrapContent()
    {
        if (mScroll == null) return;

        float extents = 0f;
        // Half the span that the pooled children cover as a single line. It is used unless the
        // view or the grid layout gives a larger or line-based value.
        float customExtents = ((float)itemSize) * mChildren.Count * 0.5f;
        float viewSize = (mHorizontal) ? mPanel.GetViewSize().x / 2 : mPanel.GetViewSize().y / 2;

        if (viewSize > customExtents)
        {
            extents = viewSize;
        }
        else if (_grid && _grid.maxPerLine > 0 && mChildren.Count > _grid.maxPerLine) // wrapContent는 1줄만 생성중이고, 데이터가 2줄 넘는 경우
        {
            // Counts lines rather than children: 12 children, maxPerLine 4 and itemSize 100 give 3
            // lines and extents 150, so a wrapped child jumps 300.
            extents = Mathf.Ceil((float)mChildren.Count / (float)_grid.maxPerLine) * itemSize * 0.5f; // 2줄이면 '0.5f'
        }
        else
        {
            extents = customExtents;    // 만약 UIGrid사용시 maxPerLine으로 나눠주어야 계산이 맞춰짐 ==> UIGrid의 Sort로직에 의해유추됨 (스크롤 시 index가 사라지는 문제 수정코드)
        }

        Vector3[] corners = mPanel.worldCorners;

        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }

        // The corners are now in this object's local space, so center is the visible midpoint in
        // the same space as the children's localPosition.
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

        bool allWithinRange = true;
        float ext2 = extents * 2f;

        if (mHorizontal)
        {   // 가로 무한 스크롤
            float min = corners[0].x - itemSize;
            float max = corners[2].x + itemSize;

            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];
                float distance = t.localPosition.x - center.x;

                if (mFirstTime)
                {
                    UpdateItem(t, i);
                }
                else if (distance < -extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.x += ext2;
                    distance = pos.x - center.x;

                    int realIndex = Mathf.RoundToInt(pos.x / itemSize);

                    // realIndex is the slot the child would occupy after the jump. Equal minIndex
                    // and maxIndex mean no limit; otherwise a child that would leave the range
                    // stays where it is.
                    if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                    {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else
                    {
                        allWithinRange = false;
                    }
                }
                else if (distance > extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.x -= ext2;
                    distance = pos.x - center.x;

                    int realIndex = Mathf.RoundToInt(pos.x / itemSize);

                    if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                    {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else
                    {
                        allWithinRange = false;
                    }
                }

                if (cullContent)
                {
                    distance += mPanel.clipOffset.x - mTrans.localPosition.x;

                    if (!UICamera.IsPressed(t.gameObject))
                    {
                        // Children outside the visible corners plus a margin of one itemSize are
                        // deactivated, except a child that is currently pressed.
                        NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
                    }
                }
            }
        }
        else
        {   // 세로 무한 스크롤
            float min = corners[0].y - itemSize;
            float max = corners[2].y + itemSize;

            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];
                float distance = t.localPosition.y - center.y;

                if (mFirstTime)
                {
                    UpdateItem(t, i);
                }
                else if (distance < -extents)
                {
                    // Example: itemSize 100, extents 250, center.y -300 and a child at y -600 give
                    // distance -300, which is below -250. The child moves up to -100 and realIndex
                    // becomes 1.
                    Vector3 pos = t.localPosition;
                    pos.y += ext2;
                    distance = pos.y - center.y;

                    int realIndex = Mathf.RoundToInt(pos.y / -itemSize);

                    if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                    {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else
                    {
                        allWithinRange = false;
                    }
                }
                else if (distance > extents)
                {
                    Vector3 pos = t.localPosition;
                    pos.y -= ext2;
                    distance = pos.y - center.y;

                    int realIndex = Mathf.RoundToInt(pos.y / -itemSize);

                    if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
                    {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else
                    {
                        allWithinRange = false;
                    }
                }

                if (cullContent)
                {
                    distance += mPanel.clipOffset.y - mTrans.localPosition.y;

                    if (!UICamera.IsPressed(t.gameObject))
                    {
                        NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
                    }
                }
            }
        }
        // If any child was held back, the scroll view restricts dragging within the panel, so it
        // stops at the ends of the data.
        mScroll.restrictWithinPanel = !allWithinRange;
        mScroll.InvalidateBounds();
    }

    protected override void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null)
        {
            int realIndex = 0;

            // 무한스크롤 UIGrid를 사용할경우, maxPerLine
            if (_grid)
            {
                // Column and row are recovered from the position, with rows counted downward.
                // realIndex is the line index times maxPerLine plus the position within the line.
                int gridHor = Mathf.RoundToInt(item.localPosition.x / _grid.cellWidth);
                int gridVer = Mathf.RoundToInt(item.localPosition.y / -_grid.cellHeight);

                if (mHorizontal)
                {
                    realIndex = gridHor * _grid.maxPerLine + gridVer; // 가로부터 세로의 index 위치 
                }
                else
                {
                    // Example: cellWidth 200, cellHeight 100, maxPerLine 4 and a child at (400,
                    // -300) give column 2, row 3 and realIndex 14.
                    realIndex = gridVer * _grid.maxPerLine + gridHor; // 세로부터 가로의 index 위치
                }
            }
            else
            {
                // Without a grid, the index is the position divided by itemSize, again counting
                // downward on the vertical axis.
                realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / -itemSize);
            }

            // index is the child's slot in mChildren, and realIndex is the data position it now
            // shows.
            onInitializeItem(item.gameObject, index, realIndex);
        }
    }
}
