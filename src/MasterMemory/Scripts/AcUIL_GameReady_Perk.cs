/*
 * Shows the player's selected perk preset, with the name and main icon both empty when none is
 * selected. Btn_Change passes the full preset list to the game-ready perk popup. Init must run
 * before UpdateData so the label and sprite are found.
 */
using static PerkApi;
using UnityEngine;

/// <summary>
/// 게임 준비 설정의 퍽. 고른 퍽 프리셋을 보여주고, 변경 버튼(Btn_Change)을 누르면 프리셋 선택 팝업을 연다.
/// </summary>
public class AcUIL_GameReady_Perk : MonoBehaviour
{
    private UILabel _nameLabel;
    private UISprite _iconSprite;

    public void Init()
    {
        AcUIButton.EventClick(gameObject, "Btn_Change", OnClick_Btn, AcE_SOUND_FX_TYPE.UI_BTN);
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel);
        AcGameObject.FindComponent(gameObject, "Sprite_Icon", ref _iconSprite);
    }

    public void UpdateData()
    {
        PerkPreset preset = AcSingleton<AcPlayerInfo>.Instance.p_selectPerkPreset;
        _nameLabel.text = preset == null ? string.Empty : preset.GetName();
        _iconSprite.spriteName = preset == null ? string.Empty : preset.GetPerkData().GetPerkIconName_Main();
    }

    private void OnClick_Btn()
    {
        AcSingleton<AcUIPopupManager>.Instance.p_gameReadySettingPerk.SetData(AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList);
    }
}
