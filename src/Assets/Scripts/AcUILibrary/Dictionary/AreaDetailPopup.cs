/*
 * Shows a popup for one field area: its localized name, a day or night background, and the items
 * fixed to that area, grouped by category with their counts. _SetData opens the popup on an index,
 * and the left and right buttons step that index. SetUI(int) loads the area's data and then
 * reapplies the current background and item-list toggles. The category list is rebuilt by a
 * coroutine only when the item view is on and the index differs from the one last built. Category
 * rows and their item rows are pooled: they are cloned from hidden templates, reused, and hidden
 * when surplus.
 */
using BlackSurvival.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_Dictionary_AreaDetailPopup : AcUIPopup
{
    /// <summary>
    /// Data for the area at _index; SetBGTextureUI reads its background textures, so it must be set
    /// before that runs.
    /// </summary>
    FieldTypeData _fieldTypeData = null;

    UILabel _lblTitle = null;

    UITexture _texBG = null;

    UIScrollView _scr = null;
    UITable _tb = null;

    GameObject _goOrgCategoryItem = null;
    List<AcUIL_Dictionary_AreaDetailPopup_CategoryItem> _listCategoryItems = new List<AcUIL_Dictionary_AreaDetailPopup_CategoryItem>();

    GameObject _goItemView = null;

    GameObject _goBtnSearch = null;
    GameObject _goBtnDay = null;

    /// <summary>
    /// When true the night background is shown.
    /// </summary>
    bool _isNigth = false;

    bool _isItemSearch = false;

    int _index = 0;

    /// <summary>
    /// Index whose category list was last built; SetItemUI compares it with _index to skip a
    /// rebuild.
    /// </summary>
    int _searchIndex = 0;
    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Title", ref _lblTitle, false);
        AcGameObject.FindComponent(gameObject, "Texture_Background", ref _texBG, false);
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _scr, false);
        AcGameObject.FindComponent(gameObject, "Table", ref _tb, false);

        _goBtnSearch = AcUIButton.EventClick(gameObject, "Button_Search", OnClick_Btn_Search, AcE_SOUND_FX_TYPE.UI_BTN);
        _goBtnDay = AcUIButton.EventClick(gameObject, "Button_Day", OnClick_Btn_Day, AcE_SOUND_FX_TYPE.UI_BTN);

        AcUIButton.EventClick(gameObject, "Button_Left", OnClick_Btn_Left, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Button_Right", OnClick_Btn_Rigth, AcE_SOUND_FX_TYPE.UI_BTN);

        _goItemView = AcGameObject.FindChild(gameObject, "ItemView");

        _goOrgCategoryItem = AcGameObject.FindChild(gameObject, "CategoryItem");
        // The component is added to the template before it is hidden, so every clone made by
        // Instantiate already carries it for GetComponent to find.
        _goOrgCategoryItem.AddComponent<AcUIL_Dictionary_AreaDetailPopup_CategoryItem>();
        _goOrgCategoryItem.SetActive(false);
    }

    protected override void _SetData(object data)
    {
        int index = (int)data;
        // An index of 0 leaves the popup unchanged.
        if (index == 0) return;

        // Each open starts in day mode with the item list shown.
        _isItemSearch = true;
        _isNigth = false;

        SetUI(index);
    }

    void OnClick_Btn_Day()
    {
        SetBGTextureUI(!_isNigth);
    }
    void OnClick_Btn_Search()
    {
        SetItemUI(!_isItemSearch);
    }

    /// <summary>
    /// No bounds check here; SetUI ignores an index with no data or a camp area, e.g. at 5 with no
    /// entry for 6, pressing right stays on 5.
    /// </summary>
    void OnClick_Btn_Rigth()
    {
        SetUI(_index + 1);
    }

    void OnClick_Btn_Left()
    {
        SetUI(_index - 1);
    }

    void SetUI(int index)
    {
        var td = GameDB.fieldType.Find(index);
        // Rejection happens before any field changes, so the popup keeps showing the last valid
        // area.
        if (td == null || td.IsPowCamp == true)
		{
            return;
		}

        _index = index;
        _fieldTypeData = td;

        _lblTitle.text = LocalizationDB.Dynamic("Concept/Map_Name/" + (BlackSurvival.Model.FieldType)_fieldTypeData.code);
        
        SetBGTextureUI(_isNigth);

        SetItemUI(_isItemSearch);

        // The day/night button shows only below 100, e.g. 12 shows it and 105 hides it.
        _goBtnDay.SetActive(_index < 100);
    }

    void SetBGTextureUI(bool isNight)
    {
        _isNigth = isNight;

        AcUIManager.Instance.SetGameObjectActive(_goBtnDay, "Sprite_OffIcon", _isNigth);
        AcUIManager.Instance.SetGameObjectActive(_goBtnDay, "Sprite_OnIcon", !_isNigth);

        _texBG.mainTexture = _isNigth ? _fieldTypeData.NightBackground : _fieldTypeData.Background;
    }

    void SetItemUI(bool isItemSearch)
    {
        _isItemSearch = isItemSearch;

        AcUIManager.Instance.SetGameObjectActive(_goBtnSearch, "Sprite_OnIcon", _isItemSearch);
        AcUIManager.Instance.SetGameObjectActive(_goBtnSearch, "Sprite_OffIcon", !_isItemSearch);

        // The view is toggled before the early return, so hiding it keeps the rows already built.
        _goItemView.SetActive(_isItemSearch);

        //이미 루팅리스트를 불러와서 셋팅해둔 상태이면 pass
        if (_isItemSearch == false || _searchIndex == _index) return;

        StartCoroutine(SetUI());
    }

    IEnumerator SetUI()
    {
        // Recorded first so further toggles on the same area return early instead of starting
        // another rebuild.
        _searchIndex = _index;

        Dictionary<AcE_AREA_ITEM_TYPE, List<KeyValuePair<ItemData, int>>> dicItems = new Dictionary<AcE_AREA_ITEM_TYPE, List<KeyValuePair<ItemData, int>>>();
        // Seeded with every category so the display loop below can index dicItems[type] without a
        // missing key.
        AcEnum.GetValues<AcE_AREA_ITEM_TYPE>().ForEach((type) => { dicItems.Add(type, new List<KeyValuePair<ItemData, int>>()); });

        //전map 구역에 대한 특수 아이템 처리 
        foreach (var kv in _fieldTypeData.fixedItems)
        {
            var id = kv.Key;

            var item = GameDB.item.Find(id);
            if (item != null)
            {
                var type = item.GetTopCategory();

                // Count is the fallback bucket for any item the switch does not map, e.g. a MISC
                // item whose itemType is none of the four listed.
                var value = AcE_AREA_ITEM_TYPE.Count;
                switch (type)
                {
                    case TopItemType.WEAPON: value = AcE_AREA_ITEM_TYPE.WEAPON; break;
                    case TopItemType.PROTECTOR: value = AcE_AREA_ITEM_TYPE.PROTECTOR; break;
                    case TopItemType.HEALTH_FOOD:
                    case TopItemType.STAMINA_FOOD: value = AcE_AREA_ITEM_TYPE.FOOD; break;
                    case TopItemType.MISC:
                        {
                            if (item.itemType == ItemType.MATERIAL ||
                                item.itemType == ItemType.AMMO) value = AcE_AREA_ITEM_TYPE.MISC;
                            else if (item.itemType == ItemType.ENHANCEMENT
                                || item.itemType == ItemType.SPECIAL) value = AcE_AREA_ITEM_TYPE.SPECIAL;
                        }
                        break;
                    case TopItemType.TRAP: value = AcE_AREA_ITEM_TYPE.TRAP; break;
                }

                // Adds the fallback key if it was not seeded; the display loop walks only the
                // seeded values.
                if (dicItems.ContainsKey(value) == false)
                {
                    dicItems.Add(value, new List<KeyValuePair<ItemData, int>>());
                }

                dicItems[value].Add(new KeyValuePair<ItemData, int>(item, kv.Value));
            }
        }

        // dicItems.Count includes empty categories, so the pool grows to the number of buckets,
        // e.g. 6 buckets and 4 rows creates 2 rows.
        if (dicItems.Count > _listCategoryItems.Count)
        {
            var count = dicItems.Count - _listCategoryItems.Count;
            for (int i = 0; i < count; i++)
            {
                var go = Object.Instantiate(_goOrgCategoryItem);
                AcUIUtill.SetParent(go, _tb.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
                go.SetActive(true);

                var item = go.GetComponent<AcUIL_Dictionary_AreaDetailPopup_CategoryItem>();
                item.Init();

                _listCategoryItems.Add(item);
            }
        }

        // Rows are filled in enum order, skipping empty categories, so listIndex ends as the
        // number of non-empty ones.
        int listIndex = 0;
        AcEnum.GetValues<AcE_AREA_ITEM_TYPE>().ForEach((type) =>
        {
            if (dicItems[type].Count > 0)
            {
                _listCategoryItems[listIndex].gameObject.SetActive(true);
                _listCategoryItems[listIndex].SetData(type, dicItems[type]);
                listIndex++;
            }
        });

        for (int i = listIndex; i < _listCategoryItems.Count; i++)
        {
            _listCategoryItems[i].gameObject.SetActive(false);
        }

        // Waits one frame before resetting the scroll and repositioning the table.
        yield return null;
        _scr.ResetPosition();
        _tb.Reposition();
    }

    /// <summary>
    /// _searchIndex is left unchanged, so reopening the same area reuses the rows already built.
    /// </summary>
    protected override void _Close()
    {
        _index = 0;
        _fieldTypeData = null;
    }
}

/// <summary>
/// One category row with a localized title and its own pool of item rows. Init must run before
/// SetData.
/// </summary>
public class AcUIL_Dictionary_AreaDetailPopup_CategoryItem : MonoBehaviour
{
    UILabel _lblTitle = null;

    UITable _tb = null;

    GameObject _goOrgItem = null;

    List<AcUIL_Dictionary_AreaDetailPopup_Item> _listItems = new List<AcUIL_Dictionary_AreaDetailPopup_Item>();
    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_CategoryItemTitle", ref _lblTitle, false);
        AcGameObject.FindComponent(gameObject, "Table_Category", ref _tb, false);
        _goOrgItem = AcGameObject.FindChild(gameObject, "Item");
        _goOrgItem.AddComponent<AcUIL_Dictionary_AreaDetailPopup_Item>();
        _goOrgItem.SetActive(false);
    }

    public void SetData(AcE_AREA_ITEM_TYPE type, List<KeyValuePair<ItemData, int>> list)
    {
        // The key is built from the enum name, e.g. WEAPON gives
        // "DICTIONARY_AREA_ITEM_TYPE_WEAPON".
        _lblTitle.text = LocalizationDB.Dynamic("DICTIONARY_AREA_ITEM_TYPE_" + type);

        StartCoroutine(SetUI(list));
    }

    IEnumerator SetUI(List<KeyValuePair<ItemData, int>> list)
    {
        // Grows the item pool the same way as the popup's category pool; surplus rows are hidden
        // below.
        if (list.Count > _listItems.Count)
        {
            var count = list.Count - _listItems.Count;
            for (int i = 0; i < count; i++)
            {
                var go = Object.Instantiate(_goOrgItem);
                AcUIUtill.SetParent(go, _tb.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
                go.SetActive(true);

                var item = go.GetComponent<AcUIL_Dictionary_AreaDetailPopup_Item>();
                item.Init();

                _listItems.Add(item);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            _listItems[i].gameObject.SetActive(true);
            _listItems[i].SetData(list[i].Key, list[i].Value);
        }
        for (int i = list.Count; i < _listItems.Count; i++)
        {
            _listItems[i].gameObject.SetActive(false);
        }

        yield return null;
        _tb.Reposition();
    }
}

public class AcUIL_Dictionary_AreaDetailPopup_Item : MonoBehaviour
{
    UILabel _lblName = null;
    UILabel _lblDesc = null;

    UITexture _texIcon = null;

    ItemData _data = null;
    public void Init()
    {
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _lblName, false);
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _lblDesc, false);
        AcGameObject.FindComponent(gameObject, "Texture_Item", ref _texIcon, false);

        // Expects an AcUIButton on the row's root object.
        gameObject.GetComponent<AcUIButton>().EventClick(OnClick_Btn_ItemInfo, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    public void SetData(ItemData data, int count)
    {
        _data = data;

        // A null item hides the row.
        if (_data == null)
        {
            gameObject.SetActive(false);
            return;
        }

        _lblName.text = _data.GetItemName();
        _texIcon.mainTexture = _data.GetIconTexture();
        // Puts the count into a localized format string.
        _lblDesc.text = LocalizationDB.StringFormat("{0}개", count);
    }

    void OnClick_Btn_ItemInfo()
    {
        if (_data == null) return;

        // Opens the item detail popup for this item with an empty list beside it.
        AcUIPopupManager.Instance.p_itemDetail.SetData(new AcUIL_Dictionary_ItemDetailPopup.AcDataInfo(new List<ItemData>(), _data));
    }
}
