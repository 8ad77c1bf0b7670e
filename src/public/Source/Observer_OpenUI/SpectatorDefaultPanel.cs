/*
 * Drives the spectator's minimap view and its battle log. On awake it hooks the minimap's status
 * refresh to OnUpdate and ReceiveMessage to OnReceiveLog. On each open it resets the minimap and
 * starts the log panel's coroutine. Each received BattleActionSet becomes one or more localized
 * text lines, run through Korean.ReplaceJosa, with a row of icons: unit textures, map sprites, and
 * item or skill icons. Kills and field effects also update the minimap, and field effects are also
 * sent to the detail panel. Units resolve first as a player by userNum, then as a monster by
 * monsterClass for the current map type.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class SpectatorDefaultPanel : Ingame_Panel<SpectatorDefaultPanel>
{
	public Spectator_Minimap minimap;

	public SpectateLogPanel logPanel;

	/// <summary>
	/// Loaded once in _Awake and placed between the killer's icon and the victims' icons in kill
	/// log rows.
	/// </summary>
	private Texture2D killTex;

	protected override void _Awake()
	{
		SetOption(Options.Closable);
		// These handlers are added once here and removed only in _OnDestroy, so they stay active
		// while the panel is closed, not just while it is shown.
		Spectator.inst.eventManager.OnUpdate += minimap.UpdateStatus;
		Spectator.inst.eventManager.OnReceiveLog += ReceiveMessage;
		killTex = AcSingleton<AcResourceManager>.Instance.LoadTexture2D("Ingame_Kill_Icon", true);
		minimap.Init();
	}

	protected override void OnOpen()
	{
		// Runs on every open, unlike the one-time setup in _Awake.
		minimap.Reset();
		minimap.UpdateStatus();
		StartCoroutine(logPanel._UpdateLog());
		// Other code reads SceneType; SpectatorFieldEffect.AddEffect only applies new effects at
		// once when it is DetailView.
		Spectator.inst.SceneType = SpectatorSceneType.MinimapView;
	}

	protected override void _OnDestroy()
	{
		// Spectator.inst may already be gone during teardown, in which case unsubscribing is
		// skipped.
		if (Spectator.inst != null)
		{
			Spectator.inst.eventManager.OnUpdate -= minimap.UpdateStatus;
			Spectator.inst.eventManager.OnReceiveLog -= ReceiveMessage;
		}
	}

	private void ReceiveMessage(BattleActionSet set)
	{
		UpdateLog(set);
		// Every action is logged first; only character kills with a victim list go on to mark
		// minimap players dead, and victims whose userNum is 0 are skipped.
		if (set.battleActionType != BattleActionType.KILL_CHARACTER || set.enemyInfoList == null)
		{
			return;
		}
		foreach (UnitInfo enemyInfo in set.enemyInfoList)
		{
			if (enemyInfo.userNum != 0L)
			{
				minimap.PlayerIsDead(enemyInfo.userNum);
			}
		}
	}

	/// <summary>
	/// text holds the localization key or format, text2 to text4 its arguments in order, and list
	/// the icons shown with the line. Action types not named in the switch produce no entry.
	/// </summary>
	private void UpdateLog(BattleActionSet set)
	{
		if (set == null)
		{
			return;
		}
		string text = string.Empty;
		string text2 = string.Empty;
		string text3 = string.Empty;
		string text4 = string.Empty;
		string value = string.Empty;
		List<UnityEngine.Object> list = new List<UnityEngine.Object>();
		// May be null; the cases that use it then leave out the field name and the map sprite.
		FieldTypeData fieldTypeData = GameDB.fieldType.Find(set.fieldType);
		BattleActionType battleActionType = set.battleActionType;

		switch (battleActionType)
		{
		case BattleActionType.GAME_START:
			logPanel.UpdateLog(set.time, LocalizationDB.Dynamic("observer_log_013"));
			break;
		case BattleActionType.KILL_CHARACTER:
		case BattleActionType.KILL_MONSTER:
			// Kills come in three shapes. With both killer and victims, one line reads killer,
			// kill icon, victims. With victims only, each victim gets a line built from the death
			// reason in Param1. With the killer only, one death-reason line is logged for that
			// unit.
			if (set.myInfo != null && set.enemyInfoList != null)
			{
				text = "observer_log_005";
				text2 = GetName(set.myInfo);
				text3 = GetNames(set.enemyInfoList);
				value = Korean.ReplaceJosa(LocalizationDB.StringFormat(text, text2, text3));
				list.Add(GetTexture(set.myInfo));
				list.Add(killTex);
				list.AddRange(GetTextures(set.enemyInfoList));
				logPanel.UpdateLog(set.time, value, list.ToArray());
			}
			else if (set.enemyInfoList != null)
			{
				foreach (UnitInfo enemyInfo in set.enemyInfoList)
				{
					// The death-reason format depends only on Param1, so every victim gets the
					// same format; when it is null or empty, nothing is logged for that victim.
					string deadReasonObserver = DeadReasonResult.GetDeadReasonObserver((DeadReasonResult.Type)set.Param1);
					if (!string.IsNullOrEmpty(deadReasonObserver))
					{
						text2 = GetName(enemyInfo);
						list.Add(GetTexture(enemyInfo));
						value = Korean.ReplaceJosa(LocalizationDB.StringFormat(deadReasonObserver, text2));
						logPanel.UpdateLog(set.time, value, list.ToArray());
					}
				}
			}
			else if (set.myInfo != null)
			{
				string deadReasonObserver2 = DeadReasonResult.GetDeadReasonObserver((DeadReasonResult.Type)set.Param1);
				if (!string.IsNullOrEmpty(deadReasonObserver2))
				{
					text2 = GetName(set.myInfo);
					list.Add(GetTexture(set.myInfo));
					value = Korean.ReplaceJosa(LocalizationDB.StringFormat(deadReasonObserver2, text2));
					logPanel.UpdateLog(set.time, value, list.ToArray());
				}
			}
			break;
		case BattleActionType.MONSTER_APPEAR:
		{
			// Only the monster class keys of monsterFieldTypeMap are used; the field types they
			// map to are not part of the line.
			if (set.monsterFieldTypeMap == null)
			{
				break;
			}
			text = "observer_log_014";
			List<int> list2 = set.monsterFieldTypeMap.Keys.ToList();
			if (list2 != null && list2.Count > 0)
			{
				value = Korean.ReplaceJosa(LocalizationDB.StringFormat(text, GetNames(list2)));
				SpectateLogPanel spectateLogPanel = logPanel;
				long time = set.time;
				string text8 = value;
				// GetTextures returns null when no class id resolves to a MonsterData, so the
				// entry can have no icons.
				UnityEngine.Object[] textures2 = GetTextures(list2);
				spectateLogPanel.UpdateLog(time, text8, textures2);
			}
			break;
		}
		case BattleActionType.ITEM_USE:
		{
			if (set.myInfo == null)
			{
				break;
			}
			// Param1 carries the item id; only items of type TRAP are logged, so other item use
			// adds no entry here.
			if (set.Param1 == 0)
			{
				break;
			}
			ItemData itemData = GameDB.item.Find((int)set.Param1);
			if (itemData == null || itemData.itemType != ItemType.TRAP)
			{
				break;
			}
			text = "observer_log_007";
			text2 = GetName(set.myInfo);
			list.Add(GetTexture(set.myInfo));
			if (fieldTypeData != null)
			{
				text3 = fieldTypeData.Name;
				// Map sprites are named "MapOpen_" plus the field's MapCode, e.g. MapCode 3 gives
				// "MapOpen_3".
				list.Add(AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.MiniMap).GetArchSprite("MapOpen_" + fieldTypeData.MapCode));
			}
			text4 = itemData.GetItemColorName();
			list.Add(itemData.GetIconTexture());
			// Arguments are the user name, the field name (empty when fieldTypeData is null) and
			// the coloured item name.
			value = Korean.ReplaceJosa(LocalizationDB.StringFormat(text, text2, text3, text4));
			logPanel.UpdateLog(set.time, value, list.ToArray());
			break;
		}
		case BattleActionType.FIELD_EFFECT:
		{
			if (set.myInfo == null)
			{
				break;
			}
			text = "observer_log_006";
			text2 = GetName(set.myInfo);
			if (fieldTypeData != null)
			{
				list.Add(AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.MiniMap).GetArchSprite("MapOpen_" + fieldTypeData.MapCode));
			}
			SkillData skillData = GameDB.skill.Find(set.skillId);
			if (skillData != null)
			{
				text3 = skillData.GetColorName();
				list.Add(AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.EffectTotal).GetArchSprite(skillData.GetFieldEffectIcon()));
			}
			value = Korean.ReplaceJosa(LocalizationDB.StringFormat(text, text2, text3));
			logPanel.UpdateLog(set.time, value, list.ToArray());
			// Param1 is passed on as the duration; SpectatorFieldEffect.AddEffect multiplies it by
			// 1000 to set an end point on its millisecond clock.
			minimap.PlayFieldStatusEffect(set.fieldType, set.skillId, (float)set.Param1);
			// Adding the effect here covers times when the detail panel is closed and therefore
			// not subscribed to logs itself.
			Ingame_Panel<SpectatorDetailPanel>.inst.center.effect.fieldEffect.AddEffect(set.fieldType, set.skillId, (float)set.Param1);
			break;
		}
		case BattleActionType.FIELD_SOUND:
			// Param1 is cast to FieldSoundType, whose localization key becomes the format; the
			// field name is its only argument.
			text = ((FieldSoundType)set.Param1).GetLocalizationKey();
			if (fieldTypeData != null)
			{
				text2 = fieldTypeData.Name;
				list.Add(AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.MiniMap).GetArchSprite("MapOpen_" + fieldTypeData.MapCode));
			}
			value = Korean.ReplaceJosa(LocalizationDB.StringFormat(text, text2));
			logPanel.UpdateLog(set.time, value, list.ToArray());
			minimap.PlayFieldSound(set.fieldType, (FieldSoundType)set.Param1);
			break;
		case BattleActionType.UNLOCK_MAP:
			if (set.myInfo != null)
			{
				text = "observer_log_009";
				text2 = GetName(set.myInfo);
				list.Add(GetTexture(set.myInfo));
				value = Korean.ReplaceJosa(LocalizationDB.StringFormat(text, text2));
				logPanel.UpdateLog(set.time, value, list.ToArray());
			}
			break;
		case BattleActionType.HACKING:
			if (set.myInfo != null)
			{
				text = "observer_log_008";
				text2 = GetName(set.myInfo);
				list.Add(GetTexture(set.myInfo));
				if (fieldTypeData != null)
				{
					text3 = fieldTypeData.Name;
					list.Add(AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.MiniMap).GetArchSprite("MapOpen_" + fieldTypeData.MapCode));
				}
				value = Korean.ReplaceJosa(LocalizationDB.StringFormat(text, text2, text3));
				logPanel.UpdateLog(set.time, value, list.ToArray());
			}
			break;
		}
	}

	/// <summary>
	/// Icons are ordered texture, sprite, then the list; a null texture or list is skipped, but the
	/// sprite is added even when null.
	/// </summary>
	private List<UnityEngine.Object> Combination(Texture2D texture2D, ArchSprite archSprite, List<Texture2D> list)
	{
		List<UnityEngine.Object> list2 = new List<UnityEngine.Object>();
		if (texture2D != null)
		{
			list2.Add(texture2D);
		}
		list2.Add(archSprite);
		if (list != null)
		{
			list2.AddRange(list);
		}
		return list2;
	}

	/// <summary>
	/// Joins the non-empty names with ", ", and the flag keeps a separator off the front; e.g. "A",
	/// "", "B" gives "A, B". An empty list gives an empty string.
	/// </summary>
	private string GetNames(List<UnitInfo> set)
	{
		StringBuilder stringBuilder = new StringBuilder();
		bool flag = false;
		for (int i = 0; i < set.Count; i++)
		{
			string name = GetName(set[i]);
			if (!string.IsNullOrEmpty(name))
			{
				if (flag)
				{
					stringBuilder.Append(", ");
				}
				else
				{
					flag = true;
				}
				stringBuilder.Append(name);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Same joining for monster class ids, looked up for the current map type; ids with no
	/// MonsterData are left out.
	/// </summary>
	private string GetNames(List<int> monsters)
	{
		StringBuilder stringBuilder = new StringBuilder();
		bool flag = false;
		for (int i = 0; i < monsters.Count; i++)
		{
			MonsterData monsterData = GameDB.monster.Find(monsters[i], Spectator.inst.PlayMode.GetMapType());
			if (monsterData != null)
			{
				if (flag)
				{
					stringBuilder.Append(", ");
				}
				else
				{
					flag = true;
				}
				stringBuilder.Append(monsterData.GetName());
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// A player with this userNum wins; otherwise a nonzero monsterClass found for the current map
	/// type; otherwise an empty string, which GetNames drops.
	/// </summary>
	private string GetName(UnitInfo unit)
	{
		PlayerInformation player = Spectator.inst.context.AllPlayer.GetPlayer(unit.userNum);
		if (player != null)
		{
			return player.userNickname;
		}
		if (unit.monsterClass != 0)
		{
			MonsterData monsterData = GameDB.monster.Find(unit.monsterClass, Spectator.inst.PlayMode.GetMapType());
			if (monsterData != null)
			{
				return monsterData.GetName();
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns null rather than an empty array when no id resolves.
	/// </summary>
	private Texture2D[] GetTextures(List<int> monsters)
	{
		List<Texture2D> list = new List<Texture2D>();
		foreach (int monster in monsters)
		{
			MonsterData monsterData = GameDB.monster.Find(monster, Spectator.inst.PlayMode.GetMapType());
			if (monsterData != null)
			{
				list.Add(monsterData.GetEventStatTexture());
			}
		}
		if (list.Count > 0)
		{
			return list.ToArray();
		}
		return null;
	}

	/// <summary>
	/// Unlike the monster overload, this returns an empty list rather than null, and units without
	/// a texture are left out.
	/// </summary>
	private List<Texture2D> GetTextures(List<UnitInfo> units)
	{
		List<Texture2D> list = new List<Texture2D>();
		foreach (UnitInfo unit in units)
		{
			Texture2D texture = GetTexture(unit);
			if (texture != null)
			{
				list.Add(texture);
			}
		}
		return list;
	}

	/// <summary>
	/// Uses the same resolution order as GetName; a player's icon comes from the character table by
	/// skinType.
	/// </summary>
	private Texture2D GetTexture(UnitInfo unit)
	{
		PlayerInformation player = Spectator.inst.context.AllPlayer.GetPlayer(unit.userNum);
		if (player != null)
		{
			return GameDB.character.GetEventStatTexture(player.skinType);
		}
		if (unit.monsterClass != 0)
		{
			MonsterData monsterData = GameDB.monster.Find(unit.monsterClass, Spectator.inst.PlayMode.GetMapType());
			if (monsterData != null)
			{
				return monsterData.GetEventStatTexture();
			}
		}
		return null;
	}

	public void OnClickCorpseButton()
	{
		minimap.ShowDeadPlayers(click: true);
	}

	public void OnClickMobButton()
	{
		minimap.ShowMonster(click: true);
	}

	public void OnClickTrapButton()
	{
		minimap.ShowTrap(click: true);
	}
}
