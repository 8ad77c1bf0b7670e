/*
 * Shows the player's status icons (skills, item skills, projectile ammo, wounds, status effects, a
 * weapon-condition warning and field statuses) in one grid, kept in step with in-game events.
 * _Awake builds one dictionary per category, subscribes a handler to each event and then calls
 * InitSkillContext, which replays the player's current state through those same handlers. Every
 * icon is built by CreateIcon under the grid and torn down by RemoveIcon, which defers the grid
 * relayout. Handlers check their dictionary first so each key gets at most one icon.
 * ResetStatusIcons reconciles the icons against fresh skill and effect lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class PanelStatusIcon : MonoBehaviourInstance<PanelStatusIcon>
{
	/// <summary>
	/// The ordinal of each member is the sortingGroup number passed to CreateIcon: Passive 0, Field
	/// 1, Combat 2, Perk 3, ItemSkill 4, Projectile 5, StatusBuff 6, Wound 7, StatusEffect 8,
	/// EdibleStatus 9, FieldEffect 10. The literal numbers used elsewhere in this class match these
	/// positions.
	/// </summary>
	public enum IconGroup
	{
		Passive,
		Field,
		Combat,
		Perk,
		ItemSkill,
		Projectile,
		StatusBuff,
		Wound,
		StatusEffect,
		EdibleStatus,
		FieldEffect
	}

	public GameObject prefabStatusIcon;

	private StatusIconGrid grid;

	private StatusIconTooltip tooltip;

	/// <summary>
	/// Incremented once per created icon and never reset, so each icon gets a distinct, growing
	/// index through SetData.
	/// </summary>
	private int iconIndex;

	/// <summary>
	/// Keyed by skill id. It holds only character skills that InitSkillContext or the event
	/// handlers added through AddSkillIcon.
	/// </summary>
	private Dictionary<int, StatusIcon> skills;

	private Dictionary<int, StatusIcon> itemSkills;

	/// <summary>
	/// Holds the id chosen by UpdateEquipments for the current projectile icon. Zero means no
	/// projectile icon exists.
	/// </summary>
	private int projectileIconId;

	private StatusIcon projectileIcon;

	private Dictionary<WoundType, StatusIcon> wounds;

	private Dictionary<int, StatusIcon> statusEffects;

	/// <summary>
	/// In the code here its only key is banpa, which UpdateWeaponStatus adds and removes.
	/// </summary>
	private Dictionary<int, StatusIcon> edibleItems;

	private Dictionary<int, StatusIcon> fieldStatus;

	/// <summary>
	/// Used both as the edibleItems key and to build the sprite name "S" + banpa.
	/// </summary>
	private const int banpa = 300080;

	/// <summary>
	/// The dictionaries, grid and tooltip must exist before the events are subscribed and
	/// InitSkillContext runs, because every handler indexes them. OnEquipmentsUpdated gets two
	/// handlers, UpdateEquipments and then UpdateWeaponStatus.
	/// </summary>
	protected override void _Awake()
	{
		skills = new Dictionary<int, StatusIcon>();
		wounds = new Dictionary<WoundType, StatusIcon>();
		itemSkills = new Dictionary<int, StatusIcon>();
		edibleItems = new Dictionary<int, StatusIcon>();
		statusEffects = new Dictionary<int, StatusIcon>();
		fieldStatus = new Dictionary<int, StatusIcon>();
		projectileIconId = 0;
		projectileIcon = null;
		grid = AcGameObject.FindComponent<StatusIconGrid>(base.transform, "Container/Grid");
		tooltip = AcGameObject.FindComponent<StatusIconTooltip>(base.transform, "Container/ToolTip");
		Ingame.inst.eventManager.OnAddWound += OnAddWound;
		Ingame.inst.eventManager.OnRemoveWound += OnRemoveWound;
		Ingame.inst.eventManager.OnUpdateSkillStatus += UpdateSkillStatus;
		Ingame.inst.eventManager.OnStartSkillDuration += StartDuration;
		Ingame.inst.eventManager.OnStartSkillCooltime += StartCooltime;
		Ingame.inst.eventManager.OnUpdateSkillStack += SetStack;
		Ingame.inst.eventManager.OnItemSkillActivated += ItemSkillActivated;
		Ingame.inst.eventManager.OnItemSkillUpdated += ItemSkillUpdated;
		Ingame.inst.eventManager.OnItemSkillDeactivated += ItemSkillDeactivated;
		Ingame.inst.eventManager.OnStatusEffectActivated += StatusEffectActivated;
		Ingame.inst.eventManager.OnStatusEffectUpdated += StatusEffectUpdate;
		Ingame.inst.eventManager.OnStatusEffectDeactivated += StatusEffectDeactivated;
		Ingame.inst.eventManager.OnEquipmentsUpdated += UpdateEquipments;
		Ingame.inst.eventManager.OnFieldStatusActivated += FieldControlActivated;
		Ingame.inst.eventManager.OnFieldStatusDeactivated += FieldControlDeactivated;
		Ingame.inst.eventManager.OnEquipmentsUpdated += UpdateWeaponStatus;
		Ingame.inst.eventManager.OnResetStatus += ResetStatusIcons;
		InitSkillContext();
	}

	protected override void _OnDestroy()
	{
		// Ingame may already be gone when this panel is destroyed, so unsubscribing is skipped in
		// that case.
		if (Ingame.inst != null)
		{
			Ingame.inst.eventManager.OnAddWound -= OnAddWound;
			Ingame.inst.eventManager.OnRemoveWound -= OnRemoveWound;
			Ingame.inst.eventManager.OnUpdateSkillStatus -= UpdateSkillStatus;
			Ingame.inst.eventManager.OnStartSkillDuration -= StartDuration;
			Ingame.inst.eventManager.OnStartSkillCooltime -= StartCooltime;
			Ingame.inst.eventManager.OnUpdateSkillStack -= SetStack;
			Ingame.inst.eventManager.OnItemSkillActivated -= ItemSkillActivated;
			Ingame.inst.eventManager.OnItemSkillUpdated -= ItemSkillUpdated;
			Ingame.inst.eventManager.OnItemSkillDeactivated -= ItemSkillDeactivated;
			Ingame.inst.eventManager.OnEquipmentsUpdated -= UpdateEquipments;
			Ingame.inst.eventManager.OnEquipmentsUpdated -= UpdateWeaponStatus;
			Ingame.inst.eventManager.OnStatusEffectActivated -= StatusEffectActivated;
			Ingame.inst.eventManager.OnStatusEffectUpdated -= StatusEffectUpdate;
			Ingame.inst.eventManager.OnStatusEffectDeactivated -= StatusEffectDeactivated;
			Ingame.inst.eventManager.OnFieldStatusActivated -= FieldControlActivated;
			Ingame.inst.eventManager.OnFieldStatusDeactivated -= FieldControlDeactivated;
			Ingame.inst.eventManager.OnResetStatus -= ResetStatusIcons;
		}
	}

	/// <summary>
	/// Rebuilds icons from the player's current state by calling the same handlers the events use.
	/// That way a panel created mid-game matches one that saw every event.
	/// </summary>
	public void InitSkillContext()
	{
		foreach (CharacterSkillContext characterSkillContext in Ingame.inst.player.characterSkillContextList)
		{
			// The field character's potential skill never gets an icon here.
			if (characterSkillContext.GetSkillId() != Ingame.inst.player.fieldCharacter.potentialSkillId)
			{
				AddSkillIcon(characterSkillContext);
				SetStack(characterSkillContext.skillData, characterSkillContext.stack, characterSkillContext.maxStack);
				// A running duration takes precedence over a cooldown. Only when neither is
				// positive is the plain enable/disable status applied.
				if (characterSkillContext.duration > 0f)
				{
					StartDuration(characterSkillContext.skillData, characterSkillContext.stack, characterSkillContext.duration, characterSkillContext.initialDuration);
				}
				else if (characterSkillContext.cooltime > 0f)
				{
					StartCooltime(characterSkillContext.skillData, characterSkillContext.cooltime, characterSkillContext.initialCooltime, characterSkillContext.stack, characterSkillContext.maxStack);
				}
				else
				{
					UpdateSkillStatus(characterSkillContext);
				}
			}
		}
		foreach (ItemSkillContext itemSkillContext in Ingame.inst.player.itemSkillContextList)
		{
			ItemSkillActivated(itemSkillContext);
		}
		// Called in the same order as the two OnEquipmentsUpdated subscriptions.
		UpdateEquipments(Ingame.inst.player.equipments);
		UpdateWeaponStatus(Ingame.inst.player.equipments);
		foreach (WoundType woundType in Ingame.inst.player.woundTypes)
		{
			OnAddWound(woundType);
		}
		if (Ingame.inst.player.effectContextList != null && Ingame.inst.player.effectContextList.Count > 0)
		{
			foreach (StatusEffectContext effectContext in Ingame.inst.player.effectContextList)
			{
				StatusEffectActivated(effectContext);
			}
		}
		if (Ingame.inst.player.fieldStatusSet != null && Ingame.inst.player.fieldStatusSet.Count > 0)
		{
			for (int i = 0; i < Ingame.inst.player.fieldStatusSet.Count; i++)
			{
				// Field statuses are raised through the event manager rather than by calling
				// FieldControlActivated directly, so every subscriber to that event receives them.
				FieldStatusNoti data = new FieldStatusNoti(Ingame.inst.player.fieldStatusSet[i]);
				Ingame.inst.eventManager.FieldStatusActivated(data);
			}
		}
	}

	/// <summary>
	/// Instantiates the prefab under the grid, fills it, relays out the grid and realigns the
	/// tooltip. It returns null if AddChild fails, and callers store that result in their
	/// dictionaries as is. The post-increment gives the first icon index 0.
	/// </summary>
	private StatusIcon CreateIcon(string iconSpriteName, int sortingGroup, Color color, string name, int cooltime, string desc, string desc_affect, AcE_ATLAS_TYPE atlasName = AcE_ATLAS_TYPE.StatusIcons, RenewType renewType = RenewType.NewIcon, bool isShowIcon = true)
	{
		GameObject gameObject = NGUITools.AddChild(grid.gameObject, prefabStatusIcon);
		if (gameObject != null)
		{
			StatusIcon statusIcon = gameObject.GetComponent<StatusIcon>();
			statusIcon.Init();
			statusIcon.InitAtlas(atlasName);
			statusIcon.SetData(iconSpriteName, sortingGroup, color, name, cooltime, desc, desc_affect, tooltip, iconIndex++, renewType);
			grid.Reposition();
			ResetTooltipPosition();
			// A hidden icon is only made transparent, so it still takes a slot in the grid.
			if (!isShowIcon)
			{
				statusIcon.GetComponent<UIWidget>().alpha = 0f;
			}
			return statusIcon;
		}
		return null;
	}

	public void Reposition()
	{
		if (grid != null)
		{
			grid.Reposition();
		}
	}

	/// <summary>
	/// Unity destroys the object only at the end of the frame, so relaying out now would still
	/// count it. The relayout is therefore deferred. Callers remove their own dictionary entry.
	/// </summary>
	public void RemoveIcon(StatusIcon statusIcon)
	{
		UnityEngine.Object.Destroy(statusIcon.gameObject);
		ReserveJob(delegate
		{
			grid.Reposition();
			ResetTooltipPosition();
		});
	}

	private void ReserveJob(Action action)
	{
		StartCoroutine(_ReserveJob(action));
	}

	/// <summary>
	/// Waits two fixed-update steps before running the action.
	/// </summary>
	private IEnumerator _ReserveJob(Action action)
	{
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		action?.Invoke();
	}

	/// <summary>
	/// Moves the tooltip vertically to the grid's top edge, keeping its x and z.
	/// </summary>
	public void ResetTooltipPosition()
	{
		float topPosition = grid.GetTopPosition();
		Transform transform = tooltip.transform;
		transform.localPosition = new Vector3(transform.localPosition.x, topPosition, transform.localPosition.z);
	}

	/// <summary>
	/// Returns an empty string for a cooldown of zero or less. Otherwise it returns a
	/// parenthesised, localized label followed by the localized seconds value.
	/// </summary>
	private string MakeToolTipCondition(int coolTime)
	{
		if (coolTime <= 0)
		{
			return string.Empty;
		}
		return $"({LocalizationDB.Dynamic("시전시간")} {LocalizationDB.StringFormat("{0}초", coolTime)})";
	}

	/// <summary>
	/// A duplicate id is logged and ignored. Passive skills go to group 3 when they are perks and 0
	/// otherwise, Field goes to 1, and Combat or any other type goes to 2.
	/// </summary>
	public void AddSkillIcon(CharacterSkillContext ctx)
	{
		if (skills.ContainsKey(ctx.GetSkillId()))
		{
			AcLogger.LogWarning("[PanelStatusIcon] tried to create duplicated icon");
			return;
		}
		SkillData skillData = ctx.skillData;
		int sortingGroup = 2;
		switch (ctx.GetActivateType())
		{
		case SkillActivateType.Passive:
			if (ctx.isPerkSkill())
			{
				sortingGroup = 3;
			}
			else
			{
				sortingGroup = 0;
			}
			break;
		case SkillActivateType.Field:
			sortingGroup = 1;
			break;
		case SkillActivateType.Combat:
		default:
			sortingGroup = 2;
			break;
		}
		// Unlike the other icon kinds, skill icons take their atlas from the skill data.
		skills[skillData.skillId] = CreateIcon(skillData.GetIconSprite(), sortingGroup, skillData.GetFrameColor(), skillData.GetName(), skillData.coolTime, skillData.GetDesc(), skillData.GetDescAdd(), skillData.GetAtlas());
	}

	/// <summary>
	/// Ids without an icon are ignored. Any status other than Enable or Disable leaves the icon as
	/// it is.
	/// </summary>
	private void UpdateSkillStatus(CharacterSkillContext ctx)
	{
		if (ctx == null || ctx.skillData == null)
		{
			AcLogger.LogWarning("[PanelStatusIcon.UpdateSkillStatus] data is null");
		}
		else
		{
			if (!skills.ContainsKey(ctx.skillData.skillId))
			{
				return;
			}
			StatusIcon statusIcon = skills[ctx.skillData.skillId];
			switch (ctx.status)
			{
			case CharacterSkillContext.Status.Enable:
				statusIcon.Enable();
				break;
			case CharacterSkillContext.Status.Disable:
				statusIcon.Disable();
				break;
			}
		}
	}

	/// <summary>
	/// Silently ignores skills that have no icon.
	/// </summary>
	public void SetStack(SkillData data, int stack, int maxStack)
	{
		if (!skills.ContainsKey(data.skillId))
		{
			return;
		}
		StatusIcon statusIcon = skills[data.skillId];
		statusIcon.SetStack(stack, maxStack);
	}

	public void StartCooltime(SkillData data, float cooltime, float initialCooltime, int stack, int maxStack)
	{
		if (skills.ContainsKey(data.skillId))
		{
			StatusIcon statusIcon = skills[data.skillId];
			// The stack counter is made visible only for the StackAndCooltime notification type.
			if (data.skillLogNotiType == SkillLogNotiType.StackAndCooltime)
			{
				statusIcon.ShowStack();
			}
			statusIcon.StartCooltime(cooltime, initialCooltime, null);
		}
	}

	public void StartDuration(SkillData data, int stack, float duration, float initalDuration)
	{
		if (skills.ContainsKey(data.skillId))
		{
			StatusIcon statusIcon = skills[data.skillId];
			// The stack is shown when a stack exists or the type is StackAndDuration. For example,
			// with stack 0 and a different type it stays hidden.
			if (stack > 0 || data.skillLogNotiType == SkillLogNotiType.StackAndDuration)
			{
				statusIcon.ShowStack();
			}
			statusIcon.StartDuration(duration, initalDuration, null);
		}
	}

	public void ShowEffect(SkillData data)
	{
		if (skills.ContainsKey(data.skillId))
		{
			skills[data.skillId].ShowEffect();
		}
	}

	/// <summary>
	/// Only the first add of a wound type creates the red group-7 icon and plays the injury effect.
	/// Repeated adds do nothing.
	/// </summary>
	public void OnAddWound(WoundType woundType)
	{
		if (!wounds.ContainsKey(woundType))
		{
			wounds[woundType] = CreateIcon(woundType.GetIconSprite(), 7, SkillColor.RED.GetColor(), woundType.GetName(), 0, woundType.GetDesc(), string.Empty);
			Ingame_Panel<EventEffect>.inst.AddNewEventEffect(EventEffectType.INJURY);
		}
	}

	public void OnRemoveWound(WoundType woundType)
	{
		if (wounds.ContainsKey(woundType))
		{
			RemoveIcon(wounds[woundType]);
			wounds.Remove(woundType);
		}
	}

	/// <summary>
	/// Ignores skills that already have an icon, unlike ItemSkillUpdated, which refreshes them.
	/// When the duration runs out, a disposable context is removed from the player.
	/// </summary>
	public void ItemSkillActivated(ItemSkillContext itemSkillContext)
	{
		if (itemSkills.ContainsKey(itemSkillContext.data.skillId))
		{
			return;
		}
		itemSkills[itemSkillContext.data.skillId] = CreateIcon(itemSkillContext.data.GetIconSprite(), 4, itemSkillContext.data.GetFrameColor(), itemSkillContext.data.GetName(), itemSkillContext.data.coolTime, itemSkillContext.data.GetDesc(), itemSkillContext.data.GetDescAdd());
		StatusIcon statusIcon = itemSkills[itemSkillContext.data.skillId];
		if (itemSkillContext.initialDuration > 0f)
		{
			statusIcon.StartDuration(itemSkillContext.duration, itemSkillContext.data.duration, delegate
			{
				if (itemSkillContext.disposable())
				{
					Ingame.inst.player.RemoveItemSkillContext(itemSkillContext.data.skillId);
				}
			});
		}
		if (itemSkillContext.initialCooltime > 0f)
		{
			statusIcon.StartCooltime(itemSkillContext.cooltime, itemSkillContext.data.coolTime, null);
		}
		// With a positive maximum the stack is shown and capped. Otherwise a positive count is set
		// with max -1 without calling ShowStack.
		if (itemSkillContext.maxStackCount > 0)
		{
			statusIcon.ShowStack();
			statusIcon.SetStack(itemSkillContext.stackCount, itemSkillContext.maxStackCount);
		}
		else if (itemSkillContext.stackCount > 0)
		{
			statusIcon.SetStack(itemSkillContext.stackCount, -1);
		}
	}

	/// <summary>
	/// Creates the icon if it is missing, then reapplies timing and stack. Its stack branch uses
	/// &gt;= 0, so a zero count is also pushed.
	/// </summary>
	public void ItemSkillUpdated(ItemSkillContext itemSkillContext)
	{
		if (!itemSkills.ContainsKey(itemSkillContext.data.skillId))
		{
			itemSkills[itemSkillContext.data.skillId] = CreateIcon(itemSkillContext.data.GetIconSprite(), 4, itemSkillContext.data.GetFrameColor(), itemSkillContext.data.GetName(), itemSkillContext.data.coolTime, itemSkillContext.data.GetDesc(), itemSkillContext.data.GetDescAdd());
		}
		StatusIcon statusIcon = itemSkills[itemSkillContext.data.skillId];
		if (itemSkillContext.initialDuration > 0f)
		{
			statusIcon.StartDuration(itemSkillContext.duration, itemSkillContext.data.duration, delegate
			{
				if (itemSkillContext.disposable())
				{
					Ingame.inst.player.RemoveItemSkillContext(itemSkillContext.data.skillId);
				}
			});
		}
		if (itemSkillContext.initialCooltime > 0f)
		{
			statusIcon.StartCooltime(itemSkillContext.cooltime, itemSkillContext.data.coolTime, null);
		}
		if (itemSkillContext.maxStackCount > 0)
		{
			statusIcon.ShowStack();
			statusIcon.SetStack(itemSkillContext.stackCount, itemSkillContext.maxStackCount);
		}
		else if (itemSkillContext.stackCount >= 0)
		{
			statusIcon.SetStack(itemSkillContext.stackCount, -1);
		}
	}

	public void ItemSkillDeactivated(ItemSkillContext itemSkillContext)
	{
		if (itemSkills.ContainsKey(itemSkillContext.data.skillId))
		{
			RemoveIcon(itemSkills[itemSkillContext.data.skillId]);
			itemSkills.Remove(itemSkillContext.data.skillId);
		}
	}

	/// <summary>
	/// Adds the red group-9 icon when the weapon becomes almost broken and removes it once it no
	/// longer is. Repeated calls in the same state change nothing.
	/// </summary>
	private void UpdateWeaponStatus(Equipments equipments)
	{
		bool num = equipments.IsWeaponAlmostBroken();
		if (num && !edibleItems.ContainsKey(banpa))
		{
			string iconSpriteName = "S" + banpa;
			string name = LocalizationDB.Dynamic("Status_Effect/Name/반파");
			string desc = LocalizationDB.Dynamic("Status_Effect/Desc/반파");
			StatusIcon statusIcon = CreateIcon(iconSpriteName, 9, SkillColor.RED.GetColor(), name, 0, desc, string.Empty);
			edibleItems[banpa] = statusIcon;
		}
		else if (!num && edibleItems.ContainsKey(banpa))
		{
			RemoveAlmostBrokenIcon();
		}
	}

	/// <summary>
	/// Requires the banpa key to be present; its only caller checks that first.
	/// </summary>
	private void RemoveAlmostBrokenIcon()
	{
		RemoveIcon(edibleItems[banpa]);
		edibleItems.Remove(banpa);
	}

	/// <summary>
	/// Refreshes an existing effect icon. It skips effects that hide their icon and logs ids that
	/// were never activated. A stored null, which CreateIcon can return, is rebuilt here. It
	/// neither calls ShowStack nor ReActivate.
	/// </summary>
	public void StatusEffectUpdate(StatusEffectContext ctx)
	{
		if (ctx == null || ctx.data == null || ctx.data.skillId == 0 || !ctx.isShowStatusIcon())
		{
			return;
		}
		SkillData data = ctx.data;
		if (!statusEffects.ContainsKey(data.skillId))
		{
			AcLogger.LogWarning($"StatusEffects is not Contain :: {data.skillId}");
			return;
		}
		StatusIcon statusIcon = statusEffects[data.skillId];
		if (statusIcon == null)
		{
			// The recovery check comes first, so an effect that is both a recovery debuff and a
			// buff goes to EdibleStatus (9). Buffs go to StatusBuff (6) and everything else to
			// StatusEffect (8).
			IconGroup sortingGroup = IconGroup.StatusEffect;
			if (data.IsRecoveryDeduff())
			{
				sortingGroup = IconGroup.EdibleStatus;
			}
			else if (data.IsBuffEffect())
			{
				sortingGroup = IconGroup.StatusBuff;
			}
			statusIcon = statusEffects[data.skillId] = CreateIcon(ctx.GetSkillIcon(), (int)sortingGroup, data.GetFrameColor(), ctx.GetSkillName(), 0, data.GetDesc(), data.GetDescAdd(), data.GetAtlas(), ctx.GetRenewType());
		}
		statusIcon.SetStack(ctx.stackCount, ctx.maxStackCount);
		if (ctx.duration > 0f)
		{
			statusIcon.StartDuration(ctx.duration, ctx.data.duration, null);
		}
	}

	/// <summary>
	/// Creates the icon once per skill id and then applies the stack and duration. Unlike
	/// StatusEffectUpdate, it does not consult isShowStatusIcon.
	/// </summary>
	public void StatusEffectActivated(StatusEffectContext ctx)
	{
		if (ctx == null || ctx.data == null || ctx.data.skillId == 0)
		{
			return;
		}
		SkillData data = ctx.data;
		if (!statusEffects.ContainsKey(data.skillId))
		{
			IconGroup sortingGroup = IconGroup.StatusEffect;
			if (data.IsRecoveryDeduff())
			{
				sortingGroup = IconGroup.EdibleStatus;
			}
			else if (data.IsBuffEffect())
			{
				sortingGroup = IconGroup.StatusBuff;
			}
			statusEffects[data.skillId] = CreateIcon(ctx.GetSkillIcon(), (int)sortingGroup, data.GetFrameColor(), ctx.GetSkillName(), 0, data.GetDesc(), data.GetDescAdd(), data.GetAtlas(), ctx.GetRenewType());
		}
		StatusIcon statusIcon = statusEffects[data.skillId];
		// A stack count of zero or more makes the stack visible.
		if (ctx.stackCount >= 0)
		{
			statusIcon.ShowStack();
			statusIcon.SetStack(ctx.stackCount, ctx.maxStackCount);
		}
		if (ctx.duration > 0f)
		{
			statusIcon.StartDuration(ctx.duration, ctx.data.duration, null);
			ctx.ReActivate();
		}
	}

	/// <summary>
	/// Id 0 is ignored. Besides removing the icon, this also removes the player's effect context
	/// for that id.
	/// </summary>
	public void StatusEffectDeactivated(int skillId)
	{
		if (skillId != 0 && statusEffects.ContainsKey(skillId))
		{
			RemoveIcon(statusEffects[skillId]);
			statusEffects.Remove(skillId);
			Ingame.inst.player.RemoveEffectContext(skillId);
		}
	}

	/// <summary>
	/// Creates one icon per field-status skill id, hidden when isShowSkillIcon is false. The full
	/// duration is passed as both the remaining and the initial time. On expiry the callback raises
	/// both deactivation events and then removes the icon and its entry.
	/// </summary>
	public void FieldControlActivated(FieldStatusNoti fieldStatusNoti)
	{
		if (!fieldStatus.ContainsKey(fieldStatusNoti.fieldStatusSet.skillId))
		{
			fieldStatus[fieldStatusNoti.fieldStatusSet.skillId] = CreateIcon(fieldStatusNoti.fieldStatusSet.GetIconSprite(), 10, fieldStatusNoti.fieldStatusSet.skillData.GetFrameColor(), fieldStatusNoti.fieldStatusSet.GetName(), 0, fieldStatusNoti.fieldStatusSet.GetDesc(), fieldStatusNoti.fieldStatusSet.GetDesc_Add(), AcE_ATLAS_TYPE.StatusIcons, RenewType.NewIcon, fieldStatusNoti.fieldStatusSet.isShowSkillIcon);
		}
		StatusIcon statusIcon = fieldStatus[fieldStatusNoti.fieldStatusSet.skillId];
		if (fieldStatusNoti.fieldStatusSet.duration > 0f)
		{
			statusIcon.StartDuration(fieldStatusNoti.fieldStatusSet.duration, fieldStatusNoti.fieldStatusSet.duration, delegate
			{
				Ingame.inst.eventManager.FieldStatusDeactivated(fieldStatusNoti);
				Ingame.inst.eventManager.FieldEffectDeactivated(fieldStatusNoti);
				RemoveIcon(statusIcon);
				fieldStatus.Remove(fieldStatusNoti.fieldStatusSet.skillId);
			});
		}
	}

	/// <summary>
	/// Null input is logged as an error. Id 0 or an id without an icon is ignored.
	/// </summary>
	public void FieldControlDeactivated(FieldStatusNoti fieldStatusNoti)
	{
		if (fieldStatusNoti == null)
		{
			AcLogger.LogError("[PanelStatusIcon.FieldControlDeactivated] fielsStatusNoti is Null");
		}
		else if (fieldStatusNoti.fieldStatusSet == null)
		{
			AcLogger.LogError("[PanelStatusIcon.FieldControlDeactivated] fieldStatusNoti.fieldStatusSet is Null");
		}
		else if (fieldStatusNoti.fieldStatusSet.skillId != 0 && fieldStatus.ContainsKey(fieldStatusNoti.fieldStatusSet.skillId))
		{
			RemoveIcon(fieldStatus[fieldStatusNoti.fieldStatusSet.skillId]);
			fieldStatus.Remove(fieldStatusNoti.fieldStatusSet.skillId);
		}
	}

	public bool ContainFieldStatus(int skillId)
	{
		if (fieldStatus != null)
		{
			return fieldStatus.ContainsKey(skillId);
		}
		return false;
	}

	/// <summary>
	/// Picks a projectile id from the weapon. For a gun with a magazine it is 100010, or 100020
	/// when no projectiles remain. For a bow with a quiver it is 100030, or 100040 when empty. Any
	/// throw weapon gives 100050, and everything else gives 0. For example, a gun with a magazine
	/// and 0 ammo gives 100020 and the sprite "S100020".
	/// </summary>
	public void UpdateEquipments(Equipments equipments)
	{
		AcE_WEAPON_TYPE equipedWeaponType = equipments.GetEquipedWeaponType();
		ItemData itemData = (equipments.GetEquipItem(ItemType.WEAPON) != null) ? equipments.GetEquipItem(ItemType.WEAPON).ItemData : null;
		int num = 0;
		switch (equipedWeaponType)
		{
		case AcE_WEAPON_TYPE.GUN:
			if (itemData != null && itemData.IsMagazineItem())
			{
				num = 100010;
				int projectileQuantity = equipments.GetProjectileQuantity();
				if (0 == projectileQuantity)
				{
					num = 100020;
				}
			}
			break;
		case AcE_WEAPON_TYPE.BOW:
			if (itemData != null && itemData.IsQuiverItem())
			{
				num = 100030;
				if (0 == equipments.GetProjectileQuantity())
				{
					num = 100040;
				}
			}
			break;
		case AcE_WEAPON_TYPE.THROW:
			num = 100050;
			break;
		}
		// Id 0 removes any existing projectile icon.
		if (0 == num)
		{
			if (projectileIcon != null)
			{
				RemoveIcon(projectileIcon);
				projectileIcon = null;
				projectileIconId = 0;
			}
		}
		else if (projectileIconId == num)
		{
			projectileIcon.SetStack(equipments.GetProjectileQuantity(), 99999);
		}
		else
		{
			// When the id changes, the old icon is replaced. The new id also serves as the
			// localization key for the name and description.
			projectileIconId = num;
			if (projectileIcon != null)
			{
				RemoveIcon(projectileIcon);
				projectileIcon = null;
			}
			string iconSpriteName = "S" + num;
			string name = LocalizationControl.GetTextData(eTextPath_01.Concept, eTextPath_02.Status_Name, num.ToString());
			string desc = LocalizationControl.GetTextData(eTextPath_01.Concept, eTextPath_02.Status_Desc, num.ToString());
			projectileIcon = CreateIcon(iconSpriteName, 5, SkillColor.BLUE.GetColor(), name, 0, desc, string.Empty);
			projectileIcon.SetStack(equipments.GetProjectileQuantity(), 99999);
		}
	}

	/// <summary>
	/// Reconciles icons with fresh lists. Skills update their character context, or else their
	/// item-skill context if an item-skill icon exists. Effects missing from effects are
	/// deactivated and the rest updated. All field statuses and wounds are cleared.
	/// </summary>
	public void ResetStatusIcons(List<SkillStatus> skillStatusList, List<StatusEffect> effects)
	{
		if (skillStatusList != null && skillStatusList.Count > 0)
		{
			using (List<SkillStatus>.Enumerator enumerator = skillStatusList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SkillStatus skill = enumerator.Current;
					CharacterSkillContext characterSkillContext = Ingame.inst.player.FindSkillContext(skill.skillId, delegate(CharacterSkillContext ctx)
					{
						ctx.Update(skill);
					});
					if (characterSkillContext == null && itemSkills.ContainsKey(skill.skillId))
					{
						Ingame.inst.player.UpdateItemSkillContext(skill);
					}
				}
			}
		}
		// Iterates a copy of the keys, because the deactivation event reaches
		// StatusEffectDeactivated, which removes entries from statusEffects.
		List<int> statusIcons = new List<int>(statusEffects.Keys);
		for (int i = 0; i < statusIcons.Count; i++)
		{
			// When effects is null, every current status effect is deactivated.
			if (effects != null && effects.Exists((StatusEffect x) => x.skillId == statusIcons[i]))
			{
				Ingame.inst.player.UpdateEffectContext(effects.Find((StatusEffect x) => x.skillId == statusIcons[i]));
			}
			else
			{
				Ingame.inst.eventManager.StatusEffectDeactivated(statusIcons[i]);
			}
		}
		if (fieldStatus != null && fieldStatus.Count > 0)
		{
			foreach (int item in new List<int>(fieldStatus.Keys))
			{
				if (fieldStatus.ContainsKey(item))
				{
					RemoveIcon(fieldStatus[item]);
				}
			}
			// After every field-status icon is removed, the dictionary is emptied and field
			// effects are force-deactivated.
			fieldStatus.Clear();
		}
		Ingame.inst.eventManager.FieldEffectForceDeactivated();
		if (wounds != null && wounds.Count > 0)
		{
			// Iterates a copy of the keys, since the RemoveWound event may lead to entries being
			// removed from wounds during the loop.
			List<WoundType> list = new List<WoundType>(wounds.Keys);
			for (int j = 0; j < list.Count; j++)
			{
				Ingame.inst.eventManager.RemoveWound(list[j]);
			}
		}
	}

	/// <summary>
	/// Returns false for unknown ids; otherwise it returns whether the icon's stack is above zero.
	/// </summary>
	public bool IsAvailableStackEffects(int skillId)
	{
		if (statusEffects != null && statusEffects.ContainsKey(skillId))
		{
			return statusEffects[skillId].Stack > 0;
		}
		return false;
	}

	/// <summary>
	/// An unknown id is logged as an error and treated as having no stack.
	/// </summary>
	public bool IsAvailableStackDefaultSkills(int skillId)
	{
		if (skills == null || !skills.ContainsKey(skillId))
		{
			AcLogger.LogError("[PanelStatusIcon.IsAvailableStackDefaultSkills] ");
			return false;
		}
		return skills[skillId].Stack > 0;
	}
}
