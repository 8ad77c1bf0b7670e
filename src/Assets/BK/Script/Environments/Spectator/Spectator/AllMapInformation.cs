/*
 * Keeps per-field map state for the spectator view, keyed by field type code: restriction status,
 * whether a pending ban will be permanent, and the monsters and traps held by each MapInformation.
 * InitMap builds the entries from a snapshot and must run before UpdateMap, because SetFieldInfo
 * is the only place new fields are added and the later calls only touch keys that already exist.
 * UpdateMap applies each BattleActionSet in a fixed order: restriction changes, clearing monsters
 * in banned fields, monster moves, trap removal, kills or trap placement, and finally the set's
 * monster location map.
 */
using System.Collections.Generic;

using BlackSurvival.Model;

using BlackSurvival.Model.Spectator;

public class AllMapInformation {
	// 맵 정보만 들고있다가 바뀐 정보만 변경해주자.
	private Dictionary<int, MapInformation> mapIconList;
	/// <summary>
	/// Seconds left until the next field restriction, copied from the snapshot or from the latest
	/// restriction info.
	/// </summary>
	private long fieldRestrictRemainSec;
	private bool isNight;

	public long FieldRestrictRemainSec { get { return fieldRestrictRemainSec; } }

	public bool Night { get { return isNight; } }
	
	public AllMapInformation() {
		mapIconList = new Dictionary<int, MapInformation>();
	}

	/// <summary>
	/// Creates one entry per field type of the current play mode's map. A field counts as
	/// permanently banned only when its remaining restriction count is present and exactly zero, so
	/// a missing key or a null dictionary leaves it non-permanent. Monsters are placed after the
	/// fields exist, because AddMonster ignores unknown fields.
	/// </summary>
	public void InitMap(MyInfoData infoData) {

		isNight = infoData.isNight;
		fieldRestrictRemainSec = infoData.fieldRestrictRemainSec;

		List<FieldTypeData> fieldTypeList = GameDB.fieldType.FindAll( Spectator.inst.PlayMode.GetMapType(), false);
		for(int i = 0; i < fieldTypeList.Count; i++) {
			FieldTypeData field = fieldTypeList[i];
			bool willBan = infoData.willRestrictFieldTypes == null ? false : infoData.willRestrictFieldTypes.Contains(field.code);
			bool ban = infoData.restrictedFieldTypes == null ? false : infoData.restrictedFieldTypes.Contains(field.code);
			bool forever = infoData.remainRestrictionCounts == null ? false : infoData.remainRestrictionCounts.ContainsKey(field.code) && infoData.remainRestrictionCounts[field.code] == 0;
			SetFieldInfo(field.code, willBan, ban, forever);
		}
		
		if(infoData.monsterLocation != null && infoData.monsterLocation.Count > 0) {
			SetMonsterInfo(infoData.monsterLocation);
		}
	}
	
	public void UpdateMap(BattleActionSet set) {
		if(set == null) return;
		if(mapIconList == null) return;


		RestrictInfoSet restrictInfo = set.restrictInfoSet;
		// UNLOCK_MAP resets every known field to Normal, and any restriction info in the same set
		// is then ignored.
		if(set.battleActionType == BattleActionType.UNLOCK_MAP) {
			foreach(int fieldType in mapIconList.Keys) {
				SetFieldInfo(fieldType, false, false, false);
			}

		} else 
		if(restrictInfo != null) {
			foreach(int fieldType in mapIconList.Keys) {
				bool willBan = restrictInfo.warnFieldList == null ? false : restrictInfo.warnFieldList.Contains(fieldType);
				bool ban = restrictInfo.banFieldList == null ? false : restrictInfo.banFieldList.Contains(fieldType);
				bool forever = restrictInfo.remainRestrictionCounts == null ? false : restrictInfo.remainRestrictionCounts.ContainsKey(fieldType) && restrictInfo.remainRestrictionCounts[fieldType] == 0;
				SetFieldInfo(fieldType, willBan, ban, forever);
			}
			// Night state and the countdown change only together with a restriction update.
			isNight = ((int)set.Param1 > 0);
			fieldRestrictRemainSec = restrictInfo.fieldRestrictRemainSec;
		}



		// Runs on every set whatever its action type, so banned fields never keep monsters.
		foreach(int fieldType in mapIconList.Keys) {
			if(mapIconList[fieldType].fieldStatus == FieldStatus.Ban || mapIconList[fieldType].fieldStatus == FieldStatus.ForeverBan) {
				mapIconList[fieldType].RemoveMonsterAll();
			}
		}
		
		
		// A moved monster is first removed from every field and then added to its new one, so it
		// appears in one place only.
		if(set.battleActionType == BattleActionType.MONSTER_MOVE && set.myInfo != null) {
			RemoveMonster(set.myInfo.monsterClass);
			AddMonster(set.fieldType, set.myInfo.monsterClass);
		}

		// 함정 제거
		if(set.battleActionType == BattleActionType.SEARCH && ((BattleSearchResultType)set.subParam1).FindType() == BattleSearchResultType.TRAP && ((int)set.Param2) != 0) {
			RemoveTrap(set.fieldType, (int)set.Param2);
		}

		// 몬스터가 사망하면 맵에서 제거하자.
		if(set.battleActionType == BattleActionType.KILL_CHARACTER || set.battleActionType == BattleActionType.KILL_MONSTER) {
			// Entries with monsterClass 0 are skipped; each remaining monster is removed from all
			// fields.
			if(set.enemyInfoList != null && set.enemyInfoList.Exists((x)=>x.monsterClass != 0)) {
				foreach(UnitInfo info in set.enemyInfoList.FindAll((x)=>x.monsterClass != 0)) {
					RemoveMonster( info.monsterClass );
				}
			}
		// 함정설치
		} else if(set.battleActionType == BattleActionType.ITEM_USE && (int)set.Param1 != 0) {
			// Param1 is read as an item code; only items of trap type are added, to the field
			// where the action happened.
			ItemData itemData = GameDB.item.Find((int)set.Param1);
			if(itemData != null && itemData.itemType == ItemType.TRAP) {
				AddTrap(set.fieldType, (int)set.Param1);
			}
		}
		
		// Applied last, so these locations add to whatever the earlier steps left.
		if(set.monsterFieldTypeMap != null && set.monsterFieldTypeMap.Count > 0) {
			foreach(int monster in set.monsterFieldTypeMap.Keys) {
				AddMonster( set.monsterFieldTypeMap[monster], monster);
			}
		}
	}

	/// <summary>
	/// Updates an existing entry in place, keeping its monsters and traps; an unknown type gets a
	/// fresh entry. isWillForever is true only when a warning and a zero remaining count coincide,
	/// e.g. willBan true, ban false, forever true gives PreBan with isWillForever true.
	/// </summary>
	public void SetFieldInfo(int type, bool willBan, bool ban, bool forever) {
		if(mapIconList.ContainsKey(type)) {
			mapIconList[type].fieldStatus = GetFieldStatus(willBan, ban, forever);
			mapIconList[type].isWillForever = willBan && forever;//예비금지이지만 평생금지 풀려있으면 예비 평생금
		} else {
			MapInformation info = new MapInformation( GetFieldStatus(willBan, ban, forever), willBan && forever );
			mapIconList.Add(type, info);
		}
	}

	public void SetMonsterInfo(Dictionary<int, int> mobLocation ) {
		foreach(int monster in mobLocation.Keys) {
			AddMonster(mobLocation[monster], monster);
		}
	}

	/// <summary>
	/// ban takes priority over willBan: ban with forever gives ForeverBan, ban alone Ban, willBan
	/// alone PreBan, and forever without either is ignored, giving Normal.
	/// </summary>
	static private FieldStatus GetFieldStatus(bool willBan, bool ban, bool forever) {
		if(ban) {
			if(forever) {
				return FieldStatus.ForeverBan;
			} else {
				return FieldStatus.Ban;
			}
		} else if(willBan) {
			return FieldStatus.PreBan;
		}
		return FieldStatus.Normal;
	}

	public MapInformation GetFieldInformation(int fieldType) {
		if(mapIconList == null) return null;
		if(mapIconList.ContainsKey(fieldType)) {
			return mapIconList[fieldType];
		} else {
			return null;
		}
	}

	
	public bool ExistMonster(int fieldType) {
		return mapIconList.ContainsKey( fieldType ) && mapIconList[fieldType].MonsterCount > 0;
	}

	/// <summary>
	/// Returns 0 for an unknown field, otherwise the trap MapInformation reports as highest grade.
	/// </summary>
	public int FindTrap(int fieldType) {
		if(mapIconList.ContainsKey(fieldType)) {
			return mapIconList[fieldType].GetHighGradeTrap();
		} else {
			return 0;
		}
	}



	public void AddTrap(int fieldType, int itemCode) {
		if(mapIconList.ContainsKey(fieldType)) {
			mapIconList[fieldType].AddTrap(itemCode);
		}
	}

	public void RemoveTrap(int fieldType, int itemCode) {
		if(mapIconList.ContainsKey(fieldType)) {
			mapIconList[fieldType].RemoveTrap(itemCode);
		}
	}

	
	public void AddMonster(int fieldType, int monster) {
		if(mapIconList.ContainsKey(fieldType)) {
			mapIconList[fieldType].AddMonster(monster);
		}
	}
	
	public void RemoveMonster(int fieldType, int monster) {
		if(mapIconList.ContainsKey(fieldType)) {
			mapIconList[fieldType].RemoveMonster(monster);
		}
	}


	/// <summary>
	/// Calls the per-field overload for every key, so the monster is removed wherever it is.
	/// </summary>
	public void RemoveMonster(int monster) {
		foreach(int fieldType in mapIconList.Keys) {
			RemoveMonster(fieldType, monster);
		}
	}
}
