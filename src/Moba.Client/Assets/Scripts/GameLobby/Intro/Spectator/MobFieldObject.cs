/*
 * Shows one icon per monster id in a grid, hides the unused icons, and repositions the grid after
 * every update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MobFieldObject : MonoBehaviour
{
	public List<UISprite> mobIcons;
    public UIGrid grid;

	public void UpdateMonster(List<int> mobs)
	{
		if (mobs != null && mobs.Count > 0)
		{
			for (int i = 0; i < mobIcons.Count; ++i)
			{
				if (i < mobs.Count)
				{
                    mobIcons[i].gameObject.SetActive(true);
					// The id is padded to three digits, so 7 gives Ingame_Mob_Abil_Icon_007. Ids
					// beyond the icon count are not shown.
					mobIcons[i].spriteName = $"Ingame_Mob_Abil_Icon_{mobs[i]:000}";
				}
				else
				{
                    mobIcons[i].gameObject.SetActive(false);
				}
			}
		}
		else
		{
            mobIcons.ForEach(x =>
            {
                if(x.gameObject.activeSelf)
                    x.gameObject.SetActive(false);
            });
		}
        grid.Reposition();
	}
}
