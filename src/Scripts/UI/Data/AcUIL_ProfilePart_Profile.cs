/*
 * Fills the profile summary panel: the most-played character with its skin, the researcher level
 * and icons, the experience bar, the next level reward and the nickname, plus season records for
 * each game mode. Init finds the widgets, wires the nickname change button and builds one tab per
 * modeInfoDic entry. SetData requests the character play count and fills everything inside that
 * callback, then selects the NORMAL tab. Selecting a tab requests the current season battle
 * record, filters its detail list by battle mode into cached fields shared with the base class,
 * and renders one record item for each record type listed for that mode.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_ProfilePart_Profile : AcUIL_ProfilePart
{
    private SkinRenderer _skinRenderer; // 캐릭터
    private UILabel _characterNameLabel; // 캐릭터 이름

    private UISprite _leftLevelSprite;
    private UISprite _rightLevelSprite;

    private UILabel _userLevelLabel;
    
    private UITable _nameTable;
    private UISprite _tournamentTitleSprite;
    private UILabel _userNickNameLabel; // 유저 닉네임

    private UISlider _expSlider; // 경험치
    private UILabel _userExpLabel; // 경험치 수치

    private UILabel _rewardCountLabel; // 보상 수치
    private UISprite _rewardSprite; // 보상

    private UILabel _mostCharacterNameLabel; // 수렵한 동물
    private UILabel _mostCharacterPlayCountLabel; // 최다 수렵한 동물

    private UIGrid _modeGrid;
    private List<AcUIL_ProfileRecordItem> _recordItemList = new List<AcUIL_ProfileRecordItem>();
    private UIGrid _recordGrid;
    
    /// <summary>
    /// For each mode this holds the tab button child name, the tab label localization key and the
    /// ordered record item types. SetModeRecord uses the list both to size the item pool and to
    /// choose each row's type.
    /// </summary>
    private readonly Dictionary<AcE_PROFILE_GAME_MODE, (string, string, List<AcE_PROFILE_RECORD_ITEM_TYPE>)>
        modeInfoDic =
            new Dictionary<AcE_PROFILE_GAME_MODE, (string, string, List<AcE_PROFILE_RECORD_ITEM_TYPE>)>
            {
                {
                    AcE_PROFILE_GAME_MODE.NORMAL, ("UIL_SmallTab_Classic", "개인전", new List<AcE_PROFILE_RECORD_ITEM_TYPE>
                    {
                        AcE_PROFILE_RECORD_ITEM_TYPE.TOP_RANK,
                        AcE_PROFILE_RECORD_ITEM_TYPE.PLAY,
                        AcE_PROFILE_RECORD_ITEM_TYPE.WIN,
                        AcE_PROFILE_RECORD_ITEM_TYPE.AVERAGE_KILL,
                    })
                },
                {
                    AcE_PROFILE_GAME_MODE.TEAM, ("UIL_SmallTab_Team", "팀대전", new List<AcE_PROFILE_RECORD_ITEM_TYPE>
                    {
                        AcE_PROFILE_RECORD_ITEM_TYPE.PLAY,
                        AcE_PROFILE_RECORD_ITEM_TYPE.WIN,
                        AcE_PROFILE_RECORD_ITEM_TYPE.KDA
                    })
                }
            };

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }

    public override void Init(bool isActiveTitle, bool isActiveTip, string titleText = "")
    {
        base.Init(isActiveTitle, isActiveTip, titleText);

        AcGameObject.FindComponent(gameObject, "UIL_SkinRenderer", ref _skinRenderer);
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _characterNameLabel);

        AcGameObject.FindComponent(gameObject, "Sprite_Lv_L", ref _leftLevelSprite);
        AcGameObject.FindComponent(gameObject, "Sprite_Lv_R", ref _rightLevelSprite);

        AcGameObject.FindComponent(gameObject, "Label_Lv", ref _userLevelLabel);

        AcGameObject.FindComponent(gameObject, "Table", ref _nameTable);
        // The title sprite and the nickname label are searched for under the name table, which
        // UpdateNickname repositions after the text changes.
        AcGameObject.FindComponent(_nameTable.gameObject, "Sprite_TournamentTitle", ref _tournamentTitleSprite);
        AcGameObject.FindComponent(_nameTable.gameObject, "Label_NickName", ref _userNickNameLabel);

        AcGameObject.FindComponent(gameObject, "Slider_Promotion", ref _expSlider);
        AcGameObject.FindComponent(gameObject, "Label_Ex", ref _userExpLabel);

        var temp = AcGameObject.FindChild(gameObject, "BP_Reward");
        AcGameObject.FindComponent(temp, "Label_Count", ref _rewardCountLabel);
        AcGameObject.FindComponent(temp, "Sprite_Icon", ref _rewardSprite);

        temp = AcGameObject.FindChild(gameObject, "PlayCharacter");
        AcGameObject.FindComponent(temp, "Label_Name", ref _mostCharacterNameLabel);
        AcGameObject.FindComponent(temp, "Label_Count", ref _mostCharacterPlayCountLabel);
        AcGameObject.FindComponent(gameObject, "Grid", ref _modeGrid);
        AcGameObject.FindComponent(gameObject, "Grid_RecordItem", ref _recordGrid);
        
        AcUIButton.EventClick(gameObject, "Btn_Change", OnClickNickChangeButton, AcE_SOUND_FX_TYPE.UI_BTN);

        // Each tab's lambda captures its own iteration variable, so each tab passes its own mode.
        foreach (var mode in modeInfoDic)
        {
            temp = AcUITabButton.EventClick(AcE_TOOGLE_GROUP.L_Profile_Record, _modeGrid.gameObject, mode.Value.Item1,
                () => { OnClickTabButton(mode.Key); }, AcE_SOUND_FX_TYPE.UI_BTN);
            AcSingleton<AcUIManager>.Instance.SetUILabel(temp, "Label_Selected", mode.Value.Item2, true);
            AcSingleton<AcUIManager>.Instance.SetUILabel(temp, "Label_UnSelected", mode.Value.Item2, true);
        }
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "Season_Review_Top_Character_Count", true);
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Reward", "PROFILE_LEVEL_01", true);
        // Lays out the tabs once all of them have been created.
        _modeGrid.Reposition();
    }


    protected override void SetData()
    {
        // All profile fields are set inside this callback. On error it returns before selecting a
        // tab, so the panel keeps its earlier contents.
        AcSingleton<AcStatisticsManager>.Instance.RequestCharacterPlayCount((playCount, err) =>
        {
            if (err != null)
            {
                return;
            }
            if (playCount != null && AcSingleton<AcPlayerInfo>.Instance.p_characters != null)
            {
                // A count of zero means there is no most-played character, so the else branch
                // below shows the entering character's default skin.
                var active = playCount.mostPlayedCharacterCount > 0;
                // The renderer starts hidden when there is a most-played character and is turned
                // back on once that character's class data is found. If the class lookup fails,
                // the renderer stays hidden.
                _skinRenderer.gameObject.SetActive(!active);
                var classData = GameDB.character.Find((int)playCount.mostPlayedCharacter);
                if (classData != null && active)
                {
                    _characterNameLabel.text = classData.Name;
                    var playerCharacter =
                        AcSingleton<AcPlayerInfo>.Instance.p_characters.Find(x =>
                            x.characterClass == classData.characterNum);
                    _skinRenderer.gameObject.SetActive(true);
                    // Uses the skin the player has equipped on that character when they own it,
                    // and otherwise the class default skin.
                    _skinRenderer.SetSkin(playerCharacter?.activeCharacterSkinType ?? classData.defaultSkinCode);
                }
                else
                {
                    _characterNameLabel.text = string.Empty;
                    var playerCharacter =
                        GameDB.character.Find(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass);
                    if (playerCharacter != null)
                    {
                        _skinRenderer.SetSkin(playerCharacter.defaultSkinCode);
                    }
                }

                // Shows an empty name when the character lookup fails, even if the play count is
                // above zero.
                _mostCharacterNameLabel.text = classData?.Name ?? string.Empty;
                _mostCharacterPlayCountLabel.text =
                    LocalizationDB.StringFormat("{0}회", playCount.mostPlayedCharacterCount);

                // The researcher level is derived from total researcher experience, and both side
                // sprites show the same level icon.
                var researcherLevel = GameDB.researcherLevel.GetLevel(AcSingleton<AcPlayerInfo>.Instance.p_user
                    .researcherExp);
                _userLevelLabel.text = researcherLevel.ToString();

                _leftLevelSprite.spriteName = GameDB.researcherLevel.GetLevelIconName(researcherLevel);
                _rightLevelSprite.spriteName = GameDB.researcherLevel.GetLevelIconName(researcherLevel);

                var researcherTitle = GameDB.product.FindResearcherTitle(AcSingleton<AcPlayerInfo>.Instance.p_user.researcherTitleCode);

                // The tournament title sprite is hidden when the title code matches no researcher
                // title.
                _tournamentTitleSprite.gameObject.SetActive(researcherTitle != null);
                _tournamentTitleSprite.spriteName =  researcherTitle?.p_texture ?? string.Empty;
                
                // Called after the title sprite is shown or hidden, so the table re-layout
                // accounts for it.
                UpdateNickname();

                var currentLevelData = GameDB.researcherLevel.GetLevelData(researcherLevel);
                var nextLevelData = GameDB.researcherLevel.GetNextLevelData(researcherLevel);

                // maxExp is the experience still needed for the next level, floored at zero, and
                // currentExp is the progress within the current level. Example: current level
                // minimum 100, next level minimum 250 and total 180 give currentExp 80 and maxExp
                // 70, so the label reads 80/150 and the slider is about 0.53.
                var maxExp = Mathf.Max(0, nextLevelData.minExp - AcSingleton<AcPlayerInfo>.Instance.p_user.researcherExp);
                var currentExp = AcSingleton<AcPlayerInfo>.Instance.p_user.researcherExp - currentLevelData.minExp;

                _userExpLabel.text = string.Format("{0}/{1}", currentExp, maxExp + currentExp);
                _expSlider.value = (float)currentExp / (float)(maxExp + currentExp);

                // At the level one below maxLevel, the bar is shown full with 0/0 and no reward;
                // this overwrites the values just computed.
                if (researcherLevel == GameDB.researcherLevel.maxLevel - 1)
                {
                    _userExpLabel.text = "0/0";
                    _expSlider.value = 1f;
                    _rewardSprite.spriteName = string.Empty;
                    _rewardCountLabel.text = LocalizationDB.Dynamic("없음");
                }
                else
                {
                    _rewardSprite.spriteName = nextLevelData.rewardGoods.GetSpriteName();
                    _rewardCountLabel.text = nextLevelData.rewardGoods.amount.ToString();
                }
            }
            // Runs whenever the request succeeds, including when playCount or the character list
            // is null.
            OnClickTabButton(AcE_PROFILE_GAME_MODE.NORMAL);
        });
    }

    private void OnClickNickChangeButton()
    {
        // The popup opens only if the nickname change product is found in the product table.
        var productInfo = GameDB.product.Find(AcProductConfig.GetProductId(ProductName.NICKNAME_CHANGE));
        if (productInfo != null)
        {
            AcSingleton<AcUIPopupManager>.Instance.p_nickChange.SetData(productInfo);
        }
    }

    private void OnClickTabButton(AcE_PROFILE_GAME_MODE gameMode)
    {
        AcUITabButton.ActiveTabButtonUI(AcE_TOOGLE_GROUP.L_Profile_Record, modeInfoDic[gameMode].Item1);

        if (modeInfoDic.ContainsKey(gameMode))
        {
            AcSingleton<AcStatisticsManager>.Instance.RequestSeasonBattleRecord(
                AcE_STATISTICS_TYPE.CURRENT_SEASON_BATTLE_RECORD, (res, err) =>
                {
                    if (err != null)
                    {
                        return;
                    }

                    // The record and the filtered details are stored in fields shared with the
                    // base class before SetModeRecord renders the rows.
                    _cachingBattleRecord = res.battleRecord;
                    switch (gameMode)
                    {
                        case AcE_PROFILE_GAME_MODE.NORMAL:
                            // NORMAL keeps details of battle modes 20 and 30, and TEAM keeps mode
                            // 40. Any other mode leaves the cached detail list unchanged.
                            _cachingRecordDetailList = res.recordDetailList.FindAll(x =>
                                x.battleMode == 20 || x.battleMode == 30);
                            break;
                        case AcE_PROFILE_GAME_MODE.TEAM:
                            _cachingRecordDetailList = res.recordDetailList.FindAll(x => x.battleMode == 40);
                            break;
                    }
                    
                    SetModeRecord(gameMode);
                });    
        }
    }
    
    private void SetModeRecord(AcE_PROFILE_GAME_MODE gameMode)
    {
        var resultTuple = modeInfoDic[gameMode];

        // Grows the shared item pool to the mode's record type count. Switching from TEAM (3
        // types) to NORMAL (4) creates one more item, and switching back reuses it.
        for (var i = _recordItemList.Count; i < resultTuple.Item3.Count; i++)
        {
            var goldItem = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ProfileRecordItem>(
                _recordGrid.transform, PROFILE_RECORD_ITEM_PREFABS);
            _recordItemList.Add(goldItem);
            goldItem.Init();
        }

        for (var i = 0; i < _recordItemList.Count; i++)
        {
            // Example: with 4 pooled items and TEAM's 3 types, the fourth item is hidden.
            if (i >= resultTuple.Item3.Count)
            {

                _recordItemList[i].gameObject.SetActive(false);
            }
            else
            {
                RenderRecordItem(_recordItemList[i], resultTuple.Item3[i], gameMode);
            }
        }

        _recordGrid.Reposition();
    }
    
    /// <summary>
    /// Reads the current nickname from the player info and re-lays out the name table, so the title
    /// sprite and nickname stay arranged after the text changes.
    /// </summary>
    public void UpdateNickname()
    {
        _userNickNameLabel.text = AcSingleton<AcPlayerInfo>.Instance.p_user.nickname;
        _nameTable.Reposition();
    }
}
