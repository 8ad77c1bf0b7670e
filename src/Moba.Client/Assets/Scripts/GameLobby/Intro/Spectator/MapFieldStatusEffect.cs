/*
 * Shows skill effect icons on a map area. If an icon for the skill is already showing, AddIcon
 * refreshes its timer. Otherwise it reuses a free icon or creates a sprite child at the next of
 * four offsets around the centre. The sprite depth is 200 plus the offset counter.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using System.Collections.Generic;
using UnityEngine;

public class MapFieldStatusEffect : MonoBehaviour
{
    private List<FieldStatusIcon> icons = new List<FieldStatusIcon>();
    private static readonly List<Vector2> PositionList = new List<Vector2>() { new Vector2(-20f, 0), new Vector2(0, -20f), new Vector2(20f, 0), new Vector2(0, 20f) };
    private int depth = 200;
    private int idx;

    /// <summary>
    /// Hands out 0, 1, 2, 3, then returns 0 while resetting idx. The sequence therefore continues
    /// 0, 0, 1, 2, 3, 0, 0.
    /// </summary>
    private int GetIndex()
    {
        int result = 0;
        if (idx < PositionList.Count)
        {
            result = idx;
            idx += 1;
        }
        else
        {
            idx = 0;
        }

        return result;
    }

    public void AddIcon(int skillId, float leftTime, System.Action callback)
    {
        var data = GameDB.skill.Find(skillId);
        if (data == null)
            return;

        FieldStatusIcon icon = null;
        if (icons.Count > 0 && icons.Exists(x => x.id == skillId))
        {
            icon = icons.Find(x => x.id == skillId);
            icon.UpdateProgress(leftTime);
            return;
        }

        if (icons.Count > 0 && icons.Exists(x => x.Free))
        {
            icon = icons.Find(x => x.Free);
            // A reused icon keeps its old position, and its depth uses the current counter value.
            icon.Init(skillId, data.GetFieldEffectIcon(), leftTime, depth + idx, callback);
            return;
        }

        var obj = NGUITools.AddChild(gameObject, false);
        obj.name = "FieldStatusIcon";
        obj.transform.localScale = Vector2.one;
        obj.transform.localPosition = PositionList[GetIndex()];

        var sp = obj.AddComponent<UISprite>();
        icon = new FieldStatusIcon(AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.EffectTotal), sp);
        icon.Init(skillId, data.GetFieldEffectIcon(), leftTime, depth + idx, callback);
        icons.Add(icon);
    }
}
