/*
 * Popup listing the perks that can go into one slot. _Awake finds both list areas and gives the
 * main scroll view its item prefab. _SetData takes a perk type and shows the main area for Main,
 * the normal grid otherwise. Main fills the scroll view from all perk data. Normal types ask
 * GameDB for the perks matching the edit scene's current preset and slot, reusing grid items and
 * creating only the missing ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class AcUIL_Experiment_Perk_Edit_Select_Popup : AcUIPopup
{
    /** Components */
    private UILabel _titleLabel;
    private GameObject _perkObj;
    private AcUIScrollView _perkScrollView;
    private UIGrid _perkGrid;
    private GameObject _perkNormalObj;
    private UIGrid _perkNormalGrid;

    /** data */
    private List<AcUIL_Experiment_Perk_Edit_Select_Item> _perkNormalItems = new List<AcUIL_Experiment_Perk_Edit_Select_Item>();

    protected override void _Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Title", out this._titleLabel);
        this._perkObj = AcGameObject.FindChild(gameObject, "Perk_Main");
        AcGameObject.FindComponent(this._perkObj, "ScrollView", out this._perkScrollView);
        AcGameObject.FindComponent(this._perkScrollView.gameObject, "Grid", out this._perkGrid);
        this._perkNormalObj = AcGameObject.FindChild(this.gameObject, "Perk_Normal");
        AcGameObject.FindComponent(this._perkNormalObj, "Grid", out this._perkNormalGrid);

        this._perkScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_Experiment_Perk_Edit_Select_Item"));
    }

    /* Is open popup */
    public bool IsOpen()
    {
        // activeInHierarchy is false if this object or any parent is inactive.
        return gameObject.activeInHierarchy;
    }

    /* Data setting */
    protected override void _SetData(object data)
    {
        // data must be a boxed AcE_PERK_TYPE, or the cast throws InvalidCastException. A type
        // outside the three cases toggles the areas but leaves the title and lists unchanged.
        PerkDB.AcE_PERK_TYPE type = (PerkDB.AcE_PERK_TYPE)data;
        _perkObj.SetActive(type == PerkDB.AcE_PERK_TYPE.Main);
        _perkNormalObj.SetActive(!(type == PerkDB.AcE_PERK_TYPE.Main));

        switch (type)
        {
            case PerkDB.AcE_PERK_TYPE.Main:
                this._titleLabel.text = LocalizationDB.Dynamic("SB_PERK_05");

                List<PerkData> perkDatas = GameDB.perk.GetPerkDatas();
                var mainPerkItemDatas = new List<AcUIL_Experiment_Perk_Edit_Select_Item.PerkDataInfo>();
                for (int i = 0; i < perkDatas.Count; i++)
                {
                    // Every row is built unlocked here, so Lock never greys out an item from this
                    // popup.
                    mainPerkItemDatas.Add(new AcUIL_Experiment_Perk_Edit_Select_Item.PerkDataInfo { perkData = perkDatas[i], isLock = false });
                }

                _perkScrollView.SetData(mainPerkItemDatas, false);
                break;
            case PerkDB.AcE_PERK_TYPE.Normal_1:
            case PerkDB.AcE_PERK_TYPE.Normal_2:
                _titleLabel.text = type == PerkDB.AcE_PERK_TYPE.Normal_1 ? LocalizationDB.Dynamic("SB_PERK_03") : LocalizationDB.Dynamic("SB_PERK_04");

                List<PerkData> datas = GameDB.perk.GetPerkNormalDatas(AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.GetPerk(), type);

                // Only missing items are created. Example: 5 perks and 3 existing children create
                // 2 more. A negative difference skips the loop.
                int diff = datas.Count - _perkNormalGrid.transform.childCount;
                for (int i = 0; i < diff; i++)
                {
                    AcUIL_Experiment_Perk_Edit_Select_Item item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_Experiment_Perk_Edit_Select_Item>(_perkNormalGrid.transform, "UIL_Experiment_Perk_Edit_Select_Item");
                    item.Init();
                    _perkNormalItems.Add(item);
                }

                // Extra items stay alive but hidden. Example: 2 perks with 5 items leaves items 2
                // to 4 inactive.
                for (int i = 0; i < _perkNormalItems.Count; ++i)
                {
                    _perkNormalItems[i].gameObject.SetActive(i < datas.Count);
                    if (i < datas.Count)
                        _perkNormalItems[i].SetData(new AcUIL_Experiment_Perk_Edit_Select_Item.PerkDataInfo { perkData = datas[i], isLock = false });
                }

                // The grid is laid out again after the items' active states change.
                _perkNormalGrid.Reposition();
                break;
        }
    }

    protected override void _Close()
    {
    }
}
