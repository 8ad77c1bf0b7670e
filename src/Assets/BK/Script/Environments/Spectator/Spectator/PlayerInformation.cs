/*
 * Holds the state of one player as the spectator sees it, filled by JSON with short property names
 * and then updated in place. Skill contexts and wounds are not read from JSON; skill contexts are
 * built from SkillStatus entries and each subscribes itself to ticking, and removal goes through
 * RemoveSkillContext, which also notifies the spectator event manager. Weapon type and veteran
 * grade are derived after loading: InitializeWeaponType must run first, because
 * GetVeteranGradeByWeaponType looks up the familiarity entry for the stored weaponType field.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;


public class PlayerInformation {
	[JsonProperty("ant")]		public readonly string announceSubtype;
	[JsonProperty("ltt")]			public readonly string lanternSubtype;
	[JsonProperty("cvt")]		public readonly string voiceName;

	[JsonProperty("unm")]	public long userNum;
	[JsonProperty("unn")]	public string userNickname;
	[JsonProperty("cls")]	public int characterClass;
	[JsonProperty("ast")]	public int skinType;
	[JsonProperty("tnm")]	public int teamNumber;
	[JsonProperty("l2d")]	public bool activeLive2D;
	[JsonProperty("cha")]	public CharacterAbility characterAbility;
	[JsonProperty("ivn")]	public Inventory inventory;
	[JsonProperty("eqp")]	public Equipments equipments;
	[JsonProperty("wdt")]	public List<WoundType> woundTypes;
	//caracterAbility
	[JsonProperty("cto")]	public float CharacterOffence;
	[JsonProperty("ctd")]	public float CharacterDefence;
	[JsonProperty("chs")]	public CharacterStance characterStance;
	[JsonProperty("cft")]	public int currentFieldType;
	[JsonProperty("cht")]	public HealthStatus characterHealthStatus;
	[JsonProperty("sbl")]	public List<SkillStatus> skillStatusList;
	[JsonProperty("wvg")]	public List<FamiliarityStatus> weaponVeteranGrades;
	[JsonProperty("ded")]	public bool isDead;
	[JsonProperty("ckc")]	public int characterKillCount;
	[JsonProperty("mkc")]	public int monsterKillCount;
	[JsonProperty("asc")]	public int assistKillCount;
	[JsonProperty("ddc")]	public int deadCount;
	[JsonProperty("isl")]	public bool isSlayer;
	[JsonProperty("aep")]	public readonly List<ItemBaseStat> properties;
	[JsonProperty("rtc")]	public int researcherTitleCode;	//칭호 타이틀 코드 값
	
	/// <summary>
	/// Filled through AddSkillContext and RemoveSkillContext, not from JSON.
	/// </summary>
	[JsonIgnore]			public List<PlayerSkillContext> skillContexts = new List<PlayerSkillContext>();
	[JsonIgnore]			public List<WoundType> wounds = new List<WoundType>();
	/// <summary>
	/// Index 0 holds the perk, 1 and 2 the first and second achievement perks, as read by the
	/// getters below.
	/// </summary>
	[JsonProperty("pkl")]	public List<int> perkIdList = null;
	[JsonIgnore]			public AcE_WEAPON_TYPE weaponType;
	[JsonIgnore]			public VeteranGrade veteranGrade;
	
	/// <summary>
	/// Always appends a new context; UpdateSkillStatus checks FindSkillContext first so one skill
	/// id does not get two contexts.
	/// </summary>
	public void AddSkillContext(SkillStatus skillStatus) {
		// 스킬이 새로 들어오면 초기화하고 추가
		SkillData data = GameDB.skill.Find(skillStatus.skillId);
		PlayerSkillContext ctx = new PlayerSkillContext(userNum, data);
		ctx.Update(skillStatus);
		skillContexts.Add(ctx);

	}

	/// <summary>
	/// The callback runs only when a context matches; the match, or null, is returned either way.
	/// </summary>
	public PlayerSkillContext FindSkillContext(int skillId, System.Action<PlayerSkillContext> callback) {
		PlayerSkillContext ctx = skillContexts.Find((target) => target.data.skillId == skillId);
		if(ctx != null && callback != null) {
			callback(ctx);
		}
		return ctx;
	}

	public void RemoveSkillContext(int skillId) {
		if(Spectator.inst != null) {
			Spectator.inst.eventManager.RemovePlayerSkillStatus(userNum, skillId);
		}
		// Removes every context with that skill id, not just the first.
		skillContexts.RemoveAll((target) => target.data.skillId == skillId);
	}

	/// <summary>
	/// Ignores NONE and duplicates, so each wound type is listed at most once.
	/// </summary>
	public void AddWound(FightAddtionalEffect eff) {
		var woundType = eff.GetWoundType();
		if(woundType == WoundType.NONE) {//없는 제외
			return;
		}

		if(wounds.Contains(woundType)) {//이미 포함되어 있는 경우 추가 로직 패스
			return;
		}

		wounds.Add(woundType);
	}

	/// <summary>
	/// Keeps only wounds equal to one of the two given types; e.g. wounds {A, B, C} with (B, NONE)
	/// leaves {B}, and (NONE, NONE) clears the list.
	/// </summary>
	public void RemoveWound(WoundType wound1, WoundType wound2) {
		List<WoundType> keepWound = new List<WoundType>();
		if(wound1 != WoundType.NONE) {
			keepWound.Add(wound1);
		}
		if(wound2 != WoundType.NONE) {
			keepWound.Add(wound2);
		}
		wounds.RemoveAll((x)=>!keepWound.Contains(x));
	}

	/// <summary>
	/// Rebuilds equips keyed by item type, skipping items without ItemData. A second item of the
	/// same type makes Add throw; the error is logged and equips keeps its old value. A null list
	/// only ensures equipments exists.
	/// </summary>
	public void UpdateEquipments(List<FieldItem> items) {
		if(equipments == null) {
			equipments = new Equipments();
		}
		if(items == null) {
			return;
		}
		try {
			Dictionary<int, FieldItem> addedItem = new Dictionary<int, FieldItem>();
			foreach(FieldItem item in items) {
				if(item.ItemData != null) {
					addedItem.Add((int)item.ItemData.itemType, item);
				}
			}
			equipments.equips = addedItem;
		}catch(System.Exception e) {
			AcLogger.LogError( e.Message);
		}
	}
	  

	/// <summary>
	/// Without equipments the player counts as PUNCH. A BLADE_STAB weapon resolves to whichever of
	/// BLADE and STAB has more total familiarity, BLADE on a tie; e.g. BLADE 30 and STAB 45 give
	/// STAB.
	/// </summary>
	public AcE_WEAPON_TYPE InitializeWeaponType() {
		if(equipments == null) {
			return AcE_WEAPON_TYPE.PUNCH;
		}
		AcE_WEAPON_TYPE weaponType = equipments.GetEquipedWeaponType();
		if(weaponType == AcE_WEAPON_TYPE.BLADE_STAB) {
			if(GetPrimitiveFamilarityValue(AcE_WEAPON_TYPE.BLADE) < GetPrimitiveFamilarityValue(AcE_WEAPON_TYPE.STAB)) {
				return AcE_WEAPON_TYPE.STAB;
			} else {
				return AcE_WEAPON_TYPE.BLADE;
			}
		}
		return weaponType;
	}

	/// <summary>
	/// Returns 0 with a warning when the grade list or the weapon's entry is missing.
	/// </summary>
	private float GetPrimitiveFamilarityValue(AcE_WEAPON_TYPE weaponType) {
		if(weaponVeteranGrades == null) {
			AcLogger.LogWarning("GetPrimitiveFamilarityValue Failed : weaponVeteranGrades is null : type =" + weaponType);
			return 0;
		}
		var fStatus = weaponVeteranGrades.Find((t) => t.weaponType == weaponType);
		if(fStatus == null) {
			AcLogger.LogWarning("GetPrimitiveFamilarityValue Failed");
			return 0;
		}
		return fStatus.totalFamiliarity;
	}

	/// <summary>
	/// For BLADE_STAB reports the higher of the two familiarities.
	/// </summary>
	public float GetFamiliarity(AcE_WEAPON_TYPE weaponType) {
		if(weaponType == AcE_WEAPON_TYPE.BLADE_STAB) {
			return Mathf.Max(GetPrimitiveFamilarityValue(AcE_WEAPON_TYPE.BLADE), GetPrimitiveFamilarityValue(AcE_WEAPON_TYPE.STAB));
		} 
		return GetPrimitiveFamilarityValue(weaponType);
	}

	/// <summary>
	/// Reads the weaponType field, so it reflects whatever value was last stored there.
	/// </summary>
	public VeteranGrade GetVeteranGradeByWeaponType() {
		if(weaponVeteranGrades == null) {
			AcLogger.LogWarning("[CharacterAbility] GetVeteranGradeOfEquipedWeapon : weaponVeteranGrades is null : type =" + weaponType);
			return VeteranGrade.NONE;
		}
		var fStatus = weaponVeteranGrades.Find(x => x.weaponType == weaponType);
		if(fStatus == null) {
			AcLogger.LogWarning("[CharacterAbility] GetVeteranGradeOfEquipedWeapon : FamiliarityStatus is null : type =" + weaponType);
			return VeteranGrade.NONE;
		}
		return GameDB.battle.GetMasteryRankData(fStatus.masteryRank).grade;
	}

	/// <summary>
	/// With no skill list or no potential skill, a fixed icon name is returned.
	/// </summary>
	public string GetPotentialSprite() {
		SkillStatus status = skillStatusList == null ? null : skillStatusList.Find( (x)=> x.skillData!=null && x.skillData.holder == SkillHolder.POTENTIAL);
		return status == null ? "SkillIcon_6001" : status.skillData.GetIconSprite();
	}

	public PerkData GetPerkData() {
		if(perkIdList == null || perkIdList.Count <= 0) return null;

		return GameDB.perk.GetPerkData(perkIdList[0]);
	}

	public PerkData GetFirstAchievementPerkData() {
		if(perkIdList == null || perkIdList.Count <= 1) return null;

		return GameDB.perk.GetPerkData(perkIdList[1]);
	}

	public PerkData GetSecondAchievementPerkData() {
		if(perkIdList == null || perkIdList.Count <= 2) return null;

		return GameDB.perk.GetPerkData(perkIdList[2]);
	}
}
