/*
 * Shows the full detail view for one item: its description and stats, its skill, where it is
 * placed on the map, the items it can be combined into, and a two-level tree of the materials it
 * is made from. _SetData takes an AcDataInfo and picks one of two modes. With a non-empty list,
 * Left/Right step through that list by index; with an empty list, only the given item is shown.
 * Every item change goes through SetPopupUI, which stores _curItemData and redraws all three
 * sections from it. Earlier items are pushed onto a history stack that the Return button pops, and
 * _Close runs the close callback and clears that history.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Object = UnityEngine.Object;
using StringKey = LocalizationDB.StringKey;
using StringValue = LocalizationDB.StringValue;


public class AcUIL_Dictionary_ItemDetailPopup : AcUIPopup
{
    /// <summary>
    /// Input for _SetData: the list to browse (empty means single-item mode), the item to show
    /// first, and an optional callback that _Close invokes.
    /// </summary>
    public class AcDataInfo
    {
        private List<ItemData> _listData = new List<ItemData>();
        public List<ItemData> p_listData
        {
            get { return _listData; }
        }

        private ItemData _curItem;
        public ItemData p_curItem
        {
            get { return _curItem; }
        }

        private Callback _closeCall;
        public Callback p_closeCall
        {
            get { return _closeCall; }
        }

        public AcDataInfo(List<ItemData> list, ItemData item, Callback closeCall = null)
        {
            _listData = list;
            _curItem = item;
            _closeCall = closeCall;
        }
    }

    /// <summary>
    /// Position of the shown item in _data.p_listData. Only SetUI(int) updates it, so it matters
    /// only in list mode.
    /// </summary>
    private int _index;
    private AcDataInfo _data;
    private GameObject _goBtntReverse;
    /// <summary>
    /// History of previously shown items for the Return button. Left, Right and SetUI(ItemData,
    /// true) push onto it, and _Close clears it.
    /// </summary>
    private Stack<ItemData> _stackSelectItem = new Stack<ItemData>();
    private GameObject _goBtnLeft;
    private GameObject _goBtnRigth;
    /// <summary>
    /// The item currently drawn. SetItemInfoUI, SetHighRankUI and SetTreeUI all read it, so
    /// SetPopupUI must assign it before calling them.
    /// </summary>
    private ItemData _curItemData;
    private UITexture _texIcon;
    private UILabel _lblName;
    private UILabel _lblMastery;
    private UILabel _lblDesc;
    private UILabel _lblBullet;
    private UITable _tbInfo;
    private GameObject _goItemInfo;
    private Item_Properties _statInfo;
    private UISprite _sprSkillIcon;
    private UILabel _lblSkillName;
    private UILabel _lblSkillDesc;
    private UIScrollView _scrSkill;
    private GameObject _goSkillInfo;
    private UILabel _lblFindTitle;
    private UILabel _lblFindDetail;
    private GameObject _goOrgEquipmentItem;
    private UILabel _lblHighRank;
    private UILabel _lblNoHighRank;
    private AcUIScrollView _scrHighRank;
    private UILabel _lblNoMake;
    private GameObject _goTreeUI;
    /// <summary>
    /// Tree nodes, filled in the order SetTreeUI indexes them: 0 is the item itself, 1 and 2 are
    /// its materials, 3 and 4 are node 1's materials, and 5 and 6 are node 2's materials.
    /// </summary>
    private List<AcUIL_Dictionary_EquipmentPopup_TreeItem> _listTreeItem = new List<AcUIL_Dictionary_EquipmentPopup_TreeItem>();
    private GameObject _goLineTop;
    private GameObject _goLineLeft;
    private GameObject _goLineRight;

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Properties", ref _statInfo);

        AcGameObject.FindComponent(gameObject, "Texture_CurrentItemItem", ref _texIcon);
        AcGameObject.FindComponent(gameObject, "Sprite_Sklill", ref _sprSkillIcon);
        AcGameObject.FindComponent(gameObject, "Label_CurrentItemName", ref _lblName);
        AcGameObject.FindComponent(gameObject, "Label_CurrentItemMastery", ref _lblMastery);
        AcGameObject.FindComponent(gameObject, "Label_CurrentItemDesc", ref _lblDesc);

        AcGameObject.FindComponent(gameObject, "Label_SkillName", ref _lblSkillName);
        AcGameObject.FindComponent(gameObject, "Label_SkillDesc", ref _lblSkillDesc);

        AcGameObject.FindComponent(gameObject, "Label_FindDescTitle", ref _lblFindTitle);
        AcGameObject.FindComponent(gameObject, "Label_FindDescDetail", ref _lblFindDetail);

        AcGameObject.FindComponent(gameObject, "Label_HighRank", ref _lblHighRank);
        AcGameObject.FindComponent(gameObject, "Label_NoHighRank", ref _lblNoHighRank);

        AcGameObject.FindComponent(gameObject, "Label_NoMake", ref _lblNoMake);

        AcGameObject.FindComponent(gameObject, "Label_Bullet", ref _lblBullet);

        AcGameObject.FindComponent(gameObject, "ScrollView_Skill", ref _scrSkill);
        AcGameObject.FindComponent(gameObject, "ScrollView_HighRank", ref _scrHighRank);

        AcGameObject.FindComponent(gameObject, "Table_Info", ref _tbInfo);

        _goItemInfo = AcGameObject.FindChild(gameObject, "ItemDesc");
        _goSkillInfo = AcGameObject.FindChild(gameObject, "ItemSkill");
        _goTreeUI = AcGameObject.FindChild(gameObject, "TreeUI");
        _goLineTop = AcGameObject.FindChild(gameObject, "LineTop");
        _goLineLeft = AcGameObject.FindChild(gameObject, "LineLeft");
        _goLineRight = AcGameObject.FindChild(gameObject, "LineRight");

        // The template row gets its item component and is deactivated, then serves as the
        // high-rank scroll view's prefab.
        _goOrgEquipmentItem = AcGameObject.FindChild(gameObject, "EquipmentItem");
        _goOrgEquipmentItem.AddComponent<AcUIL_Dictionary_EquipmentPopup_HighRankItem>();
        _goOrgEquipmentItem.SetActive(false);

        AcUIButton.EventClick(gameObject, "Btn_ItemDesc", OnClick_Btn_Info);
        AcUIButton.EventClick(gameObject, "Btn_DescClose", OnClick_Btn_InfoClose);

        _goBtnRigth = AcUIButton.EventClick(gameObject, "Btn_Right", OnClick_Btn_Rigth);
        _goBtnLeft = AcUIButton.EventClick(gameObject, "Btn_Left", OnClick_Btn_Left);

        _goBtntReverse = AcUIButton.EventClick(gameObject, "Btn_Return", OnClick_Btn_Reverse);
        _goBtntReverse.SetActive(false);

        AcUIManager.Instance.SetUILabel(gameObject, "Label_PropertiesTitle", "아이템정보");
        AcUIManager.Instance.SetUILabel(gameObject, "Label_SkillTitle", "스킬");


        _lblNoHighRank.text = LocalizationDB.Dynamic("[ffc938]만들 수 있는 아이템이 없습니다");
        _lblNoMake.text = LocalizationDB.Dynamic("[ffc938]만들 수 없는 아이템 입니다");

        _scrHighRank.SetPrefab(_goOrgEquipmentItem);

        _listTreeItem.Add(AcGameObject.FindChild(gameObject, "Top_ItemSet").AddComponent<AcUIL_Dictionary_EquipmentPopup_TreeItem>());
        _listTreeItem.Add(AcGameObject.FindChild(gameObject, "Middle_ItemSet_1").AddComponent<AcUIL_Dictionary_EquipmentPopup_TreeItem>());
        _listTreeItem.Add(AcGameObject.FindChild(gameObject, "Middle_ItemSet_2").AddComponent<AcUIL_Dictionary_EquipmentPopup_TreeItem>());
        _listTreeItem.Add(AcGameObject.FindChild(gameObject, "Bottom_ItemSet_1").AddComponent<AcUIL_Dictionary_EquipmentPopup_TreeItem>());
        _listTreeItem.Add(AcGameObject.FindChild(gameObject, "Bottom_ItemSet_2").AddComponent<AcUIL_Dictionary_EquipmentPopup_TreeItem>());
        _listTreeItem.Add(AcGameObject.FindChild(gameObject, "Bottom_ItemSet_3").AddComponent<AcUIL_Dictionary_EquipmentPopup_TreeItem>());
        _listTreeItem.Add(AcGameObject.FindChild(gameObject, "Bottom_ItemSet_4").AddComponent<AcUIL_Dictionary_EquipmentPopup_TreeItem>());

        _listTreeItem.ForEach(item => item.Init());
    }

    protected override void _SetData(object data)
    {
        _data = data as AcDataInfo;

        if (_data == null)
            return;

        // Left/Right are shown only in list mode, because single-item mode has no index to move
        // through.
        _goBtnRigth.SetActive(_data.p_listData.Count > 0);
        _goBtnLeft.SetActive(_data.p_listData.Count > 0);


        if (_data.p_listData.Count > 0) {
            // If the current item is not in the list, IndexOf gives -1 and SetUI(int) returns
            // without redrawing.
            SetUI(_data.p_listData.IndexOf(_data.p_curItem));
        }
        else {
            SetPopupUI(_data.p_curItem);
        }
    }

    /// <summary>
    /// Shows another item while keeping the current mode. In list mode, the new list is that item's
    /// GetFindItemsByTypes; otherwise it is empty. It reads _data.p_listData, so _SetData must
    /// already have run. Return passes pushStact false so the item it pops is not pushed straight
    /// back.
    /// </summary>
    public void SetUI(ItemData data, bool pushStact = true)
    {
        if (data == null)
            return;

        if (pushStact)
            _stackSelectItem.Push(_curItemData);

        _SetData((new AcDataInfo(_data.p_listData.Count > 0 ? data.GetFindItemsByTypes() : new List<ItemData>(), data)));
    }

    private void SetUI(int index)
    {
        // An out-of-range index is ignored and leaves _index unchanged.
        if (index < 0 || index >= _data.p_listData.Count)
            return;

        _index = index;
        SetPopupUI(_data.p_listData[_index]);
    }


    private void SetPopupUI(ItemData data)
    {
        _curItemData = data;
        if (_curItemData == null)
            return;

        SetItemInfoUI();
        SetHighRankUI();
        SetTreeUI();

        // Return is visible exactly while there is history to pop.
        _goBtntReverse.SetActive(_stackSelectItem.Count > 0);
    }

    private void SetItemInfoUI()
    {
        // The expanded description panel collapses on every item change; only Btn_ItemDesc reopens
        // it.
        _goItemInfo.SetActive(false);

        _lblName.text = string.Format("[{0}]{1}[-]", _curItemData.GetGradeColor(), _curItemData.GetItemName());
        _lblMastery.text = _curItemData.GetItemTypeName();
        _lblDesc.text = _curItemData.GetItemDesc();
        _texIcon.mainTexture = _curItemData.GetIconTexture();

        // The bullet label uses the first matching case: a projectile weapon, then a quiver, then
        // a magazine. Anything else gets an empty label.
        if (_curItemData.IsProjectileWeapon()) {
            _lblBullet.text = LocalizationDB.StringFormat("최대장전수", _curItemData.loadingCapacity);
        }
        else if (_curItemData.IsQuiverItem()) {
            _lblBullet.text = LocalizationDB.StringFormat("추가화살장전수", _curItemData.loadingCapacity);
        }
        else if (_curItemData.IsMagazineItem()) {
            _lblBullet.text = LocalizationDB.StringFormat("추가탄환장전수", _curItemData.loadingCapacity);
        }
        else
            _lblBullet.text = string.Empty;

        // The properties are reset before the new item's stats are applied, so entries from the
        // previously shown item are not kept.
        _statInfo.ResetProperty();
        _statInfo.UpdateProperty(_curItemData.properties);

        // Without skillData, the skill icon and texts are blanked, and the skill section is hidden
        // just below.
        _sprSkillIcon.spriteName = _curItemData.skillData != null ? _curItemData.GetItemSkillIcon() : null;
        _lblSkillName.text = _curItemData.skillData != null ? _curItemData.GetItemSkillName() + _curItemData.GetItemSpecialtyCooltime() : string.Empty;

        string skillDesc = _curItemData.GetItemSpecialtyDesc();
        // The newline is added only when the specialty text is non-empty. For example, "" plus "X"
        // gives "X" with no leading blank line.
        _lblSkillDesc.text = _curItemData.skillData != null ? string.Format(skillDesc.Length > 0 ? "{0}\n{1}" : "{0}{1}", skillDesc, _curItemData.GetItemSkillDescAdd()) : string.Empty;
        _scrSkill.ResetPosition();

        _goSkillInfo.SetActive(_curItemData.skillData != null);

        // The placed-field names for LUMIA are gathered first, and the random-location text is
        // added last when randomQuantity is positive.
        var fieldData = GameDB.fieldType.FindPlacedItemData(MapType.LUMIA, _curItemData.code);
        List<string> listFields = new List<string>();
        for (int i = 0, count = fieldData.Count; i < count; ++i) {
            var entry = fieldData.AtIndex(i);
            listFields.Add(entry.GetFieldName());
        }

        if (_curItemData.randomQuantity > 0) {
            listFields.Add(LocalizationDB.Dynamic("무작위위치"));
        }

        var sb = new System.Text.StringBuilder();
        var sbFieldName = new System.Text.StringBuilder();
        int countFieldName = listFields.Count;
        if (countFieldName > 0) {
            for (int idx = 0; idx < countFieldName; ++idx) {
                sbFieldName.Append(listFields[idx]);
                // A separator goes after every name but the last, so ["A","B","C"] becomes "A, B,
                // C" and a single name gets none.
                if (countFieldName > 1 && idx != countFieldName - 1)
                    sbFieldName.Append(", ");
            }
            sb.Append(string.Format(LocalizationDB.Dynamic("에 등장합니다."), sbFieldName.ToString()));
            _lblFindDetail.text = sb.ToString();
        }

        var mapType = MapType.LUMIA;
        if (_curItemData.IsHighRankItem(mapType)) {
            // The craft-only line starts on a new line only if placement text came before it;
            // otherwise it stands alone.
            if (sb.Length > 0)
                sb.Append(Environment.NewLine);
            sb.Append(LocalizationDB.Dynamic("제작으로만 만들 수 있습니다"));
        }
        _lblFindDetail.text = sb.ToString();
        _lblFindTitle.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("탐색: {0}(을)를 찾으려면...", _curItemData.GetItemName()));

        // Labels above may have changed height, so the table is repositioned after all texts are
        // set.
        _tbInfo.Reposition();
    }

    private void SetHighRankUI()
    {
        _lblHighRank.text = Korean.ReplaceJosa(LocalizationDB.StringFormat("제작 : {0}(으)로 만들기", _curItemData.GetItemName()));

        List<ItemData> listItems = _curItemData.GetSynthesizableItems();
        // A null result is treated the same as an empty list. An empty list is still passed to the
        // scroll view so the previous item's rows are replaced.
        bool enabled = (listItems != null && listItems.Count > 0);
        _scrHighRank.SetData(enabled ? listItems : new List<ItemData>());

        _lblNoHighRank.gameObject.SetActive(!enabled);
    }

    private void SetTreeUI()
    {
        var mapType = MapType.LUMIA;
        var enabled = _curItemData.IsHighRankItem(mapType);
        _lblNoMake.gameObject.SetActive(!enabled);

        // All nodes and connector lines are hidden first. SetData reactivates only the nodes given
        // an item, so nothing is left over from the previous item's deeper tree.
        _listTreeItem.ForEach(item => item.gameObject.SetActive(false));

        _goLineTop.SetActive(false);
        _goLineLeft.SetActive(false);
        _goLineRight.SetActive(false);


        // The top node always shows the current item, even when it cannot be crafted.
        _listTreeItem[0].SetData(_curItemData);

        if (!enabled)
            return;

        _listTreeItem[1].SetData(_curItemData.GetMaterialData1(mapType));
        _listTreeItem[2].SetData(_curItemData.GetMaterialData2(mapType));
        _goLineTop.gameObject.SetActive(true);

        // A second level is drawn under a material only if that material is itself craftable on
        // LUMIA, and its connector line is shown along with it.
        if (_listTreeItem[1].GetItemData().IsHighRankItem(mapType)) {
            _listTreeItem[3].SetData(_listTreeItem[1].GetItemData().GetMaterialData1(mapType));
            _listTreeItem[4].SetData(_listTreeItem[1].GetItemData().GetMaterialData2(mapType));
            _goLineLeft.gameObject.SetActive(true);
        }

        if (_listTreeItem[2].GetItemData().IsHighRankItem(mapType)) {
            _listTreeItem[5].SetData(_listTreeItem[2].GetItemData().GetMaterialData1(mapType));
            _listTreeItem[6].SetData(_listTreeItem[2].GetItemData().GetMaterialData2(mapType));
            _goLineRight.gameObject.SetActive(true);
        }
    }

    private void OnClick_Btn_Info()
    {
        _goItemInfo.SetActive(true);
    }

    private void OnClick_Btn_InfoClose()
    {
        _goItemInfo.SetActive(false);
    }

    private void OnClick_Btn_Left()
    {
        // Going left from index 0 gives -1 and does nothing. Likewise, going right from the last
        // index, such as index 4 in a list of 5, gives 5, which is not less than the count.
        int index = _index - 1;

        if (index < 0)
            return;

        _stackSelectItem.Push(_curItemData);
        SetUI(index);
    }

    private void OnClick_Btn_Rigth()
    {
        int index = _index + 1;

        if (_data.p_listData.Count <= index)
            return;

        _stackSelectItem.Push(_curItemData);
        SetUI(index);
    }

    private void OnClick_Btn_Reverse()
    {
        if (_stackSelectItem.Count <= 0)
            return;

        SetUI(_stackSelectItem.Pop(), false);
    }

    /// <summary>
    /// The history and current item are reset so the next opening starts with no Return button and
    /// an empty history.
    /// </summary>
    protected override void _Close()
    {
        if (_data != null && _data.p_closeCall != null)
            _data.p_closeCall.Invoke();

        _curItemData = null;
        _stackSelectItem.Clear();
        _goBtntReverse.SetActive(false);
    }
}
