/*
 * Popup listing temporary bans. On open it fetches the ban list and shows the mode section and the
 * character section only when their descriptions are non-empty. It then repositions the table so
 * the hidden sections leave no gap.
 */
using UnityEngine;

public class AcUIL_BanPopup : AcUIPopup
{
    protected override void _Awake()
    {
        gameObject.FindComponent("Table", out _tb);

        gameObject.FindComponent("Label_ModeDesc", out _lblModeDesc);
        gameObject.FindComponent("Label_CharacterDesc", out _lblCharacterDesc);

        _goBanMode = _tb.gameObject.FindChild("Mode");
        _goBanCharacter = _tb.gameObject.FindChild("Charater");

        // The title and section headings are set from literal strings passed straight to
        // SetUILabel.
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "출전 제한 리스트");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_ModeTitle", "게임 모드 금지");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_ModeSubTitle", "일시적으로 해당 게임 모드를 이용할 수 없습니다.");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_CharacterTitle", "캐릭터 금지");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_CharacterSubTitle", "일시적으로 해당 캐릭터는 출전할 수 없습니다.");
    }

    protected override void _SetData(object data)
    {
        // The loading overlay is hidden as soon as the response arrives, before the error check,
        // so a failed request only logs and leaves the sections unchanged.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        RequestDelegate.request<CharacterApi.BanListResult>(CharacterApi.characterBanList(), (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            var modeStr = res.GetModeBanDesc();
            _goBanMode.SetActive(modeStr.Length > 0);
            _lblModeDesc.text = modeStr;

            // The character ban text is built for the class of the player's entered character.
            var characterStr = res.GetCharacterBanDesc(AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter.characterClass);
            _goBanCharacter.SetActive(characterStr.Length > 0);
            _lblCharacterDesc.text = characterStr;

            // Reposition runs after both sections are toggled, so the table's layout reflects only
            // the visible ones.
            _tb.Reposition();
        });
      
    }

    protected override void _Close()
    {
        
    }

    private UITable _tb;
    private UILabel _lblModeDesc;
    private UILabel _lblCharacterDesc;
    private GameObject _goBanMode;
    private GameObject _goBanCharacter;
}
