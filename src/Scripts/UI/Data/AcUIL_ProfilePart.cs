/*
 * Base for profile screen parts. Init sets up the title and the tip button, and each time the part
 * changes, _ChangePart calls the subclass's SetData. Subclasses fill _cachingBattleRecord and
 * _cachingRecordDetailList, which RenderRecordItem reads to fill one record cell.
 */
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 프로필 화면의 항목. 제목과 도움말 버튼을 가지며, 보여질 때 자료를 채운다.
/// </summary>
public abstract class AcUIL_ProfilePart : AcUIPart
{
    protected const string PROFILE_RECORD_ITEM_PREFABS = "UIL_Profile_RecordItem";

    protected BattleRecord _cachingBattleRecord;
    protected List<BattleRecordDetail> _cachingRecordDetailList = new List<BattleRecordDetail>();

    public virtual void Init(bool isActiveTitle, bool isActiveTip, string titleText = "")
    {
        GameObject title = AcSingleton<AcUIManager>.Instance.SetGameObjectActive(gameObject, "Title", isActiveTitle);
        AcSingleton<AcUIManager>.Instance.SetUILabel(title, "Label", titleText);

        GameObject tip = AcSingleton<AcUIManager>.Instance.SetGameObjectActive(gameObject, "Btn_Tip", isActiveTip);
        // SetGameObjectActive returns the found child, and the click is only wired when that child
        // exists; ShowTitleTip does nothing unless overridden.
        if (tip != null)
            AcUIButton.EventClick(tip, () => ShowTitleTip(tip), AcE_SOUND_FX_TYPE.UI_BTN);
    }

    protected abstract void SetData();

    public virtual void ShowTitleTip(GameObject target) { }

    // 전적 한 칸: 받아 둔 시즌 전적에서 종류별 값을 채운다.
    protected void RenderRecordItem(AcUIL_ProfileRecordItem item, AcE_PROFILE_RECORD_ITEM_TYPE type, AcE_PROFILE_GAME_MODE gameMode)
    {
        // These are totals over every cached detail row, computed whatever the type is.
        int play = _cachingRecordDetailList.Sum(x => x.playCount);
        int win = _cachingRecordDetailList.Sum(x => x.winCount);
        int kill = _cachingRecordDetailList.Sum(x => x.playerKillCount);
        int assist = _cachingRecordDetailList.Sum(x => x.assistCount);
        int dead = _cachingRecordDetailList.Sum(x => x.deadCount);
        string rankIcon = string.Empty;
        string rankNumber = string.Empty;
        string count;
        switch (type)
        {
            case AcE_PROFILE_RECORD_ITEM_TYPE.TOP_RANK:
                // A best point of 0 or less shows League.NONE without a lookup.
                // _cachingBattleRecord must be set for this case and for AVERAGE_RANK.
                League league = _cachingBattleRecord.bestLeaguePoint > 0 ? (League)GameDB.league.GetLeagueByPoint(_cachingBattleRecord.bestLeaguePoint) : League.NONE;
                rankIcon = league.GetIconName();
                rankNumber = GameDB.league.GetLevelMarkSprite(league);
                count = league.GetLocalizationName();
                break;
            case AcE_PROFILE_RECORD_ITEM_TYPE.PLAY: count = play.ToString(); break;
            case AcE_PROFILE_RECORD_ITEM_TYPE.WIN: count = win.ToString(); break;
            case AcE_PROFILE_RECORD_ITEM_TYPE.TOTAL_KILL: count = kill.ToString(); break;
            // Example: 10 kills in 4 games gives 2.5, and no games gives 0. The 0.## format keeps
            // at most two decimals.
            case AcE_PROFILE_RECORD_ITEM_TYPE.AVERAGE_KILL: count = (play > 0 ? (float)kill / play : 0f).ToString("0.##"); break;
            case AcE_PROFILE_RECORD_ITEM_TYPE.AVERAGE_RANK: count = _cachingBattleRecord.averageRank.ToString("0.##"); break;
            // Any other type shows (kills + assists) / deaths, with deaths counted as at least 1,
            // so 10 kills, 5 assists and 0 deaths gives 15.
            default: count = ((float)(kill + assist) / Mathf.Max(1, dead)).ToString("0.##"); break;
        }
        // The caption key is built from the enum names, as PROFILE_RECORD_<mode>_<type>.
        item.SetData((rankIcon, rankNumber, count, LocalizationDB.Dynamic("PROFILE_RECORD_" + gameMode + "_" + type)));
        item.gameObject.SetActive(true);
    }

    public override void _ChangePart()
    {
        SetData();
    }

    public override void _ClosePart() { }
}
