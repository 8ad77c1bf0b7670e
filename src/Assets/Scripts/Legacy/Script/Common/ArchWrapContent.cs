/*
 * Recycling list for an NGUI scroll view. It keeps only enough child rows to fill the panel's clip
 * region plus one, and the UIWrapContent base moves them while scrolling. Init runs on enable,
 * collects the existing children and adds prefab copies up to that count. SetItemList stores the
 * data, shows one row per item up to the pool size, sets the index range and resets positions.
 * UpdateItem then maps each row's position back to a list index and passes the row and its item to
 * onUpdateItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArchWrapContent : UIWrapContent
{
    public GameObject prefab;

    public UpdateItemFunc onUpdateItem;

    IList list;
    UIScrollView scrollView;

    List<GameObject> objList = new List<GameObject>();

    protected void OnEnable()
    {
        Init();
    }

    void Init()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);

        if (panel == null)
        {
            AcLogger.LogError("[ArchWrapContent] WrapContent must be child of UIPanel");
            return;
        }

        if (scrollView == null)
        {
            AcLogger.LogError("[ArchWrapContent] WrapContent must be child of UIScrollView");
            return;
        }

        float r = scrollView.movement == UIScrollView.Movement.Vertical ? panel.baseClipRegion.w : panel.baseClipRegion.z;

        // For example, a 400-high clip region with itemSize 100 gives ceil(4)+1 = 5 rows; the
        // extra row covers a partly scrolled view.
        int i = (int)(Mathf.Ceil(r / itemSize)) + 1;

        objList.Clear();
        for (int j = 0; j < transform.childCount; j++)
        {
            objList.Add(transform.GetChild(j).gameObject);
        }

        int count = objList.Count;
        while (prefab != null && objList.Count < i)
        {
            var go = Instantiate(prefab);
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0, 0, 0);
            // New rows continue the numbering after the existing children, zero-padded to two
            // digits.
            go.name = string.Format("{0}_{1}", prefab.name, count++.ToString().PadLeft(2, '0'));

            objList.Add(go);
        }
    }

    void Reset()
    {
        mFirstTime = true;

        SortAlphabetically();
        WrapContent();

        mFirstTime = false;

        if (scrollView != null)
        {
            ResetChildPositions();
            scrollView.ResetPosition();
        }
    }

    void SetRealItemCount(int realitemCount)
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }

        objList.ForEach(x => x.SetActive(false));
        for (int i = 0; i < objList.Count && i < realitemCount; i++)
        {
            objList[i].SetActive(true);
        }

        cullContent = false;
        maxIndex = 0;

        // Vertical rows sit at negative y, so their indices run from -(n-1) to 0; horizontal rows
        // run from 0 to n-1.
        if (scrollView.movement == UIScrollView.Movement.Vertical)
            minIndex = -(realitemCount - 1);
        else
        {
            minIndex = 0;
            maxIndex = realitemCount - 1;
        }

        Reset();
    }

    public void SetItemList(IList list)
    {
        if (onUpdateItem == null)
        {
            AcLogger.LogError("onUpdateItem이 정의되지 않았습니다.");
            return;
        }

        this.list = list;

        SetRealItemCount(list.Count);

        // When every item fits in the pool, wrapping is switched off and the scroll view keeps the
        // content inside the panel.
        if (objList.Count >= list.Count)
        {
            scrollView.restrictWithinPanel = true;
            enabled = false;
        }
        else
        {
            enabled = true;
        }
    }

    protected override void UpdateItem(Transform item, int index)
    {
        // The index comes from the row's position: a vertical row at y -300 with itemSize 100 maps
        // to item 3.
        int ix = scrollView.movement == UIScrollView.Movement.Vertical ? -Mathf.RoundToInt(item.localPosition.y / itemSize) : Mathf.RoundToInt(item.localPosition.x / itemSize);

        if (onUpdateItem != null && list != null && ix >= 0 && list.Count > ix)
            onUpdateItem(item, list[ix]);
    }

    public delegate void UpdateItemFunc(Transform trans, object item);
}
