/*
 * A share screen that fills in the base class's QR sprite and info. SetInfo shows the localized
 * nickname, the rank given to SetIndividualRankData, the kill count from SetBattleResult, the
 * user's researcher title and the current in-game player's skin. Rank and result must be set
 * before the base class calls SetInfo.
 */
using BlackSurvival.Model;

/// <summary>
/// 게임 결과 자랑하기 화면. 내 캐릭터, 순위, 처치 수를 QR 코드와 함께 보여준다.
/// </summary>
public class AcUIB_Share : AcUI_Share
{
    private UILabel _rankLabel;
    private UILabel _killLabel;
    private int _showRank;
    private BattleResult _battleResult;

    protected override void _Awake()
    {
        // Passing false suppresses the missing-component warning. _nameLabel and the title sprites
        // are fields of the base class.
        AcGameObject.FindComponent(gameObject, "Label_Name", ref _nameLabel, false);
        AcGameObject.FindComponent(gameObject, "Label_Rank", ref _rankLabel, false);
        AcGameObject.FindComponent(gameObject, "Label_Kill", ref _killLabel, false);
        AcGameObject.FindComponent(gameObject, "Sprite_Title", ref _titleSprite, false);
        AcGameObject.FindComponent(gameObject, "Sprite_Title_Label", ref _titleLabelSprite, false);
    }

    public void SetIndividualRankData(int showRank)
    {
        _showRank = showRank;
    }

    public void SetBattleResult(BattleResult battleResult)
    {
        _battleResult = battleResult;
    }

    protected override void SetQRCodeSprite()
    {
        // Simplified Chinese gets its own QR sprite, and every other language uses the global one.
        qrCodeSprite.spriteName = LocalizationDB.language == SupportLanguage.ChineseSimplified ? "Boast_Lobby_QR_Chaina" : "Boast_Lobby_QR_Global";
    }

    protected override void SetInfo()
    {
        _nameLabel.text = string.Format(LocalizationDB.Dynamic("SB_NICKNAME_01"), AcSingleton<AcPlayerInfo>.Instance.p_user.nickname);
        // If SetIndividualRankData was never called, this shows the default 0.
        _rankLabel.text = _showRank.ToString();
        // Shows "0" kills when no battle result was set.
        _killLabel.text = _battleResult == null ? "0" : _battleResult.playerKillCount.ToString();
        SetTitleSprite(GameDB.product.FindResearcherTitle(AcSingleton<AcPlayerInfo>.Instance.p_user.researcherTitleCode));
        skinRenderer.SetSkin(Ingame.inst.player.SkinType, false, false, true);
    }
}
