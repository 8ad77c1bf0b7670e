/*
 * Holds the spectator's view of all players and the map, plus which player is being followed.
 * Snapshots from Update and action logs from UpdateStatus refresh the player and map models first.
 * Only then is the event manager signalled, so listeners read the new state. ChangeTarget switches
 * the followed player and signals the manager in the same way.
 */
using System;
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using Newtonsoft.Json.Linq;

/// <summany>
/// 드론플레이 필요한 정보 관련
/// </summany>
public class SpectatorContext
{
    private SpectateEventManager eventManager;
    private AllPlayerInformation playerInformation;
    private AllMapInformation mapInformation;

    public AllPlayerInformation AllPlayer => playerInformation;
    public AllMapInformation MapInformation => mapInformation;

    /// <summary>
    /// Only the user number of the followed player is stored; current looks the player up again on
    /// every read instead of keeping the object.
    /// </summary>
    private long currentUserNum;

    public PlayerInformation current
    {
        get
        {
            return playerInformation.GetPlayer(currentUserNum);
        }
    }

    public PlayerInformation GetPlayerInfo(long playerNum)
    {
        return playerInformation.GetPlayer(playerNum);
    }

    public bool IsTargetedPlayer(long userNum)
    {
        return current != null && current.userNum == userNum;
    }

    /// <summary>
    /// Earliest time a click may change the target again. A click-driven change pushes it one
    /// second ahead, so clicks at 0.0 s and 0.5 s produce only one change.
    /// </summary>
    DateTime _onClickTime;

    public bool ChangeTarget(long userNum, bool onClick = false)
    {
        // Re-selecting the followed player returns false before the click time is touched or any
        // event fires.
        if(currentUserNum == userNum)
        {
            return false;
        }

        if (onClick)
        {
            if(_onClickTime > DateTime.Now)
            {
                return false;
            }

            _onClickTime = DateTime.Now.AddSeconds(1f);
        }

        currentUserNum = userNum;

        // Both events fire after the new number is stored, so handlers already see the new current
        // player.
        eventManager.UpdateAll();
        eventManager.UpdateFiled();

        return true;
    }

    public int GetAliveCount()
    {
        int aliveCount = 0;

        if (playerInformation != null && playerInformation.playerList != null)
        {
            playerInformation.playerList.ForEach((x) =>
            {
                if (!x.isDead)
                {
                    aliveCount++;
                }

            });
        }

        return aliveCount;
    }


    public SpectatorContext(SpectateEventManager eventManager)
    {
        this.eventManager = eventManager;

        playerInformation = new AllPlayerInformation();

        mapInformation = new AllMapInformation();
    }

    public void Update(MyInfoData myInfoData)
    {

        if(myInfoData.observerPlayers != null && myInfoData.observerPlayers.Count > 0)
        {
            // The first observer player becomes the target, replacing any earlier choice.
            playerInformation.InitPlayers(myInfoData.observerPlayers);

            ChangeTarget(myInfoData.observerPlayers[0].userNum);
        }

        mapInformation.InitMap(myInfoData);

        eventManager.UpdateAll();
    }

    public void UpdatePlayerSkillStatus(long userNum, SkillStatus skillStatus)
    {
        playerInformation.UpdateSkillStatus(userNum, skillStatus);
    }

    /// <summany>
    /// 로그로 부터 드론정보를 수신합니다.
    /// </summany>
    public void UpdateStatus(BattleActionSet set)
    {
        if (set == null)
        {
            return;
        }

        playerInformation.UpdatePlayer(set);

        mapInformation.UpdateMap(set);

        // Listeners are refreshed before the log itself is passed on, so log handlers see the
        // already updated models.
        eventManager.UpdateAll();

        eventManager.ReceiveLog(set);
    }
}
