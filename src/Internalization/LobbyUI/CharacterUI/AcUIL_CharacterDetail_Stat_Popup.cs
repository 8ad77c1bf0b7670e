/*
 * Shows a popup with a character's four base stats at a chosen star level, a play-guide
 * description and the weapon mastery values. _Awake binds five star tabs and caches the min and
 * max labels of each stat row. _SetData stores the CharacterData and fills the description and
 * mastery list. It then highlights the tab for the character's grade and calls that tab's handler,
 * so the stat labels match the selected tab. Each tab handler reads the ability data for its star
 * level and passes it to SetCharacterStat. The tab, wiki and tooltip handlers all read
 * _characterData, so _SetData must first have received a CharacterData.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class AcUIL_CharacterDetail_Stat_Popup : AcUIPopup {
    /// <summary>
    /// Input to _SetData: the class data supplies the description, mastery and per-level stats, and
    /// the grade picks which star tab opens first.
    /// </summary>
    public class CharacterData {
        public CharacterClassData characterClassData;
        public BlackSurvival.Model.CharacterGrade characterGrade;
    }

    private UILabel _attackMinValueLabel;
    private UILabel _attackMaxValueLabel;

    private UILabel _defenceMinValueLabel;
    private UILabel _defenceMaxValueLabel;

    private UILabel _healthMinValueLabel;
    private UILabel _healthMaxValueLabel;

    private UILabel _staminaMinValueLabel;
    private UILabel _staminaMaxValueLabel;

    private UILabel _descLabel;
    private GameObject _wikiBtnObj;

    private UIGrid _masteryGrid;
    private GameObject _maysteryTooltipBtnObj;
    /// <summary>
    /// Mastery row widgets are created on demand and reused across _SetData calls; the list only
    /// grows.
    /// </summary>
    private List<AcUIL_CharacterDetail_Mastery_Item> _masteryItemList = new List<AcUIL_CharacterDetail_Mastery_Item>();

    /// <summary>
    /// Set only when _SetData receives a CharacterData, and null until then.
    /// </summary>
    private CharacterData _characterData;

    #region VIRTUAL

    /// <summary>
    /// Registers the five star tabs in one toggle group, each bound to the handler that loads the
    /// stats for its own star level.
    /// </summary>
    protected override void _Awake() {
        AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, gameObject, "Tab_OneStar", this.OnClick_Tab_OneStar, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, gameObject, "Tab_TwoStar", this.OnClick_Tab_TwoStar, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, gameObject, "Tab_ThreeStar", this.OnClick_Tab_ThreeStar, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, gameObject, "Tab_FourStar", this.OnClick_Tab_FourStar, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, gameObject, "Tab_FiveStar", this.OnClick_Tab_FiveStar, AcE_SOUND_FX_TYPE.UI_BTN);

        // Each stat row is a child object whose Label_Stat caption is set through the UI manager,
        // and whose Min and Max value labels are cached for SetCharacterStat.
        GameObject attackObj = null;
        attackObj = AcGameObject.FindChild(gameObject, "Attack");
        AcSingleton<AcUIManager>.Instance.SetUILabel(attackObj, "Label_Stat", "공격력", true);
        AcGameObject.FindComponent(attackObj, "Label_MinValue", ref _attackMinValueLabel);
        AcGameObject.FindComponent(attackObj, "Label_MaxValue", ref _attackMaxValueLabel);

        GameObject defenceObj = null;
        defenceObj = AcGameObject.FindChild(gameObject, "Defence");
        AcSingleton<AcUIManager>.Instance.SetUILabel(defenceObj, "Label_Stat", "방어력", true);
        AcGameObject.FindComponent(defenceObj, "Label_MinValue", ref _defenceMinValueLabel);
        AcGameObject.FindComponent(defenceObj, "Label_MaxValue", ref _defenceMaxValueLabel);

        GameObject healthObj = null;
        healthObj = AcGameObject.FindChild(gameObject, "Health");
        AcSingleton<AcUIManager>.Instance.SetUILabel(healthObj, "Label_Stat", "체력", true);
        AcGameObject.FindComponent(healthObj, "Label_MinValue", ref _healthMinValueLabel);
        AcGameObject.FindComponent(healthObj, "Label_MaxValue", ref _healthMaxValueLabel);

        GameObject staminaObj = null;
        staminaObj = AcGameObject.FindChild(gameObject, "Stamina");
        AcSingleton<AcUIManager>.Instance.SetUILabel(staminaObj, "Label_Stat", "스테미너", true);
        AcGameObject.FindComponent(staminaObj, "Label_MinValue", ref _staminaMinValueLabel);
        AcGameObject.FindComponent(staminaObj, "Label_MaxValue", ref _staminaMaxValueLabel);

        AcGameObject.FindComponent(gameObject, "Label_Desc", ref _descLabel);
        // The wiki button object is kept so its inner label can be set here and Start can hide it
        // by language.
        _wikiBtnObj = AcUIButton.EventClick(gameObject, "Button_Wiki", OnClick_Btn_Wiki, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(_wikiBtnObj, "Label_Use", "인벤캐릭터공략", true);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_MasteryTitle", "숙련도", true);
        AcGameObject.FindComponent(gameObject, "Grid_Mastery", ref _masteryGrid);
        // Kept so UpdateMasteryData can show the tooltip button only when some mastery has an
        // additional value.
        _maysteryTooltipBtnObj = AcUIButton.EventClick(gameObject, "Button_MasteryTooltip", OnClick_Btn_MasteryTooltip, AcE_SOUND_FX_TYPE.UI_BTN);
    }

    /// <summary>
    /// Hides the wiki button when the localization language is Simplified Chinese, and shows it for
    /// every other language.
    /// </summary>
    private void Start() {
        {
            _wikiBtnObj.SetActive(LocalizationDB.language != SupportLanguage.ChineseSimplified);
        }
    }

    /// <summary>
    /// A data object of another type, or null, is ignored and leaves the previous character on
    /// screen.
    /// </summary>
    protected override void _SetData(object data) {
        CharacterData temp = data as CharacterData;
        if (null != temp) {
            _characterData = temp;
            UpdateDesc();
            UpdateMasteryData();

            // Highlights the grade's tab and calls its handler so the stat labels show that star
            // level. A grade not listed here changes neither the tab nor the labels.
            switch (_characterData.characterGrade) {
            case BlackSurvival.Model.CharacterGrade.ONE_STAR:
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, "Tab_OneStar");
                this.OnClick_Tab_OneStar();
                break;
            case BlackSurvival.Model.CharacterGrade.TWO_STAR:
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, "Tab_TwoStar");
                this.OnClick_Tab_TwoStar();
                break;
            case BlackSurvival.Model.CharacterGrade.THREE_STAR:
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, "Tab_ThreeStar");
                this.OnClick_Tab_ThreeStar();
                break;
            case BlackSurvival.Model.CharacterGrade.FOUR_STAR:
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, "Tab_FourStar");
                this.OnClick_Tab_FourStar();
                break;
            case BlackSurvival.Model.CharacterGrade.FIVE_STAR:
                AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Character_Detail_Stat_Popup, "Tab_FiveStar");
                this.OnClick_Tab_FiveStar();
                break;
            default:
                break;
            }
        }
    }

    protected override void _Close() {

    }

    /// <summary>
    /// The result is a title line from the class name, a blank line, then each Guide_play entry on
    /// its own line. For example, two entries give "title\n\nentry1\nentry2".
    /// </summary>
    private void UpdateDesc() {
        var descBuilder = new StringBuilder();
        descBuilder.Append(Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}의 특성", _characterData.characterClassData.Name)));
        descBuilder.Append('\n');

        var descList = _characterData.characterClassData.Guide_play;
        for (int i = 0; i < descList.Length; i++) {
            descBuilder.Append('\n');
            descBuilder.Append(descList[i]);
        }

        _descLabel.text = descBuilder.ToString();
    }

    private void UpdateMasteryData() {
        // Only ability[0] feeds the mastery list, and this runs only from _SetData, so the mastery
        // rows do not change when the star tab changes.
        CharacterStat allGradeAbility = _characterData.characterClassData.ability[0];
        List<AcUIL_CharacterDetail_Mastery_Item.GradeInfo> gradeInfoList = new List<AcUIL_CharacterDetail_Mastery_Item.GradeInfo>();
        // Seven entries, one per weapon type, each holding that type's base familiarity.
        gradeInfoList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo() { weaponType = AcE_WEAPON_TYPE.PUNCH, baseValue = allGradeAbility.punchFamiliarity });
        gradeInfoList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo() { weaponType = AcE_WEAPON_TYPE.BLADE, baseValue = allGradeAbility.bladeFamiliarity });
        gradeInfoList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo() { weaponType = AcE_WEAPON_TYPE.BOW, baseValue = allGradeAbility.bowFamiliarity });
        gradeInfoList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo() { weaponType = AcE_WEAPON_TYPE.BLUNT, baseValue = allGradeAbility.bluntFamiliarity });
        gradeInfoList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo() { weaponType = AcE_WEAPON_TYPE.GUN, baseValue = allGradeAbility.gunFamiliarity });
        gradeInfoList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo() { weaponType = AcE_WEAPON_TYPE.STAB, baseValue = allGradeAbility.stabFamiliarity });
        gradeInfoList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo() { weaponType = AcE_WEAPON_TYPE.THROW, baseValue = allGradeAbility.throwFamiliarity });

        // Each weapon type listed in randomMasteryType gets additionalFamiliarity as its
        // additional value. A type that is not among the seven is skipped, and a duplicate sets
        // the same value again.
        foreach (var randomType in _characterData.characterClassData.randomMasteryType) {
            var info = gradeInfoList.Find(x => x.weaponType == randomType);
            if (null != info) {
                info.additionalValue = allGradeAbility.additionalFamiliarity;
            }
        }

        // Sorts by total familiarity, highest first. For example, totals 3, 7.5 and 5 come out as
        // 7.5, 5, 3. List.Sort is not stable, so equal totals may appear in any order.
        gradeInfoList.Sort((x, y) => {
            return (y.baseValue + y.additionalValue).CompareTo(x.baseValue + x.additionalValue);
        });

        // Creates only the missing rows. With seven entries and three existing items, four are
        // made; a zero or negative count creates none, and the grid is repositioned only when new
        // rows were added.
        int needCreateCount = gradeInfoList.Count - _masteryItemList.Count;
        for (int i = 0; i < needCreateCount; i++) {
            _masteryItemList.Add(AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_CharacterDetail_Mastery_Item>(_masteryGrid.transform, "UIL_CharacterDetail_Mastery_Item", true));
        }

        if (needCreateCount > 0) {
            _masteryGrid.Reposition();
        }

        // Rows are filled in sorted order. The tooltip button is shown once any entry has an
        // additional value of at least 0.1 in magnitude, so values very close to zero count as
        // none.
        bool isRequireTooltip = false;
        for (int i = 0; i < gradeInfoList.Count; i++) {
            if (_masteryItemList.Count <= i) {
                break;
            }
            _masteryItemList[i].SetData(gradeInfoList[i]);

            if (!isRequireTooltip && Mathf.Abs(gradeInfoList[i].additionalValue) >= 0.1f) {
                isRequireTooltip = true;
            }
        }

        _maysteryTooltipBtnObj.SetActive(isRequireTooltip);
    }

    /// <summary>
    /// Min labels take the base fields and max labels take the Max properties of the same
    /// CharacterStat.
    /// </summary>
    private void SetCharacterStat(CharacterStat characterStat) {
        _attackMinValueLabel.text = characterStat.offence.ToString();
        _attackMaxValueLabel.text = characterStat.MaxOffence.ToString();

        _defenceMinValueLabel.text = characterStat.defence.ToString();
        _defenceMaxValueLabel.text = characterStat.MaxDefence.ToString();

        _healthMinValueLabel.text = characterStat.maxHealth.ToString();
        _healthMaxValueLabel.text = characterStat.MaxHeath.ToString();

        _staminaMinValueLabel.text = characterStat.maxStamina.ToString();
        _staminaMaxValueLabel.text = characterStat.MaxStamina.ToString();
    }

    /// <summary>
    /// Only characterClassData is null-checked here, so _SetData must have run first. This tab
    /// passes level 1, and the other tabs pass 2 to 5 in the same way.
    /// </summary>
    public void OnClick_Tab_OneStar() {
        if (null == _characterData.characterClassData) {
            return;
        }
        SetCharacterStat(_characterData.characterClassData.GetSelectLevelAbilityData(1));
    }

    public void OnClick_Tab_TwoStar() {
        if (null == _characterData.characterClassData) {
            return;
        }
        SetCharacterStat(_characterData.characterClassData.GetSelectLevelAbilityData(2));
    }

    public void OnClick_Tab_ThreeStar() {
        if (null == _characterData.characterClassData) {
            return;
        }
        SetCharacterStat(_characterData.characterClassData.GetSelectLevelAbilityData(3));
    }

    public void OnClick_Tab_FourStar() {
        if (null == _characterData.characterClassData) {
            return;
        }
        SetCharacterStat(_characterData.characterClassData.GetSelectLevelAbilityData(4));
    }

    public void OnClick_Tab_FiveStar() {
        if (null == _characterData.characterClassData) {
            return;
        }
        SetCharacterStat(_characterData.characterClassData.GetSelectLevelAbilityData(5));
    }
    
    /// <summary>
    /// Does nothing while the matching UI reports it is waiting. Otherwise it opens GuideLink
    /// through Application.OpenURL, or shows an error box when the link is null or empty.
    /// </summary>
    public void OnClick_Btn_Wiki() {
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true)) {
            return;
        }

        if (string.IsNullOrEmpty(_characterData.characterClassData.GuideLink)) {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("URL이 존재하지 않거나 \\n 올바르지 않습니다.", AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
            return;
        }
        Application.OpenURL(_characterData.characterClassData.GuideLink);
    }

    /// <summary>
    /// The tooltip text key ends with the character number; for example, character 12 gives
    /// "Lobby_RUI/Character/Mastery_INFO_12". The tooltip is anchored to the right of the tooltip
    /// button.
    /// </summary>
    private void OnClick_Btn_MasteryTooltip() {
        AcLogger.Debug("[MasteryItem.SetTooltipContents] characterNumber is {0}", _characterData.characterClassData.characterNum);
        AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessage(string.Empty, LocalizationDB.Dynamic("Lobby_RUI/Character/Mastery_INFO_" + _characterData.characterClassData.characterNum), _maysteryTooltipBtnObj, E_DIRECTION.Right);
    }

    #endregion
}
