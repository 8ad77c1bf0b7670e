/*
 * Shows the preliminary-round board, with one league item for each component found under
 * FirstRound. Awake tags the items with league borders in child order. Each _ChangePart refreshes
 * the scene data, then either fills every item from its matching summary state or, once the
 * tournament has ended, switches all of them to the closed state.
 */
using System.Collections.Generic;
using UnityEngine;

using BlackSurvival;
using BlackSurvival.Model;

public class AcUIL_TournamentPart_Preliminary : AcUIPart
{
    List<AcUIL_Tournament_League_Item> _tournamentItemLeagues = new List<AcUIL_Tournament_League_Item>();

    private void Awake()
    {
        AcGameObject.FindComponentsInchild(AcGameObject.FindChild(this.gameObject, "FirstRound"), ref _tournamentItemLeagues);

        for (int i = 0; i < _tournamentItemLeagues.Count; ++i)
        {
            // The first item gets league border 1, the second gets 2, and so on, so child order
            // decides each item's league.
            _tournamentItemLeagues[i].SetLeague((LeagueBorder)(i + 1));
        }
    } // end of Awake()

    public override void _ChangePart()
    {
        (p_scene as AcUIL_Tournament).UpdateData();

        if (!AcSingleton<AcTournamentManager>.Instance.IsEnd())
        {
            foreach (var item in _tournamentItemLeagues)
            {
                if (AcSingleton<AcTournamentManager>.Instance.p_summary.stateList != null)
                {
                    var state = AcSingleton<AcTournamentManager>.Instance.p_summary.stateList.Find(x => x.LeagueBorder == item.GetLeague());
                    // The flag is true when the user's league border in the summary is higher than
                    // this item's. With no state list, every item gets a default state and true.
                    item.SetData(state, AcSingleton<AcTournamentManager>.Instance.p_summary.leagueBorder > state.LeagueBorder);
                }
                else
                {
                    item.SetData(new TournamentState(), true);
                }
            }
        }
        else // 마감 시간일 경우 마감 상태로 표시
        {
            foreach (var item in _tournamentItemLeagues)
            {
                item.End();
            }
        }
    }

    public override void _ClosePart()
    {
    }

    public override bool _OnBack()
    {
        return false;
    }
} // end of class AcUIL_TournamentPart_Preliminary
