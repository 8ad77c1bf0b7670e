/*
 * Rebuilds the team inventory panel from a list of boxes. Every entry is first marked free, then
 * each box goes to the first free entry of the right kind. The player's own box goes to an entry
 * flagged isMyInven, and a teammate's box goes to another free entry labeled with that teammate's
 * nickname from the team game context.
 */
using System.Collections.Generic;
using UnityEngine;
using BlackSurvival.Model;

public class TeamInventory : MonoBehaviour
{
    public List<TeamInventoryEntry> entries;

    public void UpdateInventory(List<TeamInvenBox> items)
    {
        AcLogger.DebugHighlight("----------[TeamInventory.UpdateInventory] items " + (items == null ? "null" : items.Count.ToString()));
        if (items == null)
        {
            AcLogger.LogError("TeamInventory] items is null");
            return;
        }

        // Clear only resets each entry's dirty flag, so the Find calls below take free entries in
        // list order.
        entries.ForEach(x => { x.Clear(); });

        var gameContext = Ingame.inst.game.Casting<TeamGameContext>();
        foreach (var item in items)
        {
            if (item.userNum == Ingame.inst.player.fieldCharacter.userNum)
            {
                var myInven = entries.Find(x => x.isMyInven && !x.IsDirty());
                if (myInven == null)
                {
                    AcLogger.LogError("myInven is null");
                    // Returning here drops every remaining item in the list, not just this one.
                    return;
                }
                myInven.SetItem(Ingame.inst.player.GetMyNickname(), item);
            }
            else
            {
                if (gameContext != null)
                {
                    entries.Find(x => !x.isMyInven && !x.IsDirty()).SetItem(gameContext.GetTeamPlayer(item.userNum).nickName, item);
                }
            }
        }
    }
}
