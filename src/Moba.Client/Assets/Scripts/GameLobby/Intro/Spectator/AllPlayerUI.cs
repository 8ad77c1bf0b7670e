/*
 * Fills the player icons in order with the players from the spectator context's player dictionary,
 * taken in the order the dictionary enumerates them. Icons left over after the last player are
 * hidden.
 */
using BlackSurvival.Spectator;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AllPlayerUI : MonoBehaviour
{
    public List<PlayerIcon> playerIcons;

    public void Init()
    {
        // An empty list is used when any link of the context chain is null, so the loop below
        // hides every icon.
        var list = new List<PlayerInformation>();
        if (Spectator.inst != null && Spectator.inst.context != null && Spectator.inst.context.AllPlayer != null && Spectator.inst.context.AllPlayer.Players != null)
        {
            list = Spectator.inst.context.AllPlayer.Players.Values.ToList();
        }

        for (int i = 0; i < playerIcons.Count; ++i)
        {
            if (i < list.Count)
            {
                playerIcons[i].gameObject.SetActive(true);
                playerIcons[i].Init(list[i]);
            }
            else
            {
                playerIcons[i].gameObject.SetActive(false);
            }
        }
    }
}
