/*
 * Shows the player's selected potential skill by name and icon, and opens the potential selection
 * popup when clicked. Init must run before UpdateData, because it finds the label and sprite that
 * UpdateData writes to. UpdateData reads the selected skill id from the shared AcPlayerInfo
 * singleton.
 */
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 게임 준비 설정의 잠재력. 고른 잠재력 스킬을 보여주고, 누르면 잠재력 선택 팝업을 연다.
/// </summary>
public class AcUIL_GameReady_Potential : MonoBehaviour
{
    private UILabel _nameLabel;
    private UISprite _iconSprite;

    public void Init()
    {
        AcUIButton.EventClick(gameObject, OnClick_Btn, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_Icon", ref _iconSprite);
    }

    public void UpdateData()
    {
        // An id of 0 means nothing is selected yet. The user's activated potential skill is
        // written back into the shared player info, so later readers see that id as the selection.
        if (AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId == 0)
            AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId = AcSingleton<AcPlayerInfo>.Instance.p_user.activatedPotentialSkillId;
        SkillData skillData = GameDB.skill.Find(AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId);
        // An id with no matching skill data leaves both the name and the icon empty.
        _nameLabel.text = skillData == null ? string.Empty : skillData.GetName();
        _iconSprite.spriteName = skillData == null ? string.Empty : skillData.GetIconSprite();
    }

    private void OnClick_Btn()
    {
        AcSingleton<AcUIPopupManager>.Instance.p_gameReadySettingPotential.SetData();
    }
}
