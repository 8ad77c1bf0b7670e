/*
 * Builds the end-of-game player list by filling up to ten fixed rows from a list of field
 * character statuses. Rows are ordered by rank, or in team modes by team outcome, and rows past
 * the list are hidden. UserLeft only records a nickname, so a row is marked as left only by an
 * update that runs after that call. A detail button switches every active row between two views,
 * and each opening starts back in the non-equipment view.
 */
using BlackSurvival;
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using System.Linq;

public class Ingame_Result_Players : Ingame_Panel<Ingame_Result_Players>
{
    public UIScrollView scrollView;
    public UIGrid grid;
    /// <summary>
    /// Ten rows looked up once in _Awake; index i maps to UserListInfo_{i+1:00}, so index 0 is
    /// UserListInfo_01.
    /// </summary>
    private ResultPlayerItem[] players;

    /// <summary>
    /// Nicknames only accumulate for the panel's lifetime; UserLeft skips duplicates.
    /// </summary>
    private List<string> leftUserNicknames = new List<string>();

    public UILabel detailButton;
    /// <summary>
    /// True while rows show the equipment view; flipped by OnClickDetail and reset to false in
    /// OnOpen.
    /// </summary>
    private bool isWeaponePanel = false;

    /// <summary>
    /// Count of statuses from the last update, which can be more than the ten rows shown.
    /// </summary>
    public int FieldCharacterCount
    {
        get; set;
    }

    protected override void _Awake()
    {
        leftUserNicknames = new List<string>();
        players = new ResultPlayerItem[10];
        for (int i = 0; i < 10; ++i)
        {
            players[i] = AcGameObject.FindComponent<ResultPlayerItem>(transform, string.Format("Panel_Rank/Grid/UserListInfo_{0:00}", i + 1));
        }
    }

    public void UpdatePlayerStatusObserver(List<FieldCharacterStatus> fieldCharacters)
    {
        var mode = Spectator.inst.PlayMode;

        // OrderBy builds a new list, so the caller's list keeps its order; it is a stable sort, so
        // equal ranks keep their input order.
        fieldCharacters = fieldCharacters.OrderBy(x => x.rank).ToList();

        FieldCharacterCount = fieldCharacters.Count;
        for (int i = 0; i < 10; ++i)
        {
            var item = players[i];
            // Rows past the list are hidden through their parent; for example, six statuses hide
            // rows 7 to 10.
            if (i >= fieldCharacters.Count)
            {
                item.GetParent().gameObject.SetActive(false);
                continue;
            }

            var status = fieldCharacters[i];
            if (status == null)
            {
                item.GetParent().gameObject.SetActive(false);
                continue;
            }
            item.GetParent().gameObject.SetActive(true);
            item.SetResult(status, mode);

            // This is checked after SetResult, against the nickname the row reports.
            if (leftUserNicknames.Contains(item.GetNickName()))
            {
                item.UserLeft();
            }
        }

        grid.Reposition();
        scrollView.ResetPosition();
    }

    public void UpdatePlayerStatus(List<FieldCharacterStatus> fieldCharacters)
    {
        var mode = Ingame.inst.game.PlayMode;
        if(mode == PlayMode.TEAM || mode == PlayMode.TEAM_PRIVATE)
        {
            // List.Sort reorders the caller's list in place and is not stable. In a draw, the
            // comparer puts the local team first: x on the team and y not gives
            // false.CompareTo(true) = -1. Otherwise winning teams come first, and rank is ignored.
            fieldCharacters.Sort((x, y) =>
            {

                // Fetched for every comparison; if the cast yields null, all entries compare
                // equal.
                var game = Ingame.inst.game.Casting<TeamGameContext>();
                if (game != null && game.Result == TeamGameContext.TeamResult.DRAW)
                {
                    return game.IsSameTeam(y.teamNumber).CompareTo(game.IsSameTeam(x.teamNumber));
                }
                else if (game != null)
                {
                    return (game.GetTeamResult(y.teamNumber) == TeamGameContext.TeamResult.WIN).CompareTo(game.GetTeamResult(x.teamNumber) == TeamGameContext.TeamResult.WIN);
                }
                else
                {
                    return 0;
                }
            });
        }
        else
        {
            fieldCharacters = fieldCharacters.OrderBy(x => x.rank).ToList();
        }

        FieldCharacterCount = fieldCharacters.Count;
        for (int i = 0; i < 10; ++i)
        {
            var item = players[i];
            if(i >= fieldCharacters.Count)
            {
                item.GetParent().gameObject.SetActive(false);
                continue;
            }

            var status = fieldCharacters[i];
            if(status == null)
            {
                item.GetParent().gameObject.SetActive(false);
                continue;
            }
            item.GetParent().gameObject.SetActive(true);
            item.SetResult(status, mode);

            if(leftUserNicknames.Contains(item.GetNickName()))
            {
                item.UserLeft();
            }
        }

        grid.Reposition();
        scrollView.ResetPosition();
    }

    public void UserLeft(string nickname)
    {
        if(!leftUserNicknames.Contains(nickname))
        {
            leftUserNicknames.Add(nickname);
        }
    }

    public void OnClickDetail()
    {
        isWeaponePanel = !isWeaponePanel;
        SetActive(isWeaponePanel);
    }
    private void SetActive(bool isEquipmentView)
    {
        string buttonText = isEquipmentView == true ? "결과조회" : "장비조회";
        detailButton.text = LocalizationDB.Dynamic(buttonText);
        
        for(int i = 0; i < players.Length; i++)
        {
            // This tests the row's own activeSelf, not the parent object that the updates toggle.
            if (players[i].gameObject.activeSelf == true)
            {
                players[i].ChangeView(isEquipmentView);
            }
        }
    }
    protected override void OnOpen()
    {
        isWeaponePanel = false;
        SetActive(isWeaponePanel);

    }

    public void OnClickLeft()
    {
        // In the observer scene the click goes to the observer result panel, and this panel is not
        // closed.
        if(AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.Observer))
        {
            if(Ingame_Panel<Observer_Result>.inst != null)
            {
                Ingame_Panel<Observer_Result>.inst.OnClickLeft();
            }
            return;
        }

        close();
    }

    public void OnClickClose()
    {
        close();
    }

    protected override void OnClose()
    {
        // Closing turns the chat button back on when the result panel exists.
        if(Ingame_Panel<Ingame_Result>.inst != null)
        {
            Ingame_Panel<Ingame_Result>.inst.ChattingButtonOn();
        }
    }
}
