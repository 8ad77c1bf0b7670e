/*
 * Fills the help popup's title and description from text keys built from the league number.
 */
using BlackSurvival.Model;

/// <summary>
/// 성장 퀘스트 리그별 도움말 팝업.
/// </summary>
public class AcUIL_Quest_Help_Popup : AcUIPopup
{
    protected override void _SetData(object data)
    {
        // The boxed value is unboxed as LeagueTypeDetail before the int cast, and "00" pads it so
        // that league 3 gives the suffix "03".
        int league = (int)(LeagueTypeDetail)data;
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "QUEST_GROWTH_LEAGUE_" + league.ToString("00"));
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Desc", "QUEST_GROWTH_HELP_" + league.ToString("00"));
    }

    protected override void _Close() { }
}
