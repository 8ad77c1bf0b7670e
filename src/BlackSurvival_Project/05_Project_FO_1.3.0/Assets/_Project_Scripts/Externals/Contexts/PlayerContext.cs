/*
 * Holds the local player's in-game state (character record, stats, inventory, equipment, wounds,
 * and skill and status-effect contexts) and reports each change to an IngameEventManager so that
 * listeners can react. The public constructor adopts a server snapshot (MyInfoData). Init must run
 * next, because it creates the skill-context lists that later lookups and updates iterate. After
 * that, Update and the UpdateX methods merge incoming snapshots into the held objects and raise
 * events. They compare against the held fieldCharacter before replacing it with the incoming one.
 * TeamPlayerContext adds dead state and also passes each snapshot to the game.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using BlackSurvival.Model;

public class PlayerContext
{
	public IngameEventManager eventManager;

	public FieldCharacter fieldCharacter = null;                     // 유저 필드 정보
	public CharacterAbility ability = null;							// 캐릭터 능력치 정보
	public Inventory inventory = null;								// 인벤토리 정보
	public Equipments equipments = null;							// 장비 정보
	/// <summary>
	/// In the public constructor this is the same list object as fieldCharacter.woundTypes when
	/// that exists, so AddWound and RemoveWound change the character's list too.
	/// </summary>
	public List<WoundType> woundTypes = null;						// 상태이상 정보

	/// <summary>
	/// Both skill lists stay null until Init creates them.
	/// </summary>
	public List<CharacterSkillContext> characterSkillContextList;
	public List<ItemSkillContext> itemSkillContextList;
	/// <summary>
	/// Entries are matched by data.skillId, and lookups return the first match.
	/// </summary>
	public List<StatusEffectContext> effectContextList;             // 효과 목록
	/// <summary>
	/// Taken from the server snapshot; GetUsedWeaponType returns it only while a weapon item is
	/// equipped.
	/// </summary>
	public AcE_WEAPON_TYPE myWeaponType;
	/// <summary>
	/// Cached so that UpdateFieldCharacter raises UpdateTopFamiliarity only when the top type
	/// changes.
	/// </summary>
	public AcE_WEAPON_TYPE topFamiliarityType;
	public List<FieldStatusSet> fieldStatusSet;
	/// <summary>
	/// Field id passed to the GameDB field lookup and to the game's warning and restriction checks.
	/// </summary>
	public int currentFieldType;
	public List<FieldItem> memoryFieldItem = null;					// 기억한 아이템
	/// <summary>
	/// Overwritten from lastFightUserNickName on every non-null character update.
	/// </summary>
	public string lastAttackTarget;
	public bool observer = false;

	public int LastWordCount
	{
		get { return lastWordCount; }
		set { lastWordCount = value; }
	}

	/// <summary>
	/// Read from the current fieldCharacter on each access, so it follows snapshot replacement.
	/// </summary>
	public int SkinType { get { return fieldCharacter.activeCharacterSkinType; } }
	/// <summary>
	/// Looked up in GameDB on every access rather than cached.
	/// </summary>
	public FieldTypeData CurrentfieldData { get { return GameDB.fieldType.Find( currentFieldType ); } }
	/// <summary>
	/// Returns the lantern's texture name, or an empty string when the subtype has no lantern
	/// entry.
	/// </summary>
	public string lanternName { get {
		LanternType lanternType = GameDB.product.FindLantern( fieldCharacter.lanternSubtype );
		if (lanternType != null)
		{
			return lanternType.p_texture;
		}

		return string.Empty;
	} }

	/// <summary>
	/// Both lookups use subtypes on the current fieldCharacter; the constructor passes their
	/// results to the sound manager.
	/// </summary>
	public AnnounceType announceType { get { return GameDB.product.FindAnnounce(fieldCharacter.announceSubtype); } }
	public MonologueType monologueType { get { return GameDB.product.FindMonologue(fieldCharacter.monologueSubType); } }
	/// <summary>
	/// Backing field for LastWordCount, starting at 2.
	/// </summary>
	private int lastWordCount = 2;

	// 상속을 위한 생성자
	protected PlayerContext()
	{
		// Builds empty parts and links them into fieldCharacter, so the ability, inventory and
		// equipments fields and the character refer to the same instances.
		this.fieldCharacter = new FieldCharacter();
		this.ability = new CharacterAbility();
		this.inventory = new Inventory();
		this.equipments = new Equipments();
		this.fieldCharacter.characterAbility = this.ability;
		this.fieldCharacter.inventory = this.inventory;
		this.fieldCharacter.equipments = this.equipments;
		this.memoryFieldItem = new List<FieldItem>();
		this.woundTypes = new List<WoundType>();
		this.fieldStatusSet = new List<FieldStatusSet>();
		this.effectContextList = new List<StatusEffectContext>();
		this.myWeaponType = AcE_WEAPON_TYPE.PUNCH;
	}

	/// <summary>
	/// Adopts the snapshot's character object directly. Missing inventory, equipment or wound data
	/// falls back to new empty objects, which are kept here but not written back onto
	/// fieldCharacter.
	/// </summary>
	public PlayerContext(IngameEventManager eventManager, MyInfoData myInfoData)
	{
		this.eventManager = eventManager;
		this.fieldCharacter = myInfoData.fieldCharacter;
		// No fallback here, so this.ability is the same object as the character's
		// characterAbility.
		this.ability = this.fieldCharacter.characterAbility;
		this.inventory = this.fieldCharacter.inventory != null ? this.fieldCharacter.inventory : new Inventory();
		this.equipments = this.fieldCharacter.equipments != null ? this.fieldCharacter.equipments : new Equipments();
		this.currentFieldType = myInfoData.fieldType;
		this.memoryFieldItem = new List<FieldItem>();
		this.woundTypes = this.fieldCharacter.woundTypes != null ? this.fieldCharacter.woundTypes : new List<WoundType>();
		this.topFamiliarityType = this.fieldCharacter.GetTopFamiliarityType();
		this.myWeaponType = this.fieldCharacter.myWeaponType;
		this.fieldStatusSet = myInfoData.fieldStatusSet;
		this.observer = myInfoData.isObserverMode;

		// Must follow the fieldCharacter assignment, since both properties read its subtypes.
		AcSingleton<AcSoundManager>.Instance.SetAnnounce(this.announceType, this.monologueType);

		effectContextList = new List<StatusEffectContext>();
		// Each snapshot effect becomes a context through InitEffectContext.
		if (null != myInfoData.statusEffects)
		{
			foreach (StatusEffect effect in myInfoData.statusEffects)
			{
				InitEffectContext(effect);
			}
		}
	}

	/// <summary>
	/// Adds contexts in this order: class skills usable on this map, the potential skill, the skill
	/// of the first base perk, then item skills from the skill status list. AddSkillContext refuses
	/// an id that is already present, so the first source wins.
	/// </summary>
	public void Init()
	{
		characterSkillContextList = new List<CharacterSkillContext>();
		itemSkillContextList = new List<ItemSkillContext>();
		int character = fieldCharacter.characterClass;
		foreach (SkillData skillData in GameDB.character.FindSkillData(character))
		{
			// Skips skills whose mapType is neither the current map nor ALL.
			if (Ingame.inst.game.GetMapType != skillData.mapType && skillData.mapType != MapType.ALL)
			{
				continue;
			}

			if (skillData.holder == SkillHolder.CHARACTER || skillData.holder == SkillHolder.POTENTIAL)
			{
				CharacterSkillContext ctx = AddSkillContext(skillData);
				// Initialises the new context with the character's stored SkillStatus for the same
				// skill id.
				fieldCharacter.FindSkillStatus(ctx.GetSkillId(), (SkillStatus status) => {
					ctx.Init(status);
				});
			}
		}

		// A potential skill id with no matching skill data adds nothing.
		SkillData potentialSkillData = GameDB.skill.Find(fieldCharacter.potentialSkillId);
		if (null != potentialSkillData)
		{
			CharacterSkillContext ctx = AddSkillContext(potentialSkillData);
			fieldCharacter.FindSkillStatus(ctx.GetSkillId(), (SkillStatus status) => {
				ctx.Init(status);
			});
		}

		// The break means only the first base perk in perkIdList contributes a skill.
		foreach (int perkId in fieldCharacter.perkIdList)
		{
			PerkData perk = GameDB.perk.GetPerkData(perkId);
			if (perk.isBasePerk())
			{
				CharacterSkillContext ctx = AddSkillContext(GameDB.skill.Find(perk.skill_id));
				fieldCharacter.FindSkillStatus(ctx.GetSkillId(), (SkillStatus status) => {
					ctx.Init(status);
				});
				break;
			}
		}

		// Only ITEM-holder statuses become item skill contexts; statuses without skillData are
		// skipped.
		foreach (SkillStatus skillStatus in fieldCharacter.skillStatusList)
		{
			SkillData skillData = skillStatus.skillData;
			if (null == skillData) continue;

			if (skillData.holder == SkillHolder.ITEM)
			{
				AddItemSkillContext(skillStatus);
			}
		}
	}

	/// <summary>
	/// Merges character data first, then applies remaining cooldowns to the existing skill
	/// contexts.
	/// </summary>
	public virtual void Update(MyInfoData myInfoData)
	{
		UpdateFieldCharacter(myInfoData.fieldCharacter);
		UpdateSkillCooltime(myInfoData.fieldCharacter.skillStatusList);
	}

	public void SetCurrentFieldType(int fieldType)
	{
		this.currentFieldType = fieldType;
		// Stores the field before notifying, so listeners read the new value; team status is
		// refreshed only in team play modes.
		this.eventManager.UpdateField();

		if (Ingame.inst.game.PlayMode.IsTeamMode())
		{
			this.eventManager.UpdateTamPlayerStatus();
		}
	}

	public bool IsInWarningField()
	{
		return Ingame.inst.game.IsWarningField(this.currentFieldType);
	}

	public bool IsReservedForeverRestriction()
	{
		return Ingame.inst.game.IsReservedForeverRestriction(this.currentFieldType);
	}

	////////////////////////////////////////////////////////////////
	// 외부에서 데이터를 업데이트 하기 위해 호출하는 클래스
	////////////////////////////////////////////////////////////////
	public virtual void UpdateFieldCharacter(FieldCharacter fieldCharacter)
	{
		// Each part of the incoming character is applied only when it is present.
		if (fieldCharacter != null)
		{
			if (fieldCharacter.equipments != null)
			{
				UpdateEquipments(fieldCharacter.equipments);
			}

			if (fieldCharacter.inventory != null)
			{
				UpdateInventory(fieldCharacter.inventory);
			}

			if (fieldCharacter.characterAbility != null)
			{
				UpdateCharacterAbility(fieldCharacter.characterAbility);
			}

			// Compared with the held character, which is replaced only at the assignment below;
			// stance is compared the same way, so these checks must stay before that assignment.
			if (this.fieldCharacter.characterHealthStatus != fieldCharacter.characterHealthStatus)
			{
				UpdateHealthStatus(fieldCharacter.characterHealthStatus);
			}

			UpdateBattleAbility(fieldCharacter.CharacterOffence, fieldCharacter.CharacterDefence);

			// Each call removes at most one wound and adds at most one, and the break also stops
			// the loop from iterating a list it just changed. Example: held [A,B] and incoming [C]
			// gives [B,C]; B is removed by a later update.
			if (fieldCharacter.woundTypes != null)
			{
				foreach (WoundType woundType in this.woundTypes)
				{
					if (!fieldCharacter.woundTypes.Contains(woundType))
					{
						RemoveWound(woundType);
						break;
					}
				}

				foreach (WoundType woundType in fieldCharacter.woundTypes)
				{
					if (!woundTypes.Contains(woundType))
					{
						AddWound(woundType);
						break;
					}
				}
			}

			if (this.fieldCharacter.characterStance != fieldCharacter.characterStance)
			{
				UpdateCharacterStance(fieldCharacter.characterStance);
			}

			// Memory items are copied only when both the incoming and the held character carry a
			// list.
			if ((fieldCharacter != null && fieldCharacter.memoryFieldItem != null) &&
				(null != this.fieldCharacter && null != this.fieldCharacter.memoryFieldItem))
			{
				UpdateMemoryFieldItem(fieldCharacter.memoryFieldItem);
			}

			// From here on, reads of this.fieldCharacter see the incoming object.
			this.fieldCharacter = fieldCharacter;

			if (this.topFamiliarityType != fieldCharacter.GetTopFamiliarityType())
			{
				this.topFamiliarityType = fieldCharacter.GetTopFamiliarityType();

				// The value is read through Ingame.inst.player rather than this instance's
				// fieldCharacter.
				float value = Ingame.inst.player.fieldCharacter.GetFamiliarity(topFamiliarityType);
				eventManager.UpdateTopFamiliarity(topFamiliarityType, value);
			}

			myWeaponType = fieldCharacter.myWeaponType;
			// Writes the familiarity of the effective weapon category back into the character and
			// raises an event on every update.
			UpdateFamiliarity(GetEquipFamiliarity(), GetFamiliarity(GetEquipFamiliarity()));

			lastAttackTarget = fieldCharacter.lastFightUserNickName;
		}

		// Skill contexts refresh after the character has been replaced.
		foreach (CharacterSkillContext charcterSkillContext in this.characterSkillContextList)
		{
			charcterSkillContext.UpdateStatus();
		}

		// Raised on every call, in addition to the change-only UpdateHealthStatus call above.
		eventManager.UpdateHealthStatus(fieldCharacter.characterHealthStatus);
	}

	public void UpdateFamiliarity(AcE_WEAPON_TYPE weaponType, float value)
	{
		this.fieldCharacter.SetFamilarityValue(weaponType, value);
		eventManager.UpdateEquipFamiliarity(weaponType, value);
	}

	public void UpdateInventory(Inventory inventory)
	{
		this.inventory = inventory;
		eventManager.UpdateInventory(inventory);
	}

	public void UpdateCharacterHealth(float current, float max)
	{
		float prevHealth = ability.health;
		ability.health = current;
		ability.maxHealth = max;
		// The first argument is the loss (previous minus current). Example: 100 falling to 80
		// sends 20, and healing sends a negative value.
		eventManager.UpdateCharacterHealth(prevHealth - this.ability.health, this.ability.health, this.ability.maxHealth);
	}

	public void UpdateCharacterStamina(float current, float max)
	{
		float perStamina = this.ability.stamina;
		this.ability.stamina = current;
		this.ability.maxStamina = max;
		// Same delta convention as health: previous stamina minus the new value.
		eventManager.UpdateCharacterStamina(perStamina - this.ability.stamina, this.ability.stamina, this.ability.maxStamina);
	}

	public void UpdateLevelAndExp(int level, float expPercent)
	{
		// A level-up is true only when the level rises. Example: 3 to 4 gives true, and 4 to 4
		// gives false.
		var isLevelUp = this.ability.level < level;
		AcLogger.DebugHighlight("{0} ab.level {1}, {2}", isLevelUp, this.ability.level, level);
		this.ability.level = level;
		eventManager.UpdateCharacterLevelAndExp(this.ability.level, expPercent, isLevelUp);
	}

	/// <summary>
	/// The isAlreadyUsed flag makes a given ability object apply once, so a later snapshot that
	/// carries the same object is ignored. Values are copied into the held this.ability, with
	/// inherent max health set before the health event.
	/// </summary>
	public void UpdateCharacterAbility(CharacterAbility ability)
	{
		if (ability.isAlreadyUsed)
		{
			return;
		}

		SetInherentMaxHealth(ability.inherentMaxHealth);
		UpdateLevelAndExp(ability.level, ability.exp);
		UpdateOffenceAndDeffence(ability.offence, ability.defence);
		UpdateCharacterHealth(ability.health, ability.maxHealth);
		UpdateCharacterStamina(ability.stamina, ability.maxStamina);
		this.fieldCharacter.characterAbility = ability;
		ability.isAlreadyUsed = true;
	}

	public void UpdateOffenceAndDeffence(float offence, float deffence)
	{
		this.ability.offence = offence;
		this.ability.defence = deffence;
		eventManager.UpdateCharacterOffenceAndDeffence(offence, deffence);
	}

	public float GetHealth()
	{
		return this.ability.health;
	}

	public float GeInherentMaxHealth()
	{
		return this.ability.inherentMaxHealth;
	}

	private void SetInherentMaxHealth(float inherentMaxHealth)
	{
		this.ability.inherentMaxHealth = inherentMaxHealth;
	}

	public float GetMaxHealth()
	{
		return this.ability.maxHealth;
	}

	/// <summary>
	/// Adds to both current and max health, then caps health at max. Example: 90/100 with
	/// AddHealth(20, 0) ends at 100/100, but the event still reports the requested 20.
	/// </summary>
	public void AddHealth(float health, float max)
	{
		this.ability.health = this.ability.health + health;
		this.ability.maxHealth = this.ability.maxHealth + max;

		this.ability.health = Mathf.Min(this.ability.health, this.ability.maxHealth);

		this.eventManager.UpdateCharacterHealth(health, this.ability.health, this.ability.maxHealth);
	}

	public bool IsFullHealth()
	{
		if (this.ability.health >= this.ability.maxHealth)
			return true;
		
		return false;
	}

	/// <summary>
	/// Caps stamina at max and reports a zero delta.
	/// </summary>
	public void SetStamina(float current, float max)
	{
		this.ability.stamina = current;
		this.ability.maxStamina = max;
		this.ability.stamina = Mathf.Min(this.ability.stamina, this.ability.maxStamina);
		this.eventManager.UpdateCharacterStamina(0.0f, this.ability.stamina, this.ability.maxStamina);
	}

	/// <summary>
	/// Unlike AddHealth, stamina is not capped at its max here.
	/// </summary>
	public void AddStamina(float stamina, float max)
	{
		this.ability.stamina = this.ability.stamina + stamina;
		this.ability.maxStamina = this.ability.maxStamina + max;

		this.eventManager.UpdateCharacterStamina(stamina, this.ability.stamina, this.ability.maxStamina);
	}

	public float GetStamina()
	{
		return this.ability.stamina;
	}

	public float GetMaxStamina()
	{
		return this.ability.maxStamina;
	}

	public void UpdateHealthStatus(HealthStatus healthStatus)
	{
		this.fieldCharacter.characterHealthStatus = healthStatus;
		eventManager.UpdateHealthStatus(healthStatus);
	}

	/// <summary>
	/// Only notifies; the held offence and defence are not changed.
	/// </summary>
	public virtual void UpdateBattleAbility(float offence, float defence)
	{
		eventManager.UpdateBattleAbility(offence, defence);
	}

	public void UpdateMemoryFieldItem(List<FieldItem> memoryFieldItem)
	{
		this.memoryFieldItem = memoryFieldItem;
	}

	/// <summary>
	/// Stance isn't stored here; the character replacement in UpdateFieldCharacter carries it.
	/// </summary>
	public void UpdateCharacterStance(CharacterStance characterStance)
	{
		eventManager.UpdateCharacterStance(characterStance);
	}

	/// <summary>
	/// Returns null, with a warning, when the skill id already has a context, so callers get null
	/// for duplicates.
	/// </summary>
	public CharacterSkillContext AddSkillContext( SkillData skillData )
	{
		if (FindSkillContext(skillData.skillId, null) != null)
		{
			AcLogger.LogWarning("[PlayerContext] Duplciated specialty");
			return null;
		}

		CharacterSkillContext context = CharacterSkillContextFactory.Create(skillData);
		this.characterSkillContextList.Add(context);

		return context;
	}

	/// <summary>
	/// Returns the first context whose skillData.skillId matches; the callback runs only when one
	/// is found.
	/// </summary>
	public CharacterSkillContext FindSkillContext(int skillId, PrepareSkill callback = null)
	{
		CharacterSkillContext context = this.characterSkillContextList.Find( (CharacterSkillContext status) => { return status.skillData.skillId == skillId; } );

		if (context != null && callback != null)
		{
			callback(context);
		}

		return context;
	}

	public CharacterSkillContext FindSkillContextByType(SkillActivateType skillActivateType, Action<CharacterSkillContext> callback = null)
	{
		// Returns the first context with the given activate type; the callback runs only when one
		// is found.
		CharacterSkillContext context = this.characterSkillContextList.Find((CharacterSkillContext status) => { return status.GetActivateType() == skillActivateType; });

		if (context != null && callback != null)
		{
			callback(context);
		}

		return context;
	}

	/// <summary>
	/// The callback runs only for the first context whose location isn't NONE, and not at all when
	/// none qualifies.
	/// </summary>
	public void FindSkillContextByEverythingLocation(Action<CharacterSkillContext> callback)
	{
		CharacterSkillContext context = this.characterSkillContextList.Find((CharacterSkillContext status) => { return status.GetVarietyLocation() != VarietyLocation.NONE; });

		if (context != null)
		{
			callback(context);
		}
	}

	private ItemSkillContext FindItemSkillContext(int skillId)
	{
		return itemSkillContextList.Find((ItemSkillContext target) => target.data.skillId == skillId);
	}

	public bool IsExistItemSkill(int SkillId)
	{
		return this.itemSkillContextList.Exists(x => x.data.skillId == SkillId);
	}

	/// <summary>
	/// There is no duplicate check here; RemoveItemSkillContext removes every entry with the id.
	/// </summary>
	public void AddItemSkillContext(SkillStatus skillStatus)
	{
		SkillData skillData = GameDB.skill.Find(skillStatus.skillId);

		ItemSkillContext context = ItemSkillContextFactory.Create(skillStatus.skillData);
		context.Activate(skillStatus);
		this.itemSkillContextList.Add(context);
	}

	public void InitEffectContext(StatusEffect effect)
	{
		// Initial effects go through UpdateStatus, whereas effects first seen in
		// UpdateEffectContext go through Activate.
		StatusEffectContext context = StatusEffectContextFactory.Create(GameDB.skill.Find(effect.skillId));
		context.UpdateStatus(effect);
		this.effectContextList.Add(context);
	}

	public void UpdateItemSkillContext(SkillStatus skillStatus)
	{
		ItemSkillContext context = FindItemSkillContext(skillStatus.skillId);
		if (context == null)
		{
			return;
		}

		context.Update(skillStatus);
	}

	/// <summary>
	/// An unknown effect id creates and activates a new context unless its skill data is missing,
	/// in which case it is ignored. A known id updates the existing context.
	/// </summary>
	public void UpdateEffectContext(StatusEffect effect)
	{
		StatusEffectContext context = FindStatusEffect(effect.skillId);

		if (context == null)
		{
			SkillData skillData = GameDB.skill.Find(effect.skillId);
			if (skillData == null)
			{
				return;
			}

			StatusEffectContext newBuf = StatusEffectContextFactory.Create(skillData);
			newBuf.Activate(effect);
			this.effectContextList.Add(newBuf);
			return;
		}

		context.Update(effect);
	}

	public void RemoveItemSkillContext(int skillId)
	{
		ItemSkillContext context = FindItemSkillContext(skillId);
		if (context == null)
		{
			return;
		}

		// Only the first match is deactivated, but every entry with the id is removed.
		context.Deactivate();
		this.itemSkillContextList.RemoveAll((ItemSkillContext target) => target.data.skillId == skillId);
	}

	public void RemoveEffectContext(int skillId)
	{
		StatusEffectContext context = FindStatusEffect(skillId);
		if(context == null)
		{
			return;
		}

		// Only the first match gets Remove, but every entry with the id leaves the list.
		context.Remove();
		this.effectContextList.RemoveAll((StatusEffectContext target) => target.data.skillId == skillId);
	}

	public void RemoveEquipment(ItemType itemType)
	{
		AcLogger.Log( "[PlayerContext.RemoveEquipment] {0}", itemType );
		equipments.RemoveEquipItem((int)itemType);
		eventManager.EquipmentsUpdated( this.equipments );
	}

	public void UpdateEquipments(Equipments equipments)
	{
		// A null value is logged but is still assigned and broadcast.
		if( null == equipments )
		{
			AcLogger.LogError("[UpdateEquipments] Equipments is null" );
		}

		this.equipments = equipments;
		this.fieldCharacter.equipments = this.equipments;
		eventManager.EquipmentsUpdated( this.equipments );
	}

	public bool HasWound(WoundType woundType)
	{
		// Reads the current character's list, which can differ from the woundTypes field after a
		// character replacement.
		return fieldCharacter.woundTypes.Contains(woundType);
	}

	public float GetFamiliarity(AcE_WEAPON_TYPE weaponType)
	{
		return fieldCharacter.GetFamiliarity(weaponType);
	}

	public FieldItem GetEquipedFieldItem( ItemType itemType )
	{
		return this.equipments.GetEquipItem(itemType);
	}

	public AcE_WEAPON_TYPE GetEquipedWeaponType()
	{
		FieldItem weapon = this.equipments.GetEquipItem(ItemType.WEAPON);
		// An empty weapon slot counts as PUNCH.
		if (weapon == null) return AcE_WEAPON_TYPE.PUNCH;
		AcE_WEAPON_TYPE weaponType = weapon.ItemData.weaponType;
		return weaponType;
	}

	public ItemSubType GetEquipedWeaponSubType()
	{
		FieldItem weapon = this.equipments.GetEquipItem(ItemType.WEAPON);
		if (weapon == null) return ItemSubType.NONE;
		ItemSubType itemSubType = weapon.GetItemSubType();
		return itemSubType;
	}

	/// <summary>
	/// Returns PUNCH when no weapon is equipped; otherwise returns the server's myWeaponType rather
	/// than the item's own type.
	/// </summary>
	public AcE_WEAPON_TYPE GetUsedWeaponType()
	{
		FieldItem weapon = this.equipments.GetEquipItem(ItemType.WEAPON);
		if (weapon == null) return AcE_WEAPON_TYPE.PUNCH;

		return this.myWeaponType;
	}

	/// <summary>
	/// BLADE_STAB resolves to BLADE or STAB by higher familiarity, and ties go to BLADE (30 vs 30
	/// gives BLADE). An arrow bow or bullet gun with no projectiles counts as BLUNT.
	/// </summary>
	public AcE_WEAPON_TYPE GetEquipFamiliarity()
	{
		AcE_WEAPON_TYPE weaponType = GetUsedWeaponType();
		if (weaponType == AcE_WEAPON_TYPE.BLADE_STAB)
		{
			return (GetFamiliarity(AcE_WEAPON_TYPE.BLADE) >= GetFamiliarity(AcE_WEAPON_TYPE.STAB)) ? AcE_WEAPON_TYPE.BLADE : AcE_WEAPON_TYPE.STAB;
		}
		else if ((weaponType == AcE_WEAPON_TYPE.BOW) && (this.equipments.GetEquipItem(ItemType.WEAPON).ItemData.loadableType == LoadableType.ARROW) && (this.equipments.GetProjectileQuantity() == 0))
		{
			return AcE_WEAPON_TYPE.BLUNT;
		}
		else if ((weaponType == AcE_WEAPON_TYPE.GUN) && (this.equipments.GetEquipItem(ItemType.WEAPON).ItemData.loadableType == LoadableType.BULLET) && (this.equipments.GetProjectileQuantity() == 0))
		{
			return AcE_WEAPON_TYPE.BLUNT;
		}
		else
		{
			return weaponType;
		}
	}

	/// <summary>
	/// Same BLADE/STAB split, but based on the equipped item's own weapon type.
	/// </summary>
	public AcE_WEAPON_TYPE GetEquipedWeaponCategory()
	{
		AcE_WEAPON_TYPE weaponType = GetEquipedWeaponType();
		if (weaponType == AcE_WEAPON_TYPE.BLADE_STAB)
		{
			return (GetFamiliarity(AcE_WEAPON_TYPE.BLADE) >= GetFamiliarity(AcE_WEAPON_TYPE.STAB)) ? AcE_WEAPON_TYPE.BLADE : AcE_WEAPON_TYPE.STAB;
		}

		return weaponType;
	}

	public bool IsHaveItem(ItemData itemData)
	{
		return this.equipments.HaveItem(itemData.code) || this.inventory.HaveItem(itemData.code);
	}

	public int GetEquipedItem(ItemType itemType)
	{
		// Item code of the slot, or 0 when the slot is empty.
		return this.equipments.GetEquipItem(itemType)?.item ?? 0;
	}

	public int GetTotalKill()
	{
		return fieldCharacter.characterKillCount;
	}

	public string GetWatchWord()
	{
		return fieldCharacter.userWatchword;
	}

	public string GetLastWord()
	{
		return fieldCharacter.userLastword;
	}

	public string GetMyNickname()
	{
		return fieldCharacter.userNickname;
	}

	public StatusEffectContext FindStatusEffect( int target )
	{
		// Contexts without data are skipped during matching.
		return effectContextList.Find( x => x.data != null && x.data.skillId == target )  ;
	}

	/// <summary>
	/// Returns true as soon as any listed id has an active effect. Example: [5, 9] while effect 9
	/// is held gives true; a null list gives false.
	/// </summary>
	public bool IsContainEffectAtLeast(List<int> debuffs)
	{
		if (debuffs == null)
		{
			return false;
		}

		foreach (int debuff in debuffs)
		{
			if (effectContextList.Exists(x => x.data != null && x.data.skillId == debuff))
			{
				return true;
			}
		}

		return false;
	}

	public void AddWound(WoundType woundType)
	{
		// NONE is ignored, and an already held wound adds nothing and raises no event.
		if (woundType == WoundType.NONE) return;
		if (!woundTypes.Contains(woundType))
		{
			this.woundTypes.Add(woundType);
			this.eventManager.AddWound(woundType);
		}
	}

	public void RemoveWound(WoundType woundType)
	{
		// Raises an event only when the wound was actually held.
		if (this.woundTypes.Contains(woundType))
		{
			this.woundTypes.Remove(woundType);
			this.eventManager.RemoveWound(woundType);
		}
	}

	protected void UpdateSkillCooltime(List<SkillStatus> skillList)
	{
		foreach (SkillStatus status in skillList)
		{
			// Skill id 0 is skipped, and statuses with no matching context change nothing.
			if (status.skillId != 0)
			{
				FindSkillContext(status.skillId, (CharacterSkillContext ctx) => {
					ctx.RetryCooltime(status.remainCooltime);
				});
			}
		}
	}

	public string voiceName
	{
		get
		{
			// Returns an empty string when no character is set.
			if (fieldCharacter == null)
			{
				return string.Empty;
			}
			return fieldCharacter.voiceName;
		}
	}

	public string emojiName
	{
		get
		{
			// Falls back to "default" when there is no character or no active emoticon.
			if (fieldCharacter == null || string.IsNullOrEmpty(fieldCharacter.activeEmoticon))
			{
				return "default";
			}
			return fieldCharacter.activeEmoticon;
		}
	}

	public void Mute(string nick, bool mute)
	{
		// Creates the list when needed and adds an entry for an unseen nick, so the second check
		// always finds one. Later calls only overwrite that entry's flag.
		if (fieldCharacter.muteList == null)
		{
			fieldCharacter.muteList = new List<SilenceSet>();
		}

		if (!fieldCharacter.muteList.Exists((x => x.userName == nick)))
		{
			fieldCharacter.muteList.Add(new SilenceSet(nick, mute));
		}

		if (fieldCharacter.muteList.Exists((x => x.userName == nick)))
		{
			fieldCharacter.muteList.Find((x => x.userName == nick)).mute = mute;
		}

		this.eventManager.MuteUpdate();
	}

	public void UpdateMuteList(List<SilenceSet> silenceSets)
	{
		fieldCharacter.muteList = silenceSets;
		this.eventManager.MuteUpdate();
	}

	public bool IsMuteUser(string userName)
	{
		// A user counts as muted only when their entry exists and its flag is true.
		return fieldCharacter.muteList != null && fieldCharacter.muteList.Exists(x => x.userName == userName && x.mute);
	}
}

/// <summary>
/// Adds dead state taken from the snapshot; Update also hands each character to the game after the
/// base merge.
/// </summary>
public class TeamPlayerContext : PlayerContext
{
	private bool isDead = false;
	private DeadReasonResult deadReasonResult;

	public override void Update(MyInfoData myInfoData)
	{
		UpdateFieldCharacter(myInfoData.fieldCharacter);
		UpdateSkillCooltime(myInfoData.fieldCharacter.skillStatusList);
		// Runs after UpdateFieldCharacter, so the game receives the same object that this context
		// now holds.
		Ingame.inst.game.UpdateMe(myInfoData.fieldCharacter);
	}

	public TeamPlayerContext(IngameEventManager eventManager, MyInfoData myInfoData) : base(eventManager, myInfoData)
	{
		// Both values come from the snapshot's character; afterwards only SetDead changes isDead.
		this.isDead = myInfoData.fieldCharacter.isDead;
		this.deadReasonResult = myInfoData.fieldCharacter.deadReasonResult;
	}

	public void SetDead(bool isDead)
	{
		this.isDead = isDead;
	}
}
