/*
 * Keeps the status icons of the spectated player in a grid, in four groups: skills by skill id,
 * wounds by wound type, field skills by skill id, and one projectile icon. Every icon is made
 * through CreateIcon and, except for the projectile icon, removed through RemoveIcon. Both calls
 * reposition the grid, so the layout stays packed. Reset rebuilds the skill and wound icons for a
 * new target, but it leaves field skills and the projectile icon alone. UpdateWeaponStatus keeps
 * the projectile icon in step with the equipped weapon on every call.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 관전 대상의 상태 아이콘(스킬, 부상, 지역 스킬, 투사체) 목록.
/// </summary>
public class SpectatorStatusIconPanel : MonoBehaviour
{
    public GameObject prefabStatusIcon;

    private SpectateStatusIconGrid _grid;
    /// <summary>
    /// Each of these maps holds at most one icon per key, so a status never shows twice within its
    /// group.
    /// </summary>
    private readonly Dictionary<int, Spectator_StatusIcon> _skills = new Dictionary<int, Spectator_StatusIcon>();
    private readonly Dictionary<WoundType, Spectator_StatusIcon> _wounds = new Dictionary<WoundType, Spectator_StatusIcon>();
    private readonly Dictionary<int, Spectator_StatusIcon> _fieldSkills = new Dictionary<int, Spectator_StatusIcon>();
    private Spectator_StatusIcon _projectileIcon;
    /// <summary>
    /// The id the projectile icon was built for; 0 means there is no icon.
    /// </summary>
    private int _projectileIconId;
    /// <summary>
    /// Passed to every Init and increased by one for each new icon.
    /// </summary>
    private int _iconIndex;

    private void Awake()
    {
        _grid = AcGameObject.FindComponent<SpectateStatusIconGrid>(transform, "Grid");
    }

    private Spectator_StatusIcon CreateIcon()
    {
        // Creates the prefab under the grid and relays out the grid at once.
        Spectator_StatusIcon icon = NGUITools.AddChild(_grid.gameObject, prefabStatusIcon).GetComponent<Spectator_StatusIcon>();
        _grid.Reposition();
        return icon;
    }

    private void RemoveIcon<T>(Dictionary<T, Spectator_StatusIcon> icons, T key)
    {
        Spectator_StatusIcon icon;
        // A key with no icon is ignored, so removing twice does no harm.
        if (!icons.TryGetValue(key, out icon))
            return;
        icons.Remove(key);
        Destroy(icon.gameObject);
        _grid.Reposition();
    }

    private static ArchSprite StatusSprite(string spriteName)
    {
        return AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.StatusIcons).GetArchSprite(spriteName);
    }

    public void AddWound(WoundType woundType)
    {
        // A wound that already has an icon is ignored.
        if (_wounds.ContainsKey(woundType))
            return;
        Spectator_StatusIcon icon = CreateIcon();
        icon.Init(7, _iconIndex++, SkillColor.RED.GetColor(), woundType.GetName(), woundType.GetDesc(), StatusSprite(woundType.GetIconSprite()));
        _wounds.Add(woundType, icon);
    }

    /// <summary>
    /// 남은 부상(wounds)에 없는 부상 아이콘을 지운다.
    /// </summary>
    public void RemoveWound(List<WoundType> wounds)
    {
        // Iterates over a copy of the keys because RemoveIcon removes entries from the same
        // dictionary.
        foreach (WoundType woundType in new List<WoundType>(_wounds.Keys))
        {
            if (!wounds.Contains(woundType))
                RemoveIcon(_wounds, woundType);
        }
    }

    public void UpdateSkillStatus(PlayerSkillContext ctx)
    {
        Spectator_StatusIcon icon;
        // The first update for a skill creates its icon, and later updates only refresh stack and
        // timers.
        if (!_skills.TryGetValue(ctx.data.skillId, out icon))
        {
            icon = CreateIcon();
            icon.Init(1, _iconIndex++, ctx.data.GetFrameColor(), ctx.data);
            _skills.Add(ctx.data.skillId, icon);
        }
        // Stacks show only when maxStackCount is above 0. A positive duration takes precedence
        // over cooltime, and when both are 0 no timer is restarted.
        icon.SetStack(ctx.stackCount, ctx.maxStackCount, ctx.maxStackCount > 0);
        if (ctx.duration > 0)
            icon.StartDuration(ctx.duration, ctx.initialDuration);
        else if (ctx.cooltime > 0)
            icon.StartCooltime(ctx.cooltime, ctx.initialCooltime);
    }

    public void DeleteSkillStatus(int skillId)
    {
        RemoveIcon(_skills, skillId);
    }

    /// <summary>
    /// 대상이 바뀌면 아이콘을 새로 만든다. 주 스킬 창에 보이는 스킬(mainSkillIds)은 빼고 만든다.
    /// </summary>
    public void Reset(List<PlayerSkillContext> skillContexts, List<int> mainSkillIds, List<WoundType> wounds)
    {
        foreach (int skillId in new List<int>(_skills.Keys))
            RemoveIcon(_skills, skillId);
        // An empty list of remaining wounds makes RemoveWound delete every wound icon.
        RemoveWound(new List<WoundType>());
        // Skills already shown in the main skill window are left out.
        skillContexts.FindAll(x => !mainSkillIds.Contains(x.data.skillId)).ForEach(UpdateSkillStatus);
        wounds.ForEach(AddWound);
    }

    /// <summary>
    /// 지역이 바뀌면 그 지역의 스킬 아이콘을 지운다.
    /// </summary>
    public void ChangeField(int fieldType)
    {
        // Clears every field-skill icon; the field type given is not used in this method.
        foreach (int skillId in new List<int>(_fieldSkills.Keys))
            RemoveFieldSkill(skillId);
    }

    public void AddFieldSkill(int skillId, float time, float maxTime)
    {
        // Removing first means adding the same skill again replaces its icon and restarts the
        // duration.
        RemoveFieldSkill(skillId);
        Spectator_StatusIcon icon = CreateIcon();
        SkillData skillData = GameDB.skill.Find(skillId);
        icon.Init(10, _iconIndex++, skillData.GetFrameColor(), skillData);
        icon.StartDuration(time, maxTime);
        _fieldSkills.Add(skillId, icon);
    }

    public void RemoveFieldSkill(int skillId)
    {
        RemoveIcon(_fieldSkills, skillId);
    }

    /// <summary>
    /// 장착한 원거리 무기의 남은 투사체(탄창, 화살통, 투척)를 아이콘으로 보여준다.
    /// </summary>
    public void UpdateWeaponStatus(Equipments equipments)
    {
        // With no equipment the id is 0, and the method returns before equipments is read again.
        int iconId = equipments == null ? 0 : ProjectileIconId(equipments);
        // A change of id, for example from a loaded to an empty magazine, destroys the old icon so
        // a new one is built with the new sprite and text.
        if (iconId != _projectileIconId && _projectileIcon != null)
        {
            Destroy(_projectileIcon.gameObject);
            _projectileIcon = null;
            _grid.Reposition();
        }
        _projectileIconId = iconId;
        if (iconId == 0)
            return;

        if (_projectileIcon == null)
        {
            _projectileIcon = CreateIcon();
            _projectileIcon.Init(5, _iconIndex++, SkillColor.BLUE.GetColor(),
                LocalizationControl.GetTextData(eTextPath_01.Concept, eTextPath_02.Status_Name, iconId.ToString()),
                LocalizationControl.GetTextData(eTextPath_01.Concept, eTextPath_02.Status_Desc, iconId.ToString()),
                StatusSprite("S" + iconId));
        }
        // The cap is set to 99999, so the stack display is driven by the quantity alone.
        _projectileIcon.SetStack(equipments.GetProjectileQuantity(), 99999, true);
    }

    private static int ProjectileIconId(Equipments equipments)
    {
        var weapon = equipments.GetEquipItem(ItemType.WEAPON);
        ItemData itemData = weapon != null ? weapon.ItemData : null;
        bool isEmpty = equipments.GetProjectileQuantity() == 0;
        // Gun and bow give an id only when the weapon item is a magazine or quiver item, and a
        // different id when the projectile quantity is 0. Throw always gives the same id, and any
        // other weapon type gives 0.
        switch (equipments.GetEquipedWeaponType())
        {
            case AcE_WEAPON_TYPE.GUN:
                return itemData != null && itemData.IsMagazineItem() ? (isEmpty ? 100020 : 100010) : 0;
            case AcE_WEAPON_TYPE.BOW:
                return itemData != null && itemData.IsQuiverItem() ? (isEmpty ? 100040 : 100030) : 0;
            case AcE_WEAPON_TYPE.THROW:
                return 100050;
        }
        return 0;
    }
}
