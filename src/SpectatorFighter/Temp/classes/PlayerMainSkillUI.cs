/*
 * Binds a character's skill contexts to a fixed pool of status icons and keeps them updated by
 * skill ID. Change clears the ID map, then takes each usable context in order. It gives each one
 * the next free icon, records the icon by skill ID and applies its stack and timer state. Icons
 * left over are hidden, and the callback receives the IDs that got an icon. Later
 * UpdateSkillStatus calls refresh only IDs mapped by the last Change.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class PlayerMainSkillUI : MonoBehaviour
{
    private Dictionary<int, Spectator_StatusIcon> skillInfos = new Dictionary<int, Spectator_StatusIcon>();

    public List<Spectator_StatusIcon> iconObjects;

    public bool UpdateSkillStatus(PlayerSkillContext ctx)
    {
        SkillData data = ctx.data; 
        // Returns false for skills that got no icon in the last Change.
        if (skillInfos != null && skillInfos.ContainsKey(data.skillId))
        {
            Spectator_StatusIcon icon = skillInfos[data.skillId];

            // The stack shows whenever either the current or the maximum count is positive.
            if (ctx.stackCount > 0 || ctx.maxStackCount > 0)
            {
                icon.SetStack(ctx.stackCount, ctx.maxStackCount, true);
            }
            else
            {
                icon.SetStack(ctx.stackCount, ctx.maxStackCount, false);
            }

            // Duration takes precedence over cooltime. When neither is positive, no timer starts.
            if (ctx.duration > 0)
            {
                icon.StartDuration(ctx.duration, ctx.initialDuration);
            }
            else if (ctx.cooltime > 0)
            {
                icon.StartCooltime(ctx.cooltime, ctx.initialCooltime);
            }
            return true;
        }
        return false;
    }

    public void Change(int charClass, List<PlayerSkillContext> contexts, Action<List<int>> callback)
    {
        skillInfos.Clear();

        var iter = iconObjects.GetEnumerator();

        var characterSkillIdList = GameDB.character.FindSkillData(charClass);

        List<int> loadedSkill = new List<int>();
        foreach (var context in contexts)
        {
            if (context.data == null)
                continue;

            // A context is skipped when its skill is not in the character's skill list, unless its
            // holder is POTENTIAL.
            if (!characterSkillIdList.Exists(x => x.skillId == context.data.skillId) && context.data.holder != SkillHolder.POTENTIAL)
                continue;

            // When there are more contexts than icons, the extra ones are dropped and left out of
            // loadedSkill.
            if (iter.MoveNext())
            {
                iter.Current.gameObject.SetActive(true);
                var icon = iter.Current;

                icon.Reset();
                icon.Init(context.data);
                // Dictionary.Add throws if two contexts share a skillId.
                skillInfos.Add(context.data.skillId, icon);

                UpdateSkillStatus(context);
                loadedSkill.Add(context.data.skillId);
            }
        }

        while (iter.MoveNext())
        {
            iter.Current.gameObject.SetActive(false);
        }

        iter.Dispose();

        callback?.Invoke(loadedSkill);
    }
}
