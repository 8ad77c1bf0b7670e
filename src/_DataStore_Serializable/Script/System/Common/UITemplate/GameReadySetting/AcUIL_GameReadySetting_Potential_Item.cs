/*
 * One row of the potential skill list. It shows the skill icon, and it shows both a selection
 * marker and an equip label when the skill is the player's selected potential. A click stores the
 * skill id on AcPlayerInfo, has the potential popup redraw its description and every row's marker,
 * and then refreshes the current screen. In the waiting room, the click also sends the character
 * setup to the server.
 */
using BlackSurvival.Model;

public class AcUIL_GameReadySetting_Potential_Item : AcUIScrollViewItem
{
    #region Object Define
    UISprite _iconSprite;
    UnityEngine.GameObject _selectedObj;
    UnityEngine.GameObject _equipLabelObj;
    #endregion

    UserPotentialSkill _userPotentialSkill;

    #region Override
    protected override void _Init()
    {
        AcUIButton.EventClick(this.gameObject, OnClick_Btn);
        AcGameObject.FindComponent(this.gameObject, "Sprite_Icon", out _iconSprite);
        _selectedObj = AcGameObject.FindChild(this.gameObject, "Sprite_Selected");
        _equipLabelObj = AcGameObject.FindChild(this.gameObject, "Label_Equip");
        AcSingleton<AcUIManager>.Instance.SetUILabel(_equipLabelObj, "Label_Equip", "장착중");
    }

    public override void SetData(object data)
    {
        if (data != null && data is UserPotentialSkill)
        {
            _userPotentialSkill = data as UserPotentialSkill;
            _iconSprite.spriteName = _userPotentialSkill.GetSkillData().GetIconSprite();

            // Each row sets its own marker and label when it gets data, so rows built after a
            // selection change show it without a call to UpdateData.
            CheckingActivated();
        }
    }
    #endregion

    void Select(bool is_select)
    {
        _selectedObj.SetActive(is_select);
    }

    /// <summary>
    /// This is public so the popup's UpdateData can run it again on every row. The marker and the
    /// equip label are both on only when the ids match.
    /// </summary>
    public void CheckingActivated()
    {
        Select(AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId == _userPotentialSkill.skillId);
        _equipLabelObj.SetActive(AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId == _userPotentialSkill.skillId);
    }

    void OnClick_Btn()
    {
        AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId = _userPotentialSkill.skillId;
        // The popup refresh comes after the id is stored, because UpdateData reads
        // p_selectPotentialSkillId to choose the description and the lit row. Unlike the perk row,
        // this click leaves the popup open.
        AcSingleton<AcUIPopupManager>.Instance.p_gameReadySettingPotential.UpdateData();
        if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameReady)
            AcSingleton<AcUIManager>.Instance.p_gameReadyUI.p_gameReadySetting.p_potential.UpdateData();
        else if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_GameWaiting)
        {
            CharacterSkin skin = AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Find(x => x.characterClass == AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass && x.characterSkinType == AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType);
            if (skin == null)
            {
                AcLogger.LogError("[AcUIL_GameReadySetting_Potential_Item.OnClick_Btn] enter character skin is null");
                return;
            }

            // Sends the new potential id together with the first three entries of p_perkList, so
            // that list must hold at least three.
            Ingame_Socket.Instance.ChangeEnterCharacter(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass, AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.activeCharacterSkinType, (int)AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterGrade, AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId, skin.activeLive2D, AcSingleton<AcPlayerInfo>.Instance.p_perkList[0], AcSingleton<AcPlayerInfo>.Instance.p_perkList[1], AcSingleton<AcPlayerInfo>.Instance.p_perkList[2], () =>
            {
                CharacterGrade enterGrade = AcSingleton<AcPlayerInfo>.Instance.p_characters.Find(x => x.characterClass == AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_enterCharacterClass).characterGrade;
                AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.SetData_Player(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_enterCharacterClass, AcSingleton<AcUIManager>.Instance.p_gameWaitingUI.p_partTeamRoom.p_enterSkinCode, (int)enterGrade, AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId, AcSingleton<AcPlayerInfo>.Instance.p_perkList);
                // The potentialSkillId of p_enterCharacter is written only here, after the server
                // call completes and before UpdateEnterCharacter stores it.
                AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.potentialSkillId = _userPotentialSkill.skillId;
                AcSingleton<AcPlayerInfo>.Instance.UpdateEnterCharacter(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter);
            });
        }
        else if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_Tournament)
            AcSingleton<AcUIManager>.Instance.p_tournament.p_gameReadySetting.p_potential.UpdateData();
    }
}
