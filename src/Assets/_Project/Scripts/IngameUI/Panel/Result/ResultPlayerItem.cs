/*
 * Fills one row of the result screen from a FieldCharacterStatus: name, stats, rank or team
 * outcome, damage, equipment and icons, mostly through base-class setters. The child widgets are
 * looked up once in Init, and every setter relies on them, so SetResult calls Init first. The user
 * number and nickname are stored on a ButtonProperty component. OnClickAdd later reads them and
 * sends a friend request through UpdateSendRequests, whose success callback disables the add
 * button. ChangeView switches the row between the equipment panel and the result panel.
 */
using System;
using BlackSurvival.Model;
using UnityEngine;

public class ResultPlayerItem : PlayerListItem
{
/// <summary>
/// Result panel root; ChangeView shows it whenever the equipment panel, parentView1, is hidden.
/// </summary>
private GameObject parentView2;

private GameObject winLose;
private UILabel win;
private UILabel lose;
private UILabel deadReason;
private UILabel offence;
private UILabel defence;

private UISprite seasonIcon;
private UILabel playerDamage;
private UILabel monsterDamage;
private UILabel monsterKillLabel;
/// <summary>
/// Set at the end of Init so the widget lookups run once per instance.
/// </summary>
private bool isInit;

/// <summary>
/// Holds this row's user number and nickname for OnClickAdd; it is added to this GameObject on the
/// first Init.
/// </summary>
private ButtonProperty property;
    private ArchTweenButton addButton;

    /// <summary>
    /// The ButtonProperty is created before the isInit check. The lookups use fixed child paths:
    /// the win, lose and dead-reason labels under ParentView2/WinLose, offence and defence under
    /// the base parentView1, and the monster kill label directly under this row.
    /// </summary>
    protected override void Init()
{
    if(property == null)
    {
        property = this.gameObject.AddComponent<ButtonProperty>();
    }
    
    if (isInit)
    {
        return;
    }
    base.Init();

    parentView2 = this.transform.Find("ParentView2").gameObject;
    winLose = parentView2.transform.Find("WinLose").gameObject;

    win = AcGameObject.FindComponent<UILabel>(winLose.transform, "LabelWin");
    lose = AcGameObject.FindComponent<UILabel>(winLose.transform, "LabelLose");
    deadReason = AcGameObject.FindComponent<UILabel>(winLose.transform, "LabelDeadReason");

    offence = AcGameObject.FindComponent<UILabel>(this.parentView1.transform, "Offence/Desc");
    defence = AcGameObject.FindComponent<UILabel>(this.parentView1.transform, "Defense/Desc");

    seasonIcon = AcGameObject.FindComponent<UISprite>(parentView2.transform, "SeasonIcon/Icon");
    playerDamage = AcGameObject.FindComponent<UILabel>(parentView2.transform, "PlayerDamage");
    monsterDamage = AcGameObject.FindComponent<UILabel>(parentView2.transform, "MonsterDamage");
        monsterKillLabel = AcGameObject.FindComponent<UILabel>(this.transform, "Label_MonsterCount");
        addButton = AcGameObject.FindComponent<ArchTweenButton>(parentView2.transform, "AddButton");
        isInit = true;
}

    /// <summary>
    /// Init and InitConfig run first so the widgets exist. The research icon comes last because
    /// missing perk data returns early.
    /// </summary>
    public void SetResult(FieldCharacterStatus result, PlayMode playMode)
{
    Init();

    InitConfig();

        SetName(result.userNickname);
        SetTitleSprite(GameDB.product.FindResearcherTitle(result.researcherTitleCode));
        SetAliveImg(result.characterSkinType);
        SetOffenceDeffence(result.lastOffence, result.lastDefence);
        SetKillCount(playMode, result.playerKillCount);
        if ((playMode != PlayMode.TEAM) &&
            ( playMode != PlayMode.TEAM_PRIVATE))
        {
            //팀모드가 아닌이상 몬스터킬표시
            monsterKillLabel.gameObject.SetActive(true);
            monsterKillLabel.text = string.Format("{0} {1}", LocalizationDB.Dynamic("몬스터 킬"), result.monsterKillCount);
        }
        SetDeadCount(playMode, result.deadCount);
        SetAssistCount(playMode, result.assistCount);
        SetEquipInfo(result.equipments);
        SetLeagueBorder(result.seasonTopPoint);
        this.MeetTime = DateTime.Now;

        SetLevel(result.level);
        SetTeamMark(playMode, result.teamNumber);
        SetDesc(playMode, result.teamNumber, result.rank, result.deadReasonResult, result.userNickname);

        weaponType.spriteName = result.weaponType.GetIconName();

        masteryUI.UpdateRank(result.veteranGrade, result.weaponType);
        potentialIcon.spriteName = result.GetPotentialSprite();
        SetDamage(result.damageToPlayer, result.damageToMonster);
        // An empty potential sprite name is replaced with a fixed icon name.
        if (this.potentialIcon.spriteName == "")
        {
            this.potentialIcon.spriteName = "SkillIcon_6001";
        }
    // Leaves the result panel showing rather than the equipment panel.
    ChangeView(false);
        this.property.optionLongNumber = result.userNum;
        this.property.optionText = result.userNickname;

        // The button shows only in team modes, for a positive user number that isn't the local
        // player. Example: TEAM mode, result.userNum 42 and own userNum 7 shows it; userNum 0 or 7
        // hides it.
        bool addActive = (playMode == PlayMode.TEAM || playMode == PlayMode.TEAM_PRIVATE) && result.userNum > 0 && result.userNum != Ingame.inst.player.fieldCharacter.userNum;
        addButton.gameObject.SetActive(addActive);

        var researchData = result.GetPerkData();
        if (researchData == null)
        {
            this.researchIcon.gameObject.SetActive(false);
            return;
        }
        this.researchIcon.gameObject.SetActive(true);
        this.researchIcon.spriteName = researchData.GetPerkIconName_Main();
}

/// <summary>
/// The int casts truncate the damage values, e.g. 12.9 is shown as 12.
/// </summary>
private void SetDamage(float damageToPlayer, float damageToMonster)
{
    var damageToPlayerText = LocalizationDB.Dynamic("플레이어 데미지");
    var damageToMonsterText = LocalizationDB.Dynamic("몬스터 데미지");

    this.playerDamage.text = string.Format("{0} {1}", damageToPlayerText, (int)damageToPlayer);
    this.monsterDamage.text = string.Format("{0} {1}", damageToMonsterText, (int)damageToMonster);
}

/// <summary>
/// A value of 0 hides the icon and clears its sprite. Any other value picks a sprite by number,
/// e.g. 3 gives "Ingame_Result_Icon_Season_3".
/// </summary>
private void SetLeagueBorder(int leagueBorder)
{
    if (leagueBorder == 0)
    {
        this.seasonIcon.gameObject.SetActive(false);
        this.seasonIcon.spriteName = "";
        return;
    }

    //시즌 전적     

    this.seasonIcon.spriteName = string.Format("Ingame_Result_Icon_Season_{0}",leagueBorder);
    this.seasonIcon.gameObject.SetActive(true);
}

private void SetOffenceDeffence(float offence, float defence) 
{
    this.offence.text = offence.ToString();
    this.defence.text = defence.ToString();
}

    /// <summary>
    /// The offence and defence parents are toggled together with parentView1 because they were
    /// found under it.
    /// </summary>
    public void ChangeView(bool isEquipmentView)
{
    this.parentView1.SetActive(isEquipmentView);
        this.offence.transform.parent.gameObject.SetActive(isEquipmentView);
        this.defence.transform.parent.gameObject.SetActive(isEquipmentView);
        this.parentView2.SetActive(!isEquipmentView);
}

    /// <summary>
    /// Label colour and bottom gradient for second place; the pair below is for third place.
    /// </summary>
    private readonly Color32 second_color = new Color32(225, 239, 251, 255);
    private readonly Color32 second_gradient = new Color32(50, 74, 93, 255);

    private readonly Color32 third_color = new Color32(228, 185, 143, 255);
    private readonly Color32 third_gradient = new Color32(116, 55, 42, 255);
        /// <summary>
        /// In team modes the outcome comes from the team game context, not from rank. A draw only
        /// changes the lose label's text, and any team result other than WIN shows that label. If
        /// the context cast fails, both labels are hidden. In solo modes rank 1 always shows the
        /// win label, whatever the dead reason. Ranks above 1 that have a dead reason show the lose
        /// label, coloured for 2 and 3, plus the death message. Anything else is shown as still
        /// playing with a gray gradient.
        /// </summary>
        private void SetDesc(PlayMode mode, int teamNumber, int rank, DeadReasonResult deadReasonResult, string userNickname)
{
    // 팀전 결과
    if (mode.IsTeamMode())
    {
        win.text = LocalizationDB.Dynamic("승리");
        lose.text = LocalizationDB.Dynamic("패배");
        TeamGameContext context = Ingame.inst.game.Casting<TeamGameContext>();

        if (context == null)
        {
            win.gameObject.SetActive(false);
            lose.gameObject.SetActive(false);
            deadReason.text = string.Empty;
            return;
        }

        if (context.Result == TeamGameContext.TeamResult.DRAW)
            lose.text = LocalizationDB.Dynamic("무승부");

        if (context.GetTeamResult(teamNumber) == TeamGameContext.TeamResult.WIN)
        {
            win.gameObject.SetActive(true);
            lose.gameObject.SetActive(false);
        }
        else
        {
            win.gameObject.SetActive(false);
            lose.gameObject.SetActive(true);
        }

        deadReason.text = string.Empty;
        return;
    }

    // 솔로 랭킹
    if (rank == 1)
    {
        win.text = LocalizationDB.StringFormat("{0}위", rank);
        lose.text = string.Empty;
    }
    else if (rank > 0 && deadReasonResult != null) //뒤짐. 위치가 중요함.
    {
        win.text = string.Empty;
        lose.text = LocalizationDB.StringFormat("{0}위", rank);
        if (rank == 2)
        {
            lose.color = second_color;
            lose.gradientBottom = second_gradient;
        }
        else if (rank==3)
        {
            lose.color = third_color;
            lose.gradientBottom = third_gradient;
        }
        deadReason.text = deadReasonResult.GetDeadReasonString(DeadReasonResult.MsgType.GameOverMessage, userNickname);

    }
    else
    {
        lose.text = LocalizationDB.Dynamic("게임중");
        lose.gradientBottom = Color.gray;
        win.text = string.Empty;
        deadReason.text = string.Empty;
    }
}

public void UserLeft()
{
    // Greys the name to mark a player who has left.
    UserName.color = Color.gray;
}

    public void OnClickAdd()
    {
        // Nothing is sent when no user number was stored. On success the callback greys the add
        // button and disables it.
        if (property == null || (property.optionLongNumber == 0))
        {
            AcLogger.LogError($"[ReaultPlayerItem.OnClickAdd] property is null or property.optionLongNumber is 0");
            return;
        }

        this.UpdateSendRequests(property.optionLongNumber, property.optionText, () =>
        {
            //친구를 위한 UI변경
            //추가중.
            this.addButton.color = Color.gray;
            this.addButton.isEnable(false, false);
        });
        
    }

    /// <summary>
    /// 유저 번호 넣어주면 친구요청 요망.
    /// </summary>
    public void UpdateSendRequests(long userNum, string nickname, Action callback)
    {
        // Loading is opened on whichever UI manager exists, ingame or spectator, and closed the
        // same way when the response arrives.
        if (MonoBehaviourInstance<IngameUIManager>.inst != null)
        {
            MonoBehaviourInstance<IngameUIManager>.inst.OpenLoading();
        }

        if (MonoBehaviourInstance<SpectatorUIManager>.inst != null)
        {
            MonoBehaviourInstance<SpectatorUIManager>.inst.OpenLoading();
        }

        // The request pairs the local user's number with the target user's number.
        RequestDelegate.request<CommunityApi.RequestListResult>(CommunityApi.RequestAddFriend(AcPlayerInfo.Instance.p_user.userNum, userNum), 
            (err, res) =>
        {
            if (MonoBehaviourInstance<IngameUIManager>.inst != null)
            {
                MonoBehaviourInstance<IngameUIManager>.inst.CloseLoading();
            }

            if (MonoBehaviourInstance<SpectatorUIManager>.inst != null)
            {
            MonoBehaviourInstance<SpectatorUIManager>.inst.CloseLoading();
        }

        // Known error types each show their own message box, and the full-friends message includes
        // the target's nickname. Other error types show no box. Every error is logged and skips
        // the callback, so the callback runs only on success.
        if (err != null)
        {
            if (err.errorType == ErrorType.CANNOT_ADD_MYSELF)
            {
                AcUIManager.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_058", AcE_MESSAGE_BOX_TYPE.OK, null);
            }
            else if (err.errorType == ErrorType.CANNOT_SEND_SAME_REQUEST)
            {
                AcUIManager.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_043", AcE_MESSAGE_BOX_TYPE.OK, null);
            }
            else if (err.errorType == ErrorType.ALREADY_REGISTED_FRIEND)
            {
                AcUIManager.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_059", AcE_MESSAGE_BOX_TYPE.OK, null);
            }
            else if (err.errorType == ErrorType.REJECT_ADD_FRIEND_STATUS_USER)
            {
                AcUIManager.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("SB_CM_045"), LocalizationDB.Dynamic("SB_CM_048"),  AcE_MESSAGE_BOX_TYPE.ERROR_OK, null );
            }
            else if (err.errorType == ErrorType.NO_MORE_ADD_FRIEND)
            {
                AcUIManager.Instance.p_messageBox.ShowMessageFromGameText("SB_CM_013", AcE_MESSAGE_BOX_TYPE.OK, null);
            }
            else if (err.errorType == ErrorType.FULL_COUNT_FRIEND)
            {
                AcUIManager.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("SB_CM_065", nickname), AcE_MESSAGE_BOX_TYPE.OK, null);
            }

            AcLogger.LogError(err.message);
            return;
        }
            //결과적으로 콜백이랑 다리놔주는거임.
            //람다에서 람다 호출하는 꼴을 방지하기 위해서.
            callback?.Invoke();
        });
    }

    
}
