/// <summary>
/// Share screen for the selected character skin. On back navigation it closes itself and reports
/// the event as handled whenever the base handler returns false. It picks one of two QR sprites
/// depending on whether the interface language is Simplified Chinese. SetInfo reads the skin
/// currently selected in the character detail UI and fills the nickname, skin name and researcher
/// title from it. It then finds that skin's entry, so the skin renderer knows whether to use its
/// Live2D form. The labels and sprites are located by child name in _Awake.
/// </summary>
public class AcUIL_Share : AcUI_Share
{
    UILabel _skinLabel;

    protected override void _Awake()
    {
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Name", ref _nameLabel, false);
        AcGameObject.FindComponent<UILabel>(gameObject, "Label_Skin", ref _skinLabel, false);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Title", ref _titleSprite, false);
        AcGameObject.FindComponent<UISprite>(gameObject, "Sprite_Title_Label", ref _titleLabelSprite, false);
    }

    public override bool _OnBack()
    {
        if (!base._OnBack())
        {
            Close();
            return true;
        }
        return false;
    }

    protected override void SetQRCodeSprite()
    {
        qrCodeSprite.spriteName = LocalizationDB.language == SupportLanguage.ChineseSimplified ? "Boast_Lobby_QR_Chaina" : "Boast_Lobby_QR_Global";
    }

    protected override void SetInfo()
    {
        int skinId = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_characterDetailSkin.p_selectedSkinType;

        _nameLabel.text = string.Format(LocalizationDB.Dynamic("SB_NICKNAME_01"), AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);
        _skinLabel.text = LocalizationDB.CharacterSkinName(skinId);

        SetTitleSprite(GameDB.product.FindResearcherTitle(AcSingleton<AcPlayerInfo>.Instance.p_user.researcherTitleCode));

        var skin = AcSingleton<AcUIManager>.Instance.p_characterDetailUI.p_characterDetailSkin.p_characterSkins.Find(x => x.characterSkinType == skinId);
        skinRenderer.SetSkin(skinId, skin.activeLive2D, false, true);
    }
}
