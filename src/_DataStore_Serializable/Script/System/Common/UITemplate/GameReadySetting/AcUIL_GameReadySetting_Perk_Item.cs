/*
 * One row of the perk preset list. It shows a preset's name, its main and special icons and its
 * two normal perk icons, and it marks itself when it is the player's selected preset. A click
 * stores the preset as the player's selection on AcPlayerInfo, closes the perk popup and refreshes
 * the current screen. In the waiting room, the click also sends the character setup to the server
 * and updates the team room once that call completes. SetData writes into the widgets that _Init
 * looks up.
 */
using BlackSurvival.Model;
using static PerkApi;
using EnumDefinition;

public class AcUIL_GameReadySetting_Perk_Item : AcUIScrollViewItem {
    #region Object Define
    UnityEngine.GameObject _selectedObj;

    UILabel _nameLabel;
    UISprite _perkMainIconSprite;
    UISprite _perkSpecialIconSprite;
    /// <summary>
    /// This array is indexed by Perk_Get_Type.NORMAL_0 and NORMAL_1, so those values must be 0 and
    /// 1 to fit its two slots.
    /// </summary>
    UISprite[] _perkNormalIconSprites = new UISprite[2];
    #endregion

    PerkPreset _perkPreset;

    #region Override
    protected override void _Init()
    {
        AcUIButton.EventClick(this.gameObject, OnClick_Btn);
        _selectedObj = AcGameObject.FindChild(this.gameObject, "Sprite_Selected");
        AcSingleton<AcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Selected", "장착중");
        AcGameObject.FindComponent(this.gameObject, "Label_Name", out _nameLabel);
        AcGameObject.FindComponent(this.gameObject, "Sprite_Icon", out _perkMainIconSprite);
        AcGameObject.FindComponent(this.gameObject, "Sprite_Skill_01", out _perkSpecialIconSprite);
        AcGameObject.FindComponent(this.gameObject, "Sprite_Skill_02", out _perkNormalIconSprites[(int)Perk_Get_Type.NORMAL_0]);
        AcGameObject.FindComponent(this.gameObject, "Sprite_Skill_03", out _perkNormalIconSprites[(int)Perk_Get_Type.NORMAL_1]);
    }

    public override void SetData(object data)
    {
        // The marker is hidden first, so a marker lit for earlier data does not stay on when the
        // item gets new data or a value that is not a preset.
        Clear();

        if (data != null && data is PerkPreset)
        {
            _perkPreset = data as PerkPreset;
            _nameLabel.text = _perkPreset.GetName();
            _perkMainIconSprite.spriteName = _perkPreset.GetPerkData().GetPerkIconName_Main();
            _perkSpecialIconSprite.spriteName = _perkPreset.GetPerkData().GetPerkIconName_Speical();
            // The two normal-slot icons come from separate perk lookups on the preset. The main
            // and special icons both come from GetPerkData.
            _perkNormalIconSprites[(int)Perk_Get_Type.NORMAL_0].spriteName = _perkPreset.GetPerkData_NormalFirst().GetPerkIconName_Normal();
            _perkNormalIconSprites[(int)Perk_Get_Type.NORMAL_1].spriteName = _perkPreset.GetPerkData_NormalSecond().GetPerkIconName_Normal();

            // This only turns the marker on. A preset that is not the selection stays unmarked
            // because of the Clear call above.
            if (AcSingleton<AcPlayerInfo>.Instance.p_selectPerkPreset == _perkPreset)
                Select(true);
        }
    }
    #endregion

    void Clear()
    {
        _selectedObj.SetActive(false);
    }

    public void Select(bool is_select)
    {
        _selectedObj.SetActive(is_select);
    }

    public void OnClick_Btn()
    {
        // Only this row is marked. Other rows' markers are not cleared here, because the popup is
        // closed right after.
        Select(true);
        AcSingleton<AcPlayerInfo>.Instance.p_selectPerkPreset = _perkPreset;

        AcSingleton<AcUIPopupManager>.Instance.p_gameReadySettingPerk.Close();

        if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameReady)
            AcSingleton<AcUIManager>.Instance.p_gameReadyUI.p_gameReadySetting.p_perk.UpdateData();
        else if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameWaiting)
        {
            // Finds the owned skin that matches the enter character's class and active skin type,
            // to read its activeLive2D flag for the server call.
            CharacterSkin skin = AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Find(x => x.characterClass == AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass && x.characterSkinType == AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType);
            // When no skin is found the method stops, but the new selection and the popup close
            // above have already taken effect.
            if (skin == null)
            {
                AcLogger.LogError("[AcUIL_GameReadySetting_Perk_Item.OnClick_Btn] enter character skin is null");
                return;
            }

            // The three perk values sent are read from p_perkList, not from _perkPreset, so that
            // list must hold at least three entries.
            Ingame_Socket.Instance.ChangeEnterCharacter(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass, AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType, (int)AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterGrade, AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId, skin.activeLive2D, AcSingleton<AcPlayerInfo>.Instance.p_perkList[0], AcSingleton<AcPlayerInfo>.Instance.p_perkList[1], AcSingleton<AcPlayerInfo>.Instance.p_perkList[2], () =>
            {
                // This runs when the call completes. The grade is found among the player's
                // characters by the team room's enter class, and then the slot, the stored enter
                // character and the perk display are refreshed.
                CharacterGrade enterGrade = AcSingleton<AcPlayerInfo>.Instance.p_characters.Find(x => x.characterClass == AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_enterCharacterClass).characterGrade;
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.SetData_Player(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_enterCharacterClass, AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_enterSkinCode, (int)enterGrade, AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId, AcSingleton<AcPlayerInfo>.Instance.p_perkList);
                AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter);
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.SetPerk(_perkPreset);
            });
        }
        else if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_Tournament)
            AcSingleton<AcUIManager>.Instance.p_tournament.p_gameReadySetting.p_perk.UpdateData();
    }
}
