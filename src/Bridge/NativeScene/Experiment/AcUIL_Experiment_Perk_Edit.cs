/*
 * Drives the perk preset edit screen. _Awake finds the named child objects and wires the click
 * handlers once. SetData stores a preset in _perk and redraws the main slot, the special slot and
 * two normal slots, each either as an empty placeholder or filled from the preset's perk data.
 * Icon clicks open the shared select popup, whose items pass a rebuilt preset back through
 * SetData(false, ...), so _perk is replaced rather than edited in place. The flags written during
 * that redraw gate the normal-slot buttons and the back action, which sends the preset to PerkApi
 * and then, in SavePerk, reloads it from the player's list and returns to the experiment perk
 * part.
 */
using UnityEngine;

/// <summary>
/// Experiment perk edit scene
/// </summary>
public class AcUIL_Experiment_Perk_Edit : AcUIScene
{
    /** 커스텀네임 */
    private UILabel _customNameLabel;

    /** 메인 */
    private GameObject _perkIconEmptyObj;
    private GameObject _perkIconFillObj;
    private ResearchMark _researchMak;
    private UILabel _perkIconNameLabel;
    private UIScrollView _perkIconDescScrollView;
    private UILabel _perkIconDescLabel;

    /** 노멀 */
    private UIWidget _rightInfoWidget;
    /// <summary>
    /// One entry per normal slot: index 0 pairs with baseFirst and Normal_1, index 1 with
    /// baseSecond and Normal_2. The loops take their count from _perkIconNormalEmptyObjs.Length, so
    /// these arrays and _isSetPerkNormals must keep the same length.
    /// </summary>
    private GameObject[] _perkIconNormalEmptyObjs = new GameObject[2];
    private GameObject[] _perkIconNormalFillObjs = new GameObject[2];
    private UISprite[] _perkIconNormalSprites = new UISprite[2];
    private UILabel[] _perkIconNormalNameLabels = new UILabel[2];
    private UIScrollView[] _perkIconNormalDescScrollViews = new UIScrollView[2];
    private UILabel[] _perkIconNormalDescLabels = new UILabel[2];

    /** 스페셜 */
    private GameObject _perkIconSpecialEmptyObj;
    private GameObject _perkIconSpecialFillObj;
    private UISprite _perkIconSpecialSprite;
    private UISprite _perkIconSpecialNameTagSprite;
    private UILabel _perkIconSpeicalNameLabel;
    private UILabel _perkIconSpecialDescLabel;
    private UILabel _perkIconSpecialDescFlavorLabel;

    /** 기능 변수 */
    private bool[] _isSetPerkNormals = new bool[2];
    /// <summary>
    /// True only while a slot shows real perk data. SetPerkMain and SetPerkNormal write these flags
    /// on every SetData; _OnBack and the normal-slot click handler read them.
    /// </summary>
    private bool _isSetPerkMain = false;

    /** 실제 사용 데이터 */
    private PerkApi.PerkPreset _perk;

    /***********************************************************
	 * <<내부 함수>>
	 ***********************************************************/
    public override void _Awake()
    {
        /** 메인 */
        AcGameObject.FindComponent(gameObject, "Label_CustomName", out _customNameLabel);
        AcUIButton.EventClick(gameObject, "Button_Edit", OnClick_Btn_EditCustomName);

        var mainIconaBtn = AcUIButton.EventClick(gameObject, "Button_PerkIcon", OnClick_Btn_PerkIcon);
        _perkIconEmptyObj = AcGameObject.FindChild(mainIconaBtn, "Empty");
        _perkIconFillObj = AcGameObject.FindChild(mainIconaBtn, "Fill");
        // The mark is parented under the Fill object, so it is hidden whenever SetPerkMain
        // deactivates Fill for a new preset.
        _researchMak = AcSingleton<AcUIManager>.Instance.CreateUI<ResearchMark>(_perkIconFillObj.transform, "researchmark");

        AcGameObject.FindComponent(gameObject, "Label_PerkName", out _perkIconNameLabel);
        AcGameObject.FindComponent(gameObject, "ScrollView_Desc", out _perkIconDescScrollView);
        // The description label is searched under the scroll view, not the whole scene object,
        // because the special slot also has a child named Label_Desc.
        AcGameObject.FindComponent(_perkIconDescScrollView.gameObject, "Label_Desc", out _perkIconDescLabel);

        /** 노멀 */
        AcGameObject.FindComponent(gameObject, "RightInfo", out _rightInfoWidget);

        /** 스폐셜 */
        var specialObj = AcGameObject.FindChild(_rightInfoWidget.gameObject, "Perk_Special");
        // The special icon shares the main icon's handler, so both open the select popup with the
        // Main list.
        AcUIButton.EventClick(specialObj, "Button_PerkIcon_Special", OnClick_Btn_PerkIcon);
        _perkIconSpecialEmptyObj = AcGameObject.FindChild(specialObj, "Empty");
        _perkIconSpecialFillObj = AcGameObject.FindChild(specialObj, "Fill");
        AcGameObject.FindComponent(_perkIconSpecialFillObj, "Sprite_Icon", out _perkIconSpecialSprite);
        AcGameObject.FindComponent(specialObj, "Sprite_Tag", out _perkIconSpecialNameTagSprite);
        AcGameObject.FindComponent(specialObj, "Label_Name", out _perkIconSpeicalNameLabel);
        AcGameObject.FindComponent(specialObj, "Label_Desc", out _perkIconSpecialDescLabel);
        AcGameObject.FindComponent(specialObj, "Label_Desc_Add", out _perkIconSpecialDescFlavorLabel);

        for (int i = 0; i < _perkIconNormalEmptyObjs.Length; i++)
        {
            // Slot objects are named from 1 (Perk_Normal_1, Perk_Normal_2) while the array index
            // starts at 0.
            var normalObj = AcGameObject.FindChild(_rightInfoWidget.gameObject, "Perk_Normal_" + (i + 1));
            if (i == 0)
            {
                AcUIButton.EventClick(normalObj, "Button_Icon", OnClick_Btn_PerkIconNormal1);
            }
            else
            {
                AcUIButton.EventClick(normalObj, "Button_Icon", OnClick_Btn_PerkIconNormal2);
            }

            _perkIconNormalEmptyObjs[i] = AcGameObject.FindChild(normalObj, "Empty");
            _perkIconNormalFillObjs[i] = AcGameObject.FindChild(normalObj, "Fill");
            AcGameObject.FindComponent(_perkIconNormalFillObjs[i], "Sprite_Icon", out _perkIconNormalSprites[i]);
            AcGameObject.FindComponent(normalObj, "Label_Name", out _perkIconNormalNameLabels[i]);
            AcGameObject.FindComponent(normalObj, "ScrollView", out _perkIconNormalDescScrollViews[i]);
            AcGameObject.FindComponent(_perkIconNormalDescScrollViews[i].gameObject, "Label", out _perkIconNormalDescLabels[i]);
        }
    }

    /* <summary>Change scene</summary> */
    public override void _ChangeScene(AcE_UI_PART partType)
    {

    }

    /* <summary>Back process</summary> */
    public override bool _OnBack()
    {
        // Saving needs all three slots set. Otherwise a message is shown and nothing is sent. Both
        // branches return true; leaving the screen happens only through SavePerk's ChangeScene
        // after the request completes.
        if (!(_isSetPerkMain && _isSetPerkNormals[0] && _isSetPerkNormals[1]))
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_PERK_12", AcE_MESSAGE_BOX_TYPE.OK);
            return true;
        }

        // SavePerk runs as the completion callback of the update request.
        PerkApi.RequestPerkUpdate(_perk, SavePerk);
        return true;
    }

    /* <summary>Close scene</summary> */
    public override void _CloseScene()
    {

    }

    /***********************************************************
	 * <<외부 참조용 함수>>
	 ***********************************************************/
    /// <summary>데이터 설정</summary>
    public void SetData(bool is_new, PerkApi.PerkPreset perk)
    {
        _perk = perk;
        _customNameLabel.text = perk.GetName();

        // _perk must be assigned before these calls, because each helper reads it when drawing a
        // filled slot.
        SetPerkMain(is_new);
        SetPerkSpecial(is_new);

        for (int i = 0; i < _perkIconNormalEmptyObjs.Length; i++)
        {
            SetPerkNormal(is_new, i);
        }

        // A new preset dims the whole right-hand panel (special and normal slots) to half opacity.
        _rightInfoWidget.alpha = is_new ? 0.5f : 1f;
    }

    /* <summary>Get perk preset</summary> */
    public PerkApi.PerkPreset GetPerk()
    {
        return _perk;
    }

    /***********************************************************
	 * <<기능 함수>>
	 ***********************************************************/
    private void SetPerkMain(bool is_new)
    {
        // A new preset leaves the main slot unset, which also blocks the normal-slot buttons until
        // a main perk is chosen.
        _isSetPerkMain = !is_new;
        _perkIconEmptyObj.SetActive(is_new);
        _perkIconFillObj.SetActive(!is_new);
        if (is_new)
        {
            _researchMak.PlayAnimation(ResearchMark.AnimationName.stay);
        }
        else
        {
            // The animation is picked by parsing the category number string as an AnimationName
            // member. Enum.Parse throws ArgumentException if no member matches.
            _researchMak.PlayAnimation((ResearchMark.AnimationName)System.Enum.Parse(typeof(ResearchMark.AnimationName), _perk.GetPerkData().GetCategoryNum()));
        }

        _perkIconNameLabel.text = is_new ? LocalizationDB.Dynamic("SB_PERK_01") : _perk.GetPerkData().GetPerkTitle_Main();
        _perkIconNameLabel.color = is_new ? Color.white : _perk.GetPerkData().GetPerkTitleColor();
        _perkIconNameLabel.effectStyle = is_new ? UILabel.Effect.None : UILabel.Effect.Outline8;
        _perkIconNameLabel.effectColor = is_new ? Color.white : _perk.GetPerkData().GetPerkTilteOutLine8Color();
        // An empty slot shows a large centered "-" placeholder; a filled slot shows smaller
        // top-left flavour text.
        _perkIconDescLabel.fontSize = is_new ? 30 : 16;
        _perkIconDescLabel.pivot = is_new ? UIWidget.Pivot.Center : UIWidget.Pivot.TopLeft;
        _perkIconDescScrollView.ResetPosition();
        _perkIconDescLabel.text = is_new ? "-" : _perk.GetPerkData().GetPerkFlavorText_Main();
    }

    private void SetPerkSpecial(bool is_new)
    {
        _perkIconSpecialEmptyObj.SetActive(is_new);
        _perkIconSpecialFillObj.SetActive(!is_new);
        // The sprite is disabled when empty, so the sprite name kept from a previous preset is not
        // shown.
        _perkIconSpecialSprite.enabled = !is_new;

        _perkIconSpecialNameTagSprite.color = is_new ? Color.white : _perk.GetPerkData().GetPerkTitleColor();
        _perkIconSpeicalNameLabel.text = is_new ? LocalizationDB.Dynamic("SB_PERK_15") : _perk.GetPerkData().GetPerkTitle_Special();
        _perkIconSpecialDescLabel.text = is_new ? LocalizationDB.Dynamic("SB_PERK_05") : _perk.GetPerkData().GetPerkDesc_Special();
        _perkIconSpecialDescLabel.color = is_new ? Color.white : _perk.GetPerkData().GetPerkTitleColor();
        // An empty special slot has no flavour line, so the label is cleared.
        _perkIconSpecialDescFlavorLabel.text = is_new ? string.Empty : _perk.GetPerkData().GetPerkFlavorText_Special();
        if (!is_new)
        {
            _perkIconSpecialSprite.spriteName = _perk.GetPerkData().GetPerkIconName_Speical();
        }
    }

    private bool IsExistPerkNormalData(int i)
    {
        // An id of 0 means the slot has no perk. Example: baseFirst 0, baseSecond 12 gives false
        // for i 0 and true for i 1. Any index other than 0 or 1 gives false.
        return (i == 0 && _perk.baseFirst != 0) || (i == 1 && _perk.baseSecond != 0);
    }

    private void SetPerkNormal(bool is_new, int i)
    {
        // A new preset empties both slots whatever their ids. Example: is_new false with baseFirst
        // 0 leaves slot 0 empty and _isSetPerkNormals[0] false, so _OnBack refuses to save.
        bool is_empty = is_new || !IsExistPerkNormalData(i);
        _isSetPerkNormals[i] = !is_empty;
        _perkIconNormalEmptyObjs[i].SetActive(is_empty);
        _perkIconNormalFillObjs[i].SetActive(!is_empty);
        _perkIconNormalSprites[i].enabled = !is_empty;
        _perkIconNormalDescScrollViews[i].ResetPosition();
        // The description colour switches between two fixed hex colours, depending on whether the
        // slot is empty.
        _perkIconNormalDescLabels[i].color = is_empty ? NGUIMath.HexToColor(0xe8e8e8FF) : NGUIMath.HexToColor(0xf6ca6cFF);

        if (is_empty)
        {
            _perkIconNormalNameLabels[i].text = ((i == 0) ? LocalizationDB.Dynamic("SB_PERK_16") : LocalizationDB.Dynamic("SB_PERK_17"));
            _perkIconNormalDescLabels[i].text = ((i == 0) ? LocalizationDB.Dynamic("SB_PERK_03") : LocalizationDB.Dynamic("SB_PERK_04"));
        }
        else
        {
            // Slot 0 reads GetPerkData_NormalFirst and slot 1 reads GetPerkData_NormalSecond; each
            // of the three fields picks its source by index.
            _perkIconNormalSprites[i].spriteName = ((i == 0) ? _perk.GetPerkData_NormalFirst().GetPerkIconName_Normal() : _perk.GetPerkData_NormalSecond().GetPerkIconName_Normal());
            _perkIconNormalNameLabels[i].text = ((i == 0) ? _perk.GetPerkData_NormalFirst().GetPerkTitle_Normal() : _perk.GetPerkData_NormalSecond().GetPerkTitle_Normal());
            _perkIconNormalDescLabels[i].text = ((i == 0) ? _perk.GetPerkData_NormalFirst().GetPerkDesc_Normal() : _perk.GetPerkData_NormalSecond().GetPerkDesc_Normal());
        }
    }

    private void SavePerk(PerkApi.PerkResult res)
    {
        // The server result is not read here. The preset is reloaded from the player's list by
        // matching num, so later reads use the stored copy.
        _researchMak.PlayAnimation(ResearchMark.AnimationName.stay);

        // SavePerk 호출 시 데이터 최신화
        _perk = AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList.Find(x => x.num == _perk.num);

        // 팔레트 정보 최신화
        AcSingleton<AcUIManager>.Instance.p_experimentUI.p_partPerk.SetData(AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList, _perk);
        // The perk part is refreshed with the reloaded list and preset before the scene switches
        // back to it.
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Experiment, AcE_UI_PART.L_Experiment_Perk);
    }

    /***********************************************************
	 * <<이벤트 함수>>
	 ***********************************************************/
    private void ChangedCustomName(string changedName)
    {
        // A new preset is built that copies every field except the name. The rename is only local
        // until _OnBack sends the preset.
        _perk = new PerkApi.PerkPreset(_perk.num, _perk.userNum, changedName, _perk.category, _perk.baseFirst, _perk.baseSecond);
        _customNameLabel.text = _perk.GetName();

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_PERK_23", AcE_MESSAGE_BOX_TYPE.OK);
    }

    private void OnClick_Btn_EditCustomName()
    {
        AcMessageBoxInfo_Input info = new AcMessageBoxInfo_Input();
        info.message = LocalizationDB.Dynamic("SB_PERK_09");
        info.textOK = "SB_PERK_11";
        info.type = AcE_MESSAGE_BOX_TYPE.OK;
        info.keyboardType = UIInput.KeyboardType.Default;
        // The input box calls ChangedCustomName with the entered text.
        info.onChangeCallback = ChangedCustomName;
        AcSingleton<AcUIManager>.Instance.p_messageBox_input.ShowMessage(info);
    }

    private void OnClick_Btn_PerkIcon()
    {
        // The main icon needs no prior selection, unlike the normal icons.
        AcSingleton<AcUIPopupManager>.Instance.p_perkSelect.SetData(PerkDB.AcE_PERK_TYPE.Main);
    }

    private void OnClick_Btn_PerkIconNormal(PerkDB.AcE_PERK_TYPE type)
    {
        // A normal perk can only be chosen once the main slot is set, that is, after SetData ran
        // with is_new false.
        if (!_isSetPerkMain)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("SB_PERK_21", AcE_MESSAGE_BOX_TYPE.ERROR_OK);
            return;
        }

        AcSingleton<AcUIPopupManager>.Instance.p_perkSelect.SetData(type);
    }

    /// <summary>
    /// Parameterless wrappers let each normal button bind its own slot type through EventClick.
    /// </summary>
    public void OnClick_Btn_PerkIconNormal1()
    {
        OnClick_Btn_PerkIconNormal(PerkDB.AcE_PERK_TYPE.Normal_1);
    }

    public void OnClick_Btn_PerkIconNormal2()
    {
        OnClick_Btn_PerkIconNormal(PerkDB.AcE_PERK_TYPE.Normal_2);
    }
}
