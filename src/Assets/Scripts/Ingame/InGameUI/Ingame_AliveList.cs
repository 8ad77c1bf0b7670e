/*
 * Shows a closable in-game panel listing up to ten players from the game's enemy information,
 * along with either a team score header or an alive counter, and a recon button. _Awake caches ten
 * prebuilt row slots. OnInit draws the panel once and subscribes to enemy-update and team-score
 * events, and _OnDestroy removes those subscriptions. Each refresh fetches the player list, sorts
 * it with CompareEnemy and fills the slots in order, hiding the unused ones. Score text is pushed
 * from events, and the recon label is updated from the character's count and then from the
 * server's reply.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using UnityEngine;


public class Ingame_AliveList : Ingame_Panel<Ingame_AliveList>
{
    protected List<AliveListItem> UserListInfo;
    protected UIScrollView ScrollPanel;
    private GameObject Panel;

    protected ArchTweenButton reconButton;
    private UILabel reconLabel;

    private UILabel lbToolTip_EquipedItem_Info_Name;
    private UILabel lbToolTip_EquipedItem_Info_Desc;

    protected GameObject team;
    protected GameObject classic;
    private UILabel aliveCount;

    private UILabel myTeamScore;
    private UILabel otherTeamScore;

    /// <summary>
    /// Number of row slots in the prefab; players past the tenth in sorted order get no row.
    /// </summary>
    private const int MAX_USER_LIST = 10;
    /// <summary>
    /// Used only as the denominator in the recon label; the remaining count comes from the
    /// character or the server reply.
    /// </summary>
    private const int MAX_RECON_COUNT = 2;

    protected override void _Awake()
    {
        SetOption(Ingame_Panel<Ingame_AliveList>.Options.Closable);

        ScrollPanel = AcGameObject.FindComponent<UIScrollView>(transform, "ListScroll");
        reconButton = AcGameObject.FindComponent<ArchTweenButton>(transform, "Btn_Reconnoiter");
        reconLabel = AcGameObject.FindComponent<UILabel>(transform, "Btn_Reconnoiter/Label");

        UserListInfo = new List<AliveListItem>();
        for (int i = 1; i <= MAX_USER_LIST; i++)
        {
            // "{0:00}" pads the index, so i = 1 looks up "Grid/UserListInfo_01" and i = 10 looks
            // up "Grid/UserListInfo_10".
            AliveListItem infoUI = AcGameObject.FindComponent<AliveListItem>(ScrollPanel.transform, string.Format("Grid/UserListInfo_{0:00}", i));
            UserListInfo.Add(infoUI);
            infoUI.gameObject.SetActive(false);
        }

        team = transform.Find("bg_top/team").gameObject;
        myTeamScore = AcGameObject.FindComponent<UILabel>(team.transform, "myTeamScore");
        otherTeamScore = AcGameObject.FindComponent<UILabel>(team.transform, "otherTeamScore");

        classic = transform.Find("bg_top/classic").gameObject;
        aliveCount = AcGameObject.FindComponent<UILabel>(classic.transform, "aliveCount");
    }

    protected override void OnInit()
    {
        bool isTutorial = AcSingleton<AcTutorialManager>.Instance.isTutorial;

        // Seeds the recon label from the character's current count before any recon reply arrives.
        UpdateReconButton(Ingame.inst.player.fieldCharacter.reconCount);
        AutoUpdateUI();

        // Subscribes AutoUpdateInOpen rather than AutoUpdateUI, so enemy updates only redraw the
        // list while the panel is active.
        Ingame.inst.eventManager.OnEnemyUpdated += AutoUpdateInOpen;
        Ingame.inst.eventManager.OnUpdateTeamScore += UpdateTeamScore;

        // Exactly one of the two header blocks is shown, chosen by play mode at init.
        if (Ingame.inst.game.PlayMode.IsTeamMode())
        {
            team.SetActive(true);
            classic.SetActive(false);
        }
        else
        {
            team.SetActive(false);
            classic.SetActive(true);
        }
    }

    protected override void OnOpen()
    {
        AutoUpdateUI();

        if (Ingame.inst.game.PlayMode.IsTeamMode())
        {
            // Pulls the current scores so the header is correct on open without waiting for a
            // score event; returns quietly when the game context is not a TeamGameContext.
            TeamGameContext contextForTeamMode = Ingame.inst.game.Casting<TeamGameContext>();
            if (contextForTeamMode == null)
            {
                return;
            }
            UpdateTeamScore(contextForTeamMode.GetMyTeamScore(), contextForTeamMode.GetOtherTeamScore());
        }
    }

    protected override void OnClose()
    {
    }

    protected override void _OnDestroy()
    {
        // Ingame.Destroy clears Ingame.inst, so this panel can be destroyed after the match object
        // is gone, and then there is nothing to unsubscribe from.
        if (Ingame.inst != null)
        {
            Ingame.inst.eventManager.OnEnemyUpdated -= AutoUpdateInOpen;
            Ingame.inst.eventManager.OnUpdateTeamScore -= UpdateTeamScore;
        }
    }

    // Alive 리스트 / 카운터 설정
    public void UpdateAliveCount(int aliveCount)
    {
        this.aliveCount.text = LocalizationDB.StringFormat("{0}명 생존", aliveCount);
    }

    public void UpdateTeamScore(int myTeamScore, int otherTeamScore)
    {
        // Colours come from the context's team numbers, not from the arguments, so outside a
        // TeamGameContext the labels are left unchanged.
        TeamGameContext contextForTeamMode = Ingame.inst.game.Casting<TeamGameContext>();
        if (contextForTeamMode == null)
        {
            return;
        }
        this.myTeamScore.color = ((TeamNumber)contextForTeamMode.GetTeamNumber()).GetColoScore();
        this.otherTeamScore.color = ((TeamNumber)contextForTeamMode.GetOtherTeamNumber()).GetColoScore();

        this.myTeamScore.text = myTeamScore.ToString();
        this.otherTeamScore.text = otherTeamScore.ToString();

    }


    private void SetAllInfo(List<EnemyInfomation> allPlayers)
    {
        // Sorts the caller's list in place.
        allPlayers.Sort(CompareEnemy);
        int playerIndex = 0;

        foreach (var info in UserListInfo)
        {
            if (playerIndex < allPlayers.Count)
            {
                // Visibility is toggled on the slot's parent object, and slots fill front to back,
                // so with 3 players slots 1 to 3 show and 4 to 10 hide.
                info.GetParent().SetActive(true);
                info.SetInfo(allPlayers[playerIndex]);
                playerIndex++;
            }
            else
            {
                info.GetParent().SetActive(false);
            }
        }

        // Returns the scroll view to its start, since the number of visible rows may have changed.
        ScrollPanel.ResetPosition();
    }

    /// <summary>
    /// In team mode, players on the local team sort before players on the other team, and within
    /// one team the local player comes first. Every other tie falls through to the dead/alive rule
    /// in any mode. For x on the local team and y not, (false).CompareTo(true) is -1, so x sorts
    /// first. Living players come before dead ones, two dead players compare equal, and two living
    /// players are ordered by ascending GetLastTime.
    /// </summary>
    private int CompareEnemy(EnemyInfomation x, EnemyInfomation y)
    {
        if (Ingame.inst.game.PlayMode.IsTeamMode())
        {
            TeamGameContext contextForTeamMode = Ingame.inst.game.Casting<TeamGameContext>();
            if (contextForTeamMode != null && x.teamNumber != y.teamNumber)
            {
                bool xIsMyTeam = contextForTeamMode.GetTeamNumber() == x.teamNumber;
                return (contextForTeamMode.GetTeamNumber() == y.teamNumber).CompareTo(xIsMyTeam);
            }
            bool hasMyNickNameX = x.userNickname.Equals(Ingame.inst.player.GetMyNickname());
            bool hasMyNickNameY = y.userNickname.Equals(Ingame.inst.player.GetMyNickname());
            if (hasMyNickNameX || hasMyNickNameY)
            {
                return hasMyNickNameY.CompareTo(hasMyNickNameX);
            }
        }

        if (x.Dead || y.Dead)
        {
            return x.Dead.CompareTo(y.Dead);
        }
        else
        {
            return x.GetLastTime().CompareTo(y.GetLastTime());
        }
    }


    protected void AutoUpdateInOpen()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        AutoUpdateUI();
    }

    public virtual void AutoUpdateUI()
    {
        // Until the game has enemy information, nothing is redrawn and the previous rows stay as
        // they are.
        if (Ingame.inst.game.allEnemyInfomation == null)
        {
            return;
        }

        List<EnemyInfomation> aliveList = new List<EnemyInfomation>();
        // The flag passed is true outside team mode and false in it.
        aliveList = Ingame.inst.game.allEnemyInfomation.GetEnemies(!Ingame.inst.game.PlayMode.IsTeamMode());
        SetAllInfo(aliveList);

        UpdateAliveCount(Ingame.inst.game.GetAliveCount());
    }

    #region 버튼 관련
    private void UpdateReconButton(int count)
    {
        // The label is a localized word, a line break, then the count over the maximum; a count of
        // 1 shows "(1/2)" on the second line.
        reconLabel.text = string.Format("{0}\n({1}/{2})", LocalizationDB.Dynamic("정찰"), count, MAX_RECON_COUNT);
        // The button is enabled only while at least one recon remains.
        reconButton.isEnable(count > 0, false);
    }

    public void OnClickReconnoiter()
    {
        if (Ingame_Socket.Instance == null)
        {
            return;
        }

        // The callback refreshes the label from the count the server returns; the mute list is not
        // used here.
        Ingame_Socket.Instance.Reconnoiter(delegate (int reconCount, List<SilenceSet> muteList)
        {
            UpdateReconButton(reconCount);
        });
    }

    #endregion
}
