/*
 * Spectator version of the alive list. It hides the recon button and the team view, and refreshes
 * from the spectate event manager only while the list is open. Rows are filled from the context's
 * player list with living players first, and the alive count comes from the context.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BlackSurvival.Model;

public class Spectator_AliveList : Ingame_AliveList
{
    protected override void OnInit()
    {
        reconButton.gameObject.SetActive(false);
        AutoUpdateUI();
        team.SetActive(false);
        classic.SetActive(true);
    }

    protected override void OnOpen()
    {
        // Subscribes on open and unsubscribes in OnClose; the two must stay paired so closed lists
        // stop refreshing.
        if (Spectator.inst != null)
            Spectator.inst.eventManager.OnUpdate += AutoUpdateUI;

        AutoUpdateUI();
        ScrollPanel.ResetPosition();
    }

    protected override void OnClose()
    {
        if (Spectator.inst != null)
            Spectator.inst.eventManager.OnUpdate -= AutoUpdateUI;
    }

    public override void AutoUpdateUI()
    {
        if (Spectator.inst == null || Spectator.inst.context == null)
            return;

        // Falls back to an empty list when the player data is missing, which hides every row.
        var players = new List<PlayerInformation>();
        if (Spectator.inst.context.AllPlayer != null &&
            Spectator.inst.context.AllPlayer.playerList != null)
            players = Spectator.inst.context.AllPlayer.playerList;

        SetAllPlayer(players);
        UpdateAliveCount(Spectator.inst.context.GetAliveCount()); 
    }

    void SetAllPlayer(List<PlayerInformation> players)
    {
        // Sorts the context's own list in place; false sorts before true, so living players come
        // first.
        players.Sort(ComparePlayer);

        var index = 0;
        // Rows beyond the player count are hidden, and players beyond the row count are not shown.
        foreach (var item in this.UserListInfo)
        {
            if(index < players.Count)
            {
                item.GetParent().SetActive(true);
                item.SetInfo(players[index]);
                index++;
            }
            else
            {
                item.GetParent().SetActive(false);
            }
        }
    }

    int ComparePlayer(PlayerInformation x, PlayerInformation y)
    {
        return x.isDead.CompareTo(y.isDead);
    }
}
