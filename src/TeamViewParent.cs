/*
 * Binds an array of team player view entries to team player data and refreshes them from the team
 * game context. The constructor stores the entries and fills them in order from the players array.
 * The update methods then touch only entries whose isdirty flag is set, matching them to players
 * by nickname.
 */
using UnityEngine;

public class TeamViewParent {
    protected TeamPlayerStatusViewEntry[] ctl;
    protected bool isVertical;

    public TeamViewParent(TeamPlayerStatusViewEntry[] playerViewEntries, TeamPlayer[] teamPlayers) {
        ctl = playerViewEntries;
        InitPlayer(teamPlayers);
    }

    protected void InitPlayer(TeamPlayer[] players) {
        Clear();

        // Only as many entries as the shorter array are filled: with 4 entries and 3 players, the
        // fourth entry gets no profile.
        var count = Mathf.Min(ctl.Length, players.Length);

        for (int i = 0; i < count; i++) {
            ctl[i].SetProfile(players[i].userNumber, players[i].nickName, players[i].eventTexture,
                players[i].hp, players[i].totalHp, players[i].level, players[i].fieldType,
                players[i].weaponType, players[i].veteranGrade, players[i].isSlayer, players[i].equipments);
        }
    }

    public void UpdateTeamPlayerStatus() {
        var teamGameContext = Ingame.inst.game.Casting<TeamGameContext>();
        if (teamGameContext == null) 
            return;

        for (int i = 0; i < ctl.Length; i++) {
            if (ctl[i].isdirty && teamGameContext.IsMyTeamPlayer(ctl[i].userNickName)) {
                // An entry whose nickname has no team player is left unchanged.
                var teamPlayer = teamGameContext.GetTeamPlayer(ctl[i].userNickName);
                if (teamPlayer != null) {
                    ctl[i].UpdateStatus(teamPlayer.hp, teamPlayer.totalHp, 
                        teamPlayer.level, teamPlayer.fieldType, teamPlayer.weaponType, 
                        teamPlayer.veteranGrade, teamPlayer.equipments);
                }
            }
        }
    }

    public void UpdateSlayer() {
        var teamGameContext = Ingame.inst.game.Casting<TeamGameContext>();
        if (teamGameContext == null)
            return;

        for (int i = 0; i < ctl.Length; i ++) {
            if (ctl[i].isdirty && teamGameContext.IsMyTeamPlayer(ctl[i].userNickName)) {
                var enemyInfo = teamGameContext.GetEnemyInfomation(ctl[i].userNickName);
                ctl[i].SetSlayer(enemyInfo.isSlayer);
            }
        }
    }

    /// <summary>
    /// Unlike the other updates, this needs no team game context and passes the same field type to
    /// every flagged entry.
    /// </summary>
    public void UpdateTeamSameField(int myFieldType) {
        for (int i = 0; i < ctl.Length; i++) {
            if (ctl[i].isdirty) {
                ctl[i].UpdateSameField(myFieldType);
            }
        }
    }

    public void Clear() {
        for (int i = 0; i < ctl.Length; i++) {
            if (ctl[i].isdirty) {
                ctl[i].Clear();
            }
        }
    }
}
