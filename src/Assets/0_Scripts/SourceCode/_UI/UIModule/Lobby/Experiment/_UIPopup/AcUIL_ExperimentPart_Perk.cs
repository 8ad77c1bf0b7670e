/*
 * Runs the lobby perk-preset part: a grid of slot items and a detail panel for the selected
 * preset. SetData creates any missing slots, capped at eight (one per preset plus one purchase
 * slot), fills them, and auto-selects one by calling its click handler. That handler calls
 * AllUnSelectItem and ShowInfo here. ShowInfo fills the panel and three PerkInfo icons, and
 * clicking an icon shows that perk's title and description. The static preset count is read by
 * slot items to build product codes, and it is reset on close so that the next _ChangePart reloads
 * the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AcUIL_ExperimentPart_Perk : AcUIPart {
    UIGrid _itemGrid;
    UILabel _perkCustomNameLabel;
    UISprite _perkIconMainSprite;
    UILabel _perkNameMainLabel;
    List<AcUIL_Experiment_PerkItem> _perkItems = new List<AcUIL_Experiment_PerkItem>();

    UILabel _selectedPerkIconNameLabel;
    UIScrollView _selectedPerkIconDescScrollView;
    UILabel _selectedPerkIconDescLabel;

    PerkInfo _perkInfoSpeical = new PerkInfo();
    PerkInfo[] _perkInfoNormals = new PerkInfo[2];

    /// <summary>
    /// This is static so slot items can read it through p_curDataCount. SetData sets it and
    /// _ClosePart resets it to zero.
    /// </summary>
    static int _curDataCount = 0;
    public static int p_curDataCount { get { return _curDataCount; } }

    private const int LIMIT_ITEM_COUNT = 8;

    void Awake() {
        AcGameObject.FindComponent(gameObject, "Grid_Item", ref _itemGrid);
        AcGameObject.FindComponent(gameObject, "Label_CustomName", ref _perkCustomNameLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_PerkIcon_Main", ref _perkIconMainSprite);
        AcGameObject.FindComponent(gameObject, "Label_PerkName_Main", ref _perkNameMainLabel);
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _selectedPerkIconNameLabel);
        AcGameObject.FindComponent(gameObject, "ScrollView", ref _selectedPerkIconDescScrollView);
        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _selectedPerkIconDescLabel);

        AcUIButton.EventClick(gameObject, "Button_Edit", OnClick_Btn_Edit);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Edit", "SB_PERK_08");

        _perkInfoSpeical.Init(AcGameObject.FindChild(gameObject, "Perk_Special"));
        _perkInfoNormals[0] = new PerkInfo();
        _perkInfoNormals[0].Init(AcGameObject.FindChild(gameObject, "Perk_Normal_1"));
        _perkInfoNormals[1] = new PerkInfo();
        _perkInfoNormals[1].Init(AcGameObject.FindChild(gameObject, "Perk_Normal_2"));
    }

    public override void _ChangePart() {
        // The list is reloaded only while the count is zero: after a close, or when the last list
        // was null or empty.
        if(_curDataCount == 0) SetData(AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList);
    }

    public override void _ClosePart() {
        _curDataCount = 0;
    }

    public override bool _OnBack() {
        return false;
    }

    public void SetData(List<PerkApi.PerkPreset> perkList, PerkApi.PerkPreset wantSelectPerk = null) {
        _curDataCount = perkList == null ? 0 : perkList.Count;

        // Three presets need four slots (three filled, one for purchase). Eight or more presets
        // clamp to eight, and a null list needs one.
        int needCount = perkList == null ? 1 : Mathf.Clamp(perkList.Count + 1, 1, LIMIT_ITEM_COUNT);
        // Existing grid children are subtracted, so slots are only ever added here and never
        // removed.
        needCount -= _itemGrid.transform.childCount;

        for (int i = 0 ; i < needCount ; i++) {
            // false postpones Reposition to a single call at the end.
            CreateItem(false);
        }

        // Slots are refilled only when the list has entries. Otherwise the existing slots keep
        // their current state.
        if(perkList != null && perkList.Count > 0) {
            for(int i = 0 ; i < _perkItems.Count ; i ++) {
                if(i < perkList.Count) {
                    _perkItems[i].SetData(perkList[i]);

                    // With no target the first slot is clicked; otherwise the slot whose preset
                    // num matches is clicked. If nothing matches, no slot is selected.
                    if((wantSelectPerk == null && i == 0) || (wantSelectPerk != null && perkList[i].num == wantSelectPerk.num))_perkItems[i].OnClick_Btn();
                } else {
                    // Slots past the end of the list become empty purchase slots.
                    _perkItems[i].SetData(null);
                }
            }
        }

        _itemGrid.Reposition();
    }

    void CreateItem(bool executeReposition = true) {
        // The cap also guards direct calls. Names use the count before adding, so the first slot
        // is "Item_00".
        if (_perkItems.Count >= LIMIT_ITEM_COUNT) return;
        AcUIL_Experiment_PerkItem item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_Experiment_PerkItem>(_itemGrid.transform, "UIL_Experiment_PerkItem");
        item.name = "Item_" + _perkItems.Count.ToString("00");
        _perkItems.Add(item);

        if (executeReposition) _itemGrid.Reposition();
    }

    public GameObject GetIndexResearchItem(int index) {
        if (_perkItems.Count > index) return _perkItems[index].gameObject;
        else return null;
    }

    PerkApi.PerkPreset _selectedPerk;
    public void ShowInfo(PerkApi.PerkPreset perk) {
        // The preset is stored so the edit handlers act on it.
        _selectedPerk = perk;

        _perkCustomNameLabel.text = perk.GetName();

        _perkIconMainSprite.enabled = true;
        _perkIconMainSprite.spriteName = _selectedPerk.GetPerkData().GetPerkIconName_Main();

        _perkNameMainLabel.text = _selectedPerk.GetPerkData().GetPerkTitle_Main();
        _perkNameMainLabel.color = _selectedPerk.GetPerkData().GetPerkTitleColor();

        _selectedPerkIconNameLabel.text = string.Empty;

        // The special icon uses the main perk data. Clicking it at once fills the description and
        // focuses it. The normal icons' SetData then clears only their own focus, so the special
        // icon stays focused.
        _perkInfoSpeical.SetData(true, _selectedPerk.GetPerkData());
        _perkInfoSpeical.OnClick_Btn();

        _perkInfoNormals[0].SetData(false, _selectedPerk.GetPerkData_NormalFirst());
        _perkInfoNormals[1].SetData(false, _selectedPerk.GetPerkData_NormalSecond());
    }

    public void SetInfoDesc_SelectedPerkIcon(PerkData data) {
        Clear_PerkInfo();

        // The type is found from the perk's level. Main shows the special title and text, and both
        // normal types show the normal ones. Any other type leaves the cleared fields empty.
        switch (GameDB.perk.GetPerkType(data.level)) {
            case PerkDB.AcE_PERK_TYPE.Main:
                _selectedPerkIconNameLabel.text = data.GetPerkTitle_Special();
                _selectedPerkIconDescLabel.text = data.GetPerkDesc_Special();
                break;
            case PerkDB.AcE_PERK_TYPE.Normal_1:
            case PerkDB.AcE_PERK_TYPE.Normal_2:
                _selectedPerkIconNameLabel.text = data.GetPerkTitle_Normal();
                _selectedPerkIconDescLabel.text = data.GetPerkDesc_Normal();
                break;
        }
    }

    public void AllUnSelectItem() {
        foreach(AcUIL_Experiment_PerkItem i in _perkItems) {
            i.Select(false);
        }
    }

    void Clear() {
        _perkCustomNameLabel.text = string.Empty;
        _perkIconMainSprite.enabled = false;
        _perkNameMainLabel.text = string.Empty;
        Clear_PerkInfo();
    }

    void Clear_PerkInfo() {
        // All three focus markers are hidden, so only the icon clicked afterwards shows focus.
        _perkInfoSpeical.ShowFocus(false);
        _perkInfoNormals[0].ShowFocus(false);
        _perkInfoNormals[1].ShowFocus(false);

        _selectedPerkIconNameLabel.text = string.Empty;
        _selectedPerkIconDescLabel.text = string.Empty;
        // The description scroll view goes back to its start, so long text is not shown
        // mid-scroll.
        _selectedPerkIconDescScrollView.ResetPosition();
    }

    /// <summary>
    /// Button handler that always edits the selected preset. The scene is changed before the edit
    /// UI gets its data.
    /// </summary>
    void OnClick_Btn_Edit() {
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting()) return;

        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Experiment_Perk_Edit, AcE_UI_PART.None);
        AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.SetData(false, _selectedPerk);
    }

    public void OnClick_Btn_Edit(bool is_new) {
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting()) return;

        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Experiment_Perk_Edit, AcE_UI_PART.None);

        if (is_new) {
            // The new preset keeps the selected preset's num, userNum and name, with its three
            // remaining fields set to zero.
            AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.SetData(true, new PerkApi.PerkPreset(_selectedPerk.num, _selectedPerk.userNum, _selectedPerk.name, 0, 0, 0));
        } else {
            AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.SetData(false, _selectedPerk);
        }        
    }

    /// <summary>
    /// Holds one of the three perk icons in the detail panel. SetData must run before a click,
    /// because the click passes the stored data to the part.
    /// </summary>
    class PerkInfo {
        UISprite _iconSprite;
        GameObject _focusObj;
        PerkData data;

        public void Init(GameObject obj) {
            AcUIButton.EventClick(obj, obj.name, OnClick_Btn);

            AcGameObject.FindComponent(obj, "Sprite_Icon", ref _iconSprite);
            _focusObj = AcGameObject.FindChild(obj, "Sprite_Focus");
            ShowFocus(false);
        }

        public void SetData(bool is_special, PerkData data) {
            this.data = data;
            _iconSprite.enabled = true;

            if (is_special) _iconSprite.spriteName = data.GetPerkIconName_Speical();
            else _iconSprite.spriteName = data.GetPerkIconName_Normal();

            ShowFocus(false);
        }

        public void OnClick_Btn() {
            // The part is reached through the UI manager, not through an owner reference.
            AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.SetInfoDesc_SelectedPerkIcon(data);
            ShowFocus(true);
        }

        public void ShowFocus(bool is_show) {
            _focusObj.SetActive(is_show);
        }
    }
}
