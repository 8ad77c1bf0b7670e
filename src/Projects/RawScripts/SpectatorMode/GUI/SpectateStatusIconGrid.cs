/*
 * Orders status icon transforms by the icon's sortingGroup and then by iconIndex within the same
 * group, both ascending.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpectateStatusIconGrid : StatusIconGrid
{
    protected override void Sort(List<Transform> list)
    {
        list.Sort((trA, trB) =>
        {
            var iconA = trA.GetComponent<Spectator_StatusIcon>();
            var iconB = trB.GetComponent<Spectator_StatusIcon>();

            // For example, two icons in one group with indexes 3 and 5 give -2, so index 3 comes
            // first.
            if (iconA.sortingGroup == iconB.sortingGroup)
                return iconA.iconIndex - iconB.iconIndex;

            return iconA.sortingGroup - iconB.sortingGroup;
        });
    }
}
