/*
 * Keeps a pool of item objects under a grid. Each SetData grows the pool to fit the list and hides
 * the extra items, so repeated calls reuse objects. Clicking an item hides the panel and reports
 * that item's enum value through the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 펼침 목록. 항목을 누르면 그 항목의 값을 콜백으로 알려준다.
/// </summary>
public class AcUIL_DropDown_Panel : MonoBehaviour
{
    public class DropDownData
    {
        public Enum type;
        public string text;
    }

    private const string ITEM_PREFAB = "UIL_DropDown_Item";

    private UIGrid _grid;
    private readonly List<GameObject> _items = new List<GameObject>();
    private Action<Enum, bool> _itemClickCallback;

    private void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Grid", ref _grid);
    }

    public void SetData(List<DropDownData> dataList, NGUIText.Alignment alignment)
    {
        // The pool only grows: 5 items followed by a 3-item list keeps 5 objects and hides the
        // last 2.
        for (int i = _items.Count; i < dataList.Count; i++)
            _items.Add(AcSingleton<AcUIManager>.Instance.CreateUI(_grid.transform, ITEM_PREFAB));

        for (int i = 0; i < _items.Count; i++)
        {
            _items[i].SetActive(i < dataList.Count);
            if (i >= dataList.Count)
                continue;
            DropDownData data = dataList[i];
            UILabel label = AcSingleton<AcUIManager>.Instance.SetUILabel(_items[i], "Label", data.text, false);
            label.alignment = alignment;
            // The callback field is read at click time, so SetItemClickCallback can come before or
            // after SetData. The bool passed is always false.
            AcUIButton.EventClick(_items[i], () =>
            {
                gameObject.SetActive(false);
                if (_itemClickCallback != null)
                    _itemClickCallback(data.type, false);
            }, AcE_SOUND_FX_TYPE.UI_BTN);
        }
        _grid.Reposition();
    }

    public void SetItemClickCallback(Action<Enum, bool> callback)
    {
        _itemClickCallback = callback;
    }
}
