/*
 * Drives the stat panel of the character detail screen. Awake wires up the labels, grids and
 * buttons, and Start creates one row per stat type plus four mastery rows. SetData fills the stat
 * rows for the owned grade, or for five stars when the character is not owned, and then refreshes
 * the mastery rows. UpdateData_Promotion shows progress toward the next grade and the star count.
 * UpdateData_PromotionBtn sets the promotion button state and also runs on every inventory update
 * while the panel is enabled. The button handlers open the story, ability or promotion popups, or
 * request the enhance from the server.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_CharacterDetail_Stat : MonoBehaviour
{
    #region Member Variables

    /// <summary>
    /// SetData indexes this list by the stat enum's integer value, so it relies on CreateStatItems
    /// adding one row per value in enum order.
    /// </summary>
    List<AcUIL_CharacterDetail_Stat_Item> _statItemList = new List<AcUIL_CharacterDetail_Stat_Item>();
    /// <summary>
    /// Holds MAX_MASTERY_COUNT rows, so UpdateMasteryData shows only that many of its seven weapon
    /// entries.
    /// </summary>
    List<AcUIL_CharacterDetail_Mastery_Item> _masteryItemList = new List<AcUIL_CharacterDetail_Mastery_Item>();

    // Character Info
    UILabel _nameLabel;
    UIGrid _statGrid;

    // Mastery Item
    UIGrid _masteryGrid;
    /// <summary>
    /// Shown only when a displayed mastery row carries a random bonus; Clear hides it.
    /// </summary>
    GameObject _maysteryTooltipBtnObj;

    // Promotion
    UIGrid _starGrid;
    
    /// <summary>
    /// Parent of the progress slider, percent label and promotion button; it is hidden for
    /// five-star characters.
    /// </summary>
    GameObject _promotionObj;
    UISlider _promotionSlider;
    UISprite _promotionSliderSprite;
    AcUIButton _promotionBtn;
    GameObject _promotionBtnIconObj;
    UILabel _promotionBtnDescLabel;
    UILabel _promotionPercentLabel;

    #endregion
    
    #region MonoBehaviour Functions

    void Awake()
    {
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel, false);
        AcGameObject.FindComponent(gameObject, "Grid_Stat", ref _statGrid, false);
        AcGameObject.FindComponent(gameObject, "Grid_Mastery", ref _masteryGrid, false);

        // EventClick returns the button object, which is kept so it can be shown or hidden and can
        // serve as the tooltip anchor.
        _maysteryTooltipBtnObj = AcUIButton.EventClick(gameObject, "Button_MasteryTooltip", OnClick_Btn_MasteryTooltip, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Button_Diary", OnClick_Btn_Diary, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Diary", "실험 일지", true);
        AcUIButton.EventClick(gameObject, "Button_CharacterAbility", OnClick_Btn_CharacterAbility, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_CharacterAbility", "능력치", true);

        AcGameObject.FindComponent(gameObject, "Grid_Star", ref _starGrid, false);

        _promotionObj = AcGameObject.FindChild(gameObject, "Promotion");
        AcGameObject.FindComponent(_promotionObj, "Slider_Promotion", ref _promotionSlider, false);
        // The foreground sprite is looked up under the slider, so the slider lookup just above
        // must succeed first.
        AcGameObject.FindComponent(_promotionSlider.gameObject, "Sprite_Foreground", ref _promotionSliderSprite, false);
        AcGameObject.FindComponent(_promotionObj, "Button_Promotion", ref _promotionBtn, false);
        AcUIButton.EventClick(_promotionBtn.gameObject, "Button_Promotion", OnClick_Btn_Promotion, AcE_SOUND_FX_TYPE.UI_BTN);
        _promotionBtnIconObj = AcGameObject.FindChild(_promotionBtn.gameObject, "Sprite_Icon");
        AcGameObject.FindComponent(_promotionBtn.gameObject, "Label_PromotionDesc", ref _promotionBtnDescLabel, false);
        AcGameObject.FindComponent(_promotionObj, "Label_PromotionPercent", ref _promotionPercentLabel, false);
    }
    
    void Start()
    {
        // SetData indexes the rows created here, so it must not run before Start; on an empty list
        // the indexer throws.
        CreateStatItems();
        CreateMasteryItems();
    }

    void OnEnable()
    {
        // OnDisable removes the same handler, so inventory changes refresh the button only while
        // the panel is enabled.
        AcSingleton<AcPlayerInfo>.Instance.p_invenManager.OnUpdateInven += UpdateData_PromotionBtn;
    }

    void OnDisable()
    {
        AcSingleton<AcPlayerInfo>.Instance.p_invenManager.OnUpdateInven -= UpdateData_PromotionBtn;
    }

    #endregion

    #region CreateUI_Functions

    public void SetData(CharacterClassData characterClassData)
    {
        // Clear runs first, so the name, stars, promotion group and tooltip button stay hidden
        // until their own update methods run.
        Clear();
        
        CharacterGrade characterGrade = CharacterGrade.FIVE_STAR; // 캐릭터를 보유하지 않았을 때 임시로 5성 스탯을 보여긴다. 이는 무조건 5성을 기준으로 데이터가 만들어지기 때문.

        // An owned character uses its grade from the player's list. The grade's integer value is
        // passed as the level to GetSelectLevelAbilityData.
        if(AcSingleton<AcUIManager>.Instance.p_characterDetailUI.IsHaveCharacterForSelectedCharacter())
            characterGrade = AcSingleton<AcPlayerInfo>.Instance.p_characters.Find(x => x.characterClass == characterClassData.characterNum).characterGrade;

        // Returns before UpdateMasteryData, so the rows keep the values from the previous call.
        if(characterGrade == CharacterGrade.NONE)
        {
            AcLogger.LogError("[LobbyCharacterDetailStat.SetStat] characterGrade is none");
            return;
        }

        CharacterStat stat = characterClassData.GetSelectLevelAbilityData((int)characterGrade);

        // Each row receives the current value and its matching max value, which the row turns into
        // two slider fractions.
        foreach(AcUIL_CharacterDetail_Stat_Item.AcE_STAT_TYPE statType in AcEnum.GetValues<AcUIL_CharacterDetail_Stat_Item.AcE_STAT_TYPE>())
        {
            switch(statType)
            {
                case AcUIL_CharacterDetail_Stat_Item.AcE_STAT_TYPE.Offence:
                    _statItemList[(int)statType].SetData(statType, stat.offence, stat.MaxOffence);
                    break;
                case AcUIL_CharacterDetail_Stat_Item.AcE_STAT_TYPE.Defence:
                    _statItemList[(int)statType].SetData(statType, stat.defence, stat.MaxDefence);
                    break;
                case AcUIL_CharacterDetail_Stat_Item.AcE_STAT_TYPE.Health:
                    _statItemList[(int)statType].SetData(statType, stat.health, stat.MaxHeath);
                    break;
                case AcUIL_CharacterDetail_Stat_Item.AcE_STAT_TYPE.Stamina:
                    _statItemList[(int)statType].SetData(statType, stat.stamina, stat.MaxStamina);
                    break;
            }
        }

        UpdateMasteryData();
    }

    /// <summary>
    /// Adds one row per enum value in enum order, then repositions the grid once after all rows
    /// exist.
    /// </summary>
    void CreateStatItems()
    {
        foreach(AcUIL_CharacterDetail_Stat_Item.AcE_STAT_TYPE statType in AcEnum.GetValues<AcUIL_CharacterDetail_Stat_Item.AcE_STAT_TYPE>())
        {
            _statItemList.Add(AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_CharacterDetail_Stat_Item>(_statGrid.transform, "UIL_CharacterDetail_Stat_Item", true));
        }

        _statGrid.Reposition();
    }

    void CreateMasteryItems()
    {
        const int MAX_MASTERY_COUNT = 4;
        
        for(int i = 0; i < MAX_MASTERY_COUNT; i++)
        {
            _masteryItemList.Add(AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_CharacterDetail_Mastery_Item>(_masteryGrid.transform, "UIL_CharacterDetail_Mastery_Item", true));
        }

        _masteryGrid.Reposition();
    }

    /// <summary>
    /// Always reads ability[0] of the selected class, so mastery does not change with the displayed
    /// grade. The seven weapon types get their base familiarity, and each type in randomMasteryType
    /// gets additionalFamiliarity as a bonus. The list is then sorted and as many entries as there
    /// are rows are shown.
    /// </summary>
    void UpdateMasteryData()
    {
        CharacterClassData selectedCharacterClassData = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData;
        CharacterStat stat = selectedCharacterClassData.ability[0];

        List<AcUIL_CharacterDetail_Mastery_Item.GradeInfo> masteryDataList = new List<AcUIL_CharacterDetail_Mastery_Item.GradeInfo>();
        masteryDataList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo {weaponType = AcE_WEAPON_TYPE.PUNCH, baseValue = stat.punchFamiliarity});
        masteryDataList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo {weaponType = AcE_WEAPON_TYPE.BLADE, baseValue = stat.bladeFamiliarity});
        masteryDataList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo {weaponType = AcE_WEAPON_TYPE.BOW, baseValue = stat.bowFamiliarity});
        masteryDataList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo {weaponType = AcE_WEAPON_TYPE.BLUNT, baseValue = stat.bluntFamiliarity});
        masteryDataList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo {weaponType = AcE_WEAPON_TYPE.GUN, baseValue = stat.gunFamiliarity});
        masteryDataList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo {weaponType = AcE_WEAPON_TYPE.STAB, baseValue = stat.stabFamiliarity});
        masteryDataList.Add(new AcUIL_CharacterDetail_Mastery_Item.GradeInfo {weaponType = AcE_WEAPON_TYPE.THROW, baseValue = stat.throwFamiliarity});
        
        foreach(var randomType in selectedCharacterClassData.randomMasteryType)
        {
            // Find returns the first matching entry; a random type outside the seven is skipped,
            // and a repeated type just sets the same bonus again.
            AcUIL_CharacterDetail_Mastery_Item.GradeInfo gradeInfo = masteryDataList.Find(x => x.weaponType == randomType);
            if(gradeInfo != null)
            {
                gradeInfo.additionalValue = stat.additionalFamiliarity;
            }
        }
        
        // Sorts by base plus bonus, highest first. For example, BLADE at 3 with no bonus and BOW
        // at 2 with a bonus of 2 put BOW (4) ahead of BLADE.
        masteryDataList.Sort((x, y) => (y.baseValue + y.additionalValue).CompareTo(x.baseValue + x.additionalValue));

        bool existTooltip = false;
        for(int i = 0; i < masteryDataList.Count; i++)
        {
            // Entries past the last row are dropped.
            if(_masteryItemList.Count <= i)
                break;

            _masteryItemList[i].SetData(masteryDataList[i]);

            // The tooltip button appears when any displayed entry has a bonus of at least 0.1 in
            // magnitude; entries cut off by the break are not checked.
            if(existTooltip == false &&
               Mathf.Abs(masteryDataList[i].additionalValue) >= 0.1f)
            {
                existTooltip = true;
            }
        }

        _maysteryTooltipBtnObj.SetActive(existTooltip);
    }

    public void UpdateSkinName()
    {
        _nameLabel.text = LocalizationDB.CharacterSkinName(AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_characterDetailSkin.p_selectedSkinType);
    }

    /// <summary>
    /// Only shows the star grid; the star count itself is left as it was.
    /// </summary>
    public void UpdateData_FreeTrial()
    {
        _starGrid.gameObject.SetActive(true);
    }

    public void UpdateData_Promotion()
    {
        // Reads the character from the player's list, while UpdateData_PromotionBtn and
        // UpdateCharacterGrade read the detail UI's list.
        Character selectedCharacter = AcSingleton<AcPlayerInfo>.Instance.p_characters.Find(x => x.characterClass == AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData.characterNum);

        // 최고진급일 경우
        if(selectedCharacter.characterGrade == CharacterGrade.FIVE_STAR)
        {
            _promotionObj.SetActive(false);
        }
        else
        {
            float percent = 100f;
            CharacterGradeData characterGradeData = GameDB.character.GetCharacterGradeData(selectedCharacter.characterGrade);
            
            // percent is the fraction of enhanceExp toward the grade's max exp. A max of zero or
            // less keeps 100f, which the slider and colour lerps clamp to 1.
            if(characterGradeData.p_maxExp > 0)
            {
                percent = (float)selectedCharacter.enhanceExp / characterGradeData.p_maxExp;
            }

            StringBuilder percentTextBuilder = new StringBuilder();
            percentTextBuilder.Append(LocalizationDB.Dynamic("적응도"));
            percentTextBuilder.Append(" : ");

            // Values strictly between 0 and 1 percent keep one decimal so small progress does not
            // read as 0; other values are truncated. For example, 3 of 1000 shows 0.3%, and 456 of
            // 1000 shows 45%.
            if(0 < percent * 100 && percent * 100 < 1)
                percentTextBuilder.Append((percent * 100).ToString("N1"));
            else
                percentTextBuilder.Append((int)(percent * 100));

            percentTextBuilder.Append("%");
            
            _promotionObj.SetActive(true);
            _promotionPercentLabel.text = percentTextBuilder.ToString();

            _promotionSlider.value = Mathf.Lerp(0f, 1f, percent);
            // The bar's bottom gradient moves between two fixed colours as progress grows.
            _promotionSliderSprite.gradientBottom = Color.Lerp(NGUIMath.HexToColor(0x7376B7FFu), NGUIMath.HexToColor(0xD4D5E9FFu), percent);

            UpdateData_PromotionBtn();
        }

        // Runs for five-star characters too, so the stars update even when the promotion group is
        // hidden.
        UpdateCharacterGrade();
    }

    /// <summary>
    /// Enables the first characterGrade stars, so the grade's integer value is used as the star
    /// count.
    /// </summary>
    void UpdateCharacterGrade()
    { 
        _starGrid.gameObject.SetActive(true);
        Character character = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_characters.Find(x => x.characterClass == AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData.characterNum);

        for(int i = 0; i < _starGrid.transform.childCount; i++)
        {
            _starGrid.transform.GetChild(i).gameObject.SetActive(i < (int)character.characterGrade);
        }

        _starGrid.Reposition();
    }

    /// <summary>
    /// A dead character gets a disabled button with the dead label. Otherwise the button is
    /// enabled, and it shows the promote label once enhanceExp reaches the grade's max exp, or only
    /// its icon before then. Five-star characters leave the button as it was.
    /// </summary>
    void UpdateData_PromotionBtn()
    {
        Character selectedCharacter = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_characters.Find(x => x.characterClass == AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData.characterNum);

        if(selectedCharacter == null)
        {
            AcLogger.LogError("[LobbyCharaterDetailButtons.SetPromotionButton] selectedCharacter is null");
            return;
        }

        if(selectedCharacter.characterGrade != CharacterGrade.FIVE_STAR)
        {
            CharacterStatus characterStatus = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.GetEnterCharacterStatus(selectedCharacter.characterClass);
            if(characterStatus == CharacterStatus.DEAD)
            {
                _promotionBtnDescLabel.text = LocalizationDB.Dynamic("사망");
                _promotionBtn.Enable(false);
                return;
            }
            
            CharacterGradeData curCharacterGradeData = GameDB.character.GetCharacterGradeData(selectedCharacter.characterGrade);
            
            if(curCharacterGradeData == null)
            {
                AcLogger.DebugRed("[LobbyCharacterDetail.Buttons.SetPormotionButton] characterGradeData is Null");
            }

            _promotionBtn.Enable(true);

            if(selectedCharacter.enhanceExp >= curCharacterGradeData.p_maxExp)
            {
                _promotionBtnDescLabel.text = LocalizationDB.Dynamic("진급");
            }
            else
            {
                _promotionBtnIconObj.SetActive(true);
                _promotionBtnDescLabel.text = string.Empty;
            }
        }
    }
    
    /// <summary>
    /// Hides everything the update methods show; each of them turns back on only what it needs.
    /// </summary>
    public void Clear()
    {
        _nameLabel.text = string.Empty;
        _starGrid.gameObject.SetActive(false);
        _promotionObj.SetActive(false);
        _promotionBtnIconObj.SetActive(false);
        _promotionBtnDescLabel.text = string.Empty;
        _maysteryTooltipBtnObj.gameObject.SetActive(false);
    }

    #endregion

    #region Function Return Type Void

    void OnClick_Btn_MasteryTooltip()
    {
        // The tooltip text key is built from the character number, and the tooltip is anchored to
        // the right of the tooltip button.
        CharacterClassData characterClassData = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData;

        AcLogger.Debug("[MasteryItem.SetTooltipContents] characterNumber is {0}", characterClassData.characterNum);
            
        AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessage(
            string.Empty, 
            LocalizationDB.Dynamic("Lobby_RUI/Character/Mastery_INFO_" + characterClassData.characterNum),
            _maysteryTooltipBtnObj,
            E_DIRECTION.Right,
            0f,
            0f);
    }

    void OnClick_Btn_Diary()
    {
        // The story record is unlocked only when the player owns the selected character.
        AcSingleton<AcUIPopupManager>.Instance.p_characterStory.SetData(new AcUIL_CharacterDetail_Story_Popup.PopupData
        {
            characterClass = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData.characterNum,
            isUnlockRecord = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.IsHaveCharacterForSelectedCharacter()
        });
    }

    void OnClick_Btn_CharacterAbility()
    {
        Character character = AcSingleton<AcPlayerInfo>.Instance.p_characters.Find(x => x.characterClass == AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData.characterNum);
        // A character the player does not own opens the ability popup at one star, while SetData
        // shows five stars for such a character.
        CharacterGrade characterGrade = character == null ? CharacterGrade.ONE_STAR : character.characterGrade;

        AcSingleton<AcUIPopupManager>.Instance.p_characterStat.SetData(new AcUIL_CharacterDetail_Stat_Popup.CharacterData
        {
            characterClassData = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData,
            characterGrade = characterGrade
        });
    }

    /// <summary>
    /// Does nothing while matchmaking reports that it is waiting. With full exp it requests the
    /// enhance at once, stores the returned character and plays the promotion animation from the
    /// old grade to the returned one. With less exp it opens the promotion popup for the character.
    /// </summary>
    void OnClick_Btn_Promotion()
    {
        if(AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
        {
            return;
        }
        
        Character selectedCharacter = AcSingleton<AcPlayerInfo>.Instance.p_characters.Find(x => x.characterClass == AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_selectedCharacterClassData.characterNum);
        CharacterGradeData characterGradeData = GameDB.character.GetCharacterGradeData(selectedCharacter.characterGrade);

        if(selectedCharacter.enhanceExp >= characterGradeData.p_maxExp)
        {
            CharacterApi.RequestCharacterEnhance(selectedCharacter.characterClass, (res) =>
            {
                AcSingleton<AcPlayerInfo>.Instance.ChangeCharacterData(res.character);
                AcSingleton<AcUIPopupManager>.Instance.p_characterPromotionAni.SetData(new AcUIL_CharacterDetail_Promotion_Ani_Popup.PopupData
                {
                    isPromotionSuccess = true,
                    character = res.character,
                    curCharacterGrade = selectedCharacter.characterGrade,
                    nextCharacterGrade = res.character.characterGrade,
                });
            });

            return;
        }

        AcSingleton<AcUIPopupManager>.Instance.p_characterPromotion.SetData(selectedCharacter);
    }
    
    #endregion
}
