using System;
using BlackSurvival.Model;

/// <summary>
/// 팀원 전체 보기. 팀원 상태에 더해 팀원별 알림과 부활 시간을 보여준다.
/// </summary>
public class AllTeamView : TeamViewParent
{
    public AllTeamView(TeamPlayerViewEntry[] playerViewEntries, TeamPlayer[] teamPlayers, ItemToolTip itemTooltip) : base(playerViewEntries, teamPlayers)
    {
        Array.ForEach(playerViewEntries, entry => entry.SetItemTooltip(itemTooltip));
    }

    public void InitPlayers(TeamPlayer[] teamPlayers)
    {
        InitPlayer(teamPlayers);
    }

    public void ShowTeamPlayerLog(TeamPlayerLog log)
    {
        TeamPlayerViewEntry entry = Find(log.nickName);
        if (entry != null)
            entry.ShowLog(log);
    }

    /// <summary>
    /// 부활 시작 알림의 설명에는 부활까지 걸리는 초가 들어 있다.
    /// </summary>
    public void ShowReviveTime(TeamPlayerLog log)
    {
        TeamPlayerViewEntry entry = Find(log.nickName);
        if (entry != null)
            entry.ShowReviveTime(float.Parse(log.desc));
    }

    public void ClearTeamPlayerLog()
    {
        foreach (TeamPlayerStatusViewEntry entry in ctl)
            ((TeamPlayerViewEntry)entry).alert.Clear();
    }

    private TeamPlayerViewEntry Find(string nickName)
    {
        return Array.Find(ctl, x => x.isdirty && x.userNickName == nickName) as TeamPlayerViewEntry;
    }
}
