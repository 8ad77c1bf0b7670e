/*
 * One row of the perk select list. _Init looks up the row's children once. SetData takes a
 * PerkDataInfo, shows the main layout for level-1 perks or the normal layout otherwise, then
 * applies the lock state. Clicking the row rebuilds the edit scene's current preset with this perk
 * placed in the slot matching its level, hands it back through SetData(false, ...), and closes the
 * popup.
 */
using UnityEngine;

public class AcUIL_Experiment_Perk_Edit_Select_Item : AcUIScrollViewItem
{
    /// <summary>
    /// Wrapper passed through the object-typed SetData, pairing a perk with its lock state.
    /// </summary>
    public class PerkDataInfo
    {
        public PerkData perkData;
        public bool isLock;
    }

    /** Components */
    private BoxCollider2D _collider;
    private GameObject _lockObj;

	/** Components_Category_Table */
    private UIPanel _patternPanel;
    private GameObject _perkMainObj;
    private UISprite _perkMainEffectSprite;
    private UISprite _perkMainIconSprite;
    private UILabel _perkMainTitleLabel;
    private UILabel _perkMainDescLabel;
    private UISprite _perkSpecialBgSprite;
    private UILabel _perkSpecialTitleLabel;
    private UILabel _perkSpecialDesc_label;
    private GameObject _perkNormalObj;
    private UISprite _perkNormalIconSprite;
    private UILabel _perkNormalTitleLabel;
    private UILabel _perkNormalDescLabel;
    private UILabel _perkNormalInfoLabel;

    /** 데이터 */
    private PerkData _perk;

    public PerkData p_perk { get { return _perk; } }

    protected override void _Init()
    {
        // The collider and the click handler are found by the row's own object name, so they
        // belong to the row itself.
        AcGameObject.FindComponent(gameObject, name, out _collider);
        AcUIButton.EventClick(gameObject, name, OnClick_Btn);

        _lockObj = AcGameObject.FindChild(gameObject, "Sprite_LockIcon");

        AcGameObject.FindComponent(gameObject, "Pattern", out _patternPanel);

        _perkMainObj = AcGameObject.FindChild(_patternPanel.gameObject, "Perk_Main");
        AcGameObject.FindComponent(_perkMainObj, "Sprite_Shadow", out _perkMainEffectSprite);
        AcGameObject.FindComponent(_perkMainObj, "Sprite_Icon", out _perkMainIconSprite);
        AcGameObject.FindComponent(_perkMainObj, "Label_Title", out _perkMainTitleLabel);
        AcGameObject.FindComponent(_perkMainObj, "Label_Desc", out _perkMainDescLabel);
        var perkSpecialObj = AcGameObject.FindChild(_perkMainObj, "Perk_Special");
        AcGameObject.FindComponent(perkSpecialObj, "Sprite_Bg", out _perkSpecialBgSprite);
        AcGameObject.FindComponent(perkSpecialObj, "Label_Title", out _perkSpecialTitleLabel);
        AcGameObject.FindComponent(perkSpecialObj, "Label_Desc", out _perkSpecialDesc_label);

        _perkNormalObj = AcGameObject.FindChild(_patternPanel.gameObject, "Perk_Normal");
        AcGameObject.FindComponent(_perkNormalObj, "Sprite_Icon", out _perkNormalIconSprite);
        AcGameObject.FindComponent(_perkNormalObj, "Label_Title", out _perkNormalTitleLabel);
        AcGameObject.FindComponent(_perkNormalObj, "Label_Desc", out _perkNormalDescLabel);
        AcGameObject.FindComponent(_perkNormalObj, "Label_Info", out _perkNormalInfoLabel);
    }

    /* Data setting */
    override public void SetData(object data)
    {
        // If data is not a PerkDataInfo, info stays null and the next line throws
        // NullReferenceException.
        PerkDataInfo info = null;
        if (data is PerkDataInfo)
        {
            info = data as PerkDataInfo;
        }
        _perk = info.perkData;

        // Level 1 marks a main perk; every other level uses the normal layout.
        _perkMainObj.SetActive(_perk.level == 1);
        _perkNormalObj.SetActive(!(_perk.level == 1));

        if (_perk.level == 1)
        {
            _perkMainIconSprite.spriteName = _perk.GetPerkIconName_Main();
            _perkMainEffectSprite.color = _perk.GetSelectViewPerkItemEffectColor();
            _perkMainTitleLabel.text = _perk.GetPerkTitle_Main();
            _perkMainDescLabel.text = _perk.GetPerkFeaturedText_Main();
            _perkSpecialTitleLabel.text = LocalizationDB.Dynamic("SB_PERK_18");
            _perkSpecialDesc_label.text = _perk.GetPerkDesc_Special();
        }
        else
        {
            _perkNormalIconSprite.spriteName = _perk.GetPerkIconName_Normal();
            _perkNormalTitleLabel.text = _perk.GetPerkTitle_Normal();
            _perkNormalDescLabel.text = _perk.GetPerkDesc_Normal();
            _perkNormalInfoLabel.text = _perk.GetPerkFlavorText_Normal();
        }

        Lock(info.isLock);
    }

    private void Lock(bool is_lock)
    {
        _lockObj.SetActive(is_lock);

        // Only level-1 rows change their collider and colours. For normal rows, locking only
        // toggles the lock icon and clicks stay enabled.
        if (_perk.level == 1)
        {
            _collider.enabled = !is_lock;
            _perkMainEffectSprite.GrayScale(is_lock);
            _perkMainIconSprite.GrayScale(is_lock);
            _perkMainTitleLabel.color = is_lock ? NGUIMath.HexToColor(0x6f6f6fFF) : _perk.GetPerkTitleColor();
            _perkMainDescLabel.color = is_lock ? NGUIMath.HexToColor(0x6f6f6fFF) : Color.white;
            _perkSpecialBgSprite.GrayScale(is_lock);
            _perkSpecialTitleLabel.color = is_lock ? NGUIMath.HexToColor(0x6f6f6fFF) : Color.white;
            _perkSpecialDesc_label.color = is_lock ? NGUIMath.HexToColor(0x6f6f6fFF) : Color.white;
        }
    }

    public void OnClick_Btn()
    {
        PerkApi.PerkPreset curPerk = AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.GetPerk();
        PerkApi.PerkPreset changedPerk = null;

        // The perk's level is read as the slot type. Choosing a main perk sets the category and
        // resets both normal ids to 0, so SetPerkNormal shows them empty and saving is refused
        // until both are picked again. Example: current ids 5 and 7, picking a Normal_2 perk with
        // id 9 gives 5 and 9 with the perk's category.
        switch ((PerkDB.AcE_PERK_TYPE)_perk.level)
        {
            case PerkDB.AcE_PERK_TYPE.Main:
                changedPerk = new PerkApi.PerkPreset(curPerk.num, curPerk.userNum, curPerk.name, _perk.category, 0, 0);
                break;
            case PerkDB.AcE_PERK_TYPE.Normal_1:
                changedPerk = new PerkApi.PerkPreset(curPerk.num, curPerk.userNum, curPerk.name, _perk.category, _perk.id, curPerk.baseSecond);
                break;
            case PerkDB.AcE_PERK_TYPE.Normal_2:
                changedPerk = new PerkApi.PerkPreset(curPerk.num, curPerk.userNum, curPerk.name, _perk.category, curPerk.baseFirst, _perk.id);
                break;
            default:
                changedPerk = new PerkApi.PerkPreset(curPerk.num, curPerk.userNum, curPerk.name, curPerk.category, curPerk.baseFirst, curPerk.baseSecond);
                break;
        }

        // Passing false marks the main slot as set, which enables the normal-slot buttons.
        AcSingleton<AcUIManager>.Instance.p_experimentPerkEditUI.SetData(false, changedPerk);
        AcSingleton<AcUIPopupManager>.Instance.p_perkSelect.Close();
    }
}
