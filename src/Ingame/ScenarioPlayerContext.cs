/*
 * Keeps one player's inventory (at most six entries), equipment slots and offence/defence values
 * in this object, and reports every change through the base class's UpdateInventory,
 * UpdateEquipments and UpdateFamiliarity calls. Item actions chain together: equipping moves an
 * item out of the inventory and the displaced one back in through AddItem and RemoveItem, and
 * eating consumes through SubItem. SetFieldCharacter must run before UpdateBattleAbility, because
 * it seeds the base stats that the bonus setters add to.
 */
using System;
using System.Collections.Generic;

using BlackSurvival.Model;

public class ScenarioPlayerContext : PlayerContext
{
	private List<FieldItem> itemList;
	/// <summary>
	/// Base stats copied from the field character in SetFieldCharacter; the two add fields below
	/// are bonuses laid on top of them.
	/// </summary>
	private float currentOffence;
	private float currentDefence;
	private float addOffence;
	private float addDefence;

	public ScenarioPlayerContext(IngameEventManager eventManager)
		: base()
	{
		this.eventManager = eventManager;

		this.characterSkillContextList = new List<CharacterSkillContext>();
		this.itemSkillContextList = new List<ItemSkillContext>();

		// Starts at level 1 bare-handed, with empty skill context lists.
		this.ability.level = 1;
		this.myWeaponType = AcE_WEAPON_TYPE.PUNCH;
	}

	public override void UpdateFieldCharacter(FieldCharacter fieldCharacter)
	{
		base.UpdateFieldCharacter(fieldCharacter);

		// Falls back to PUNCH only when the field character punches and nothing at all is
		// equipped.
		if (fieldCharacter.myWeaponType == AcE_WEAPON_TYPE.PUNCH && this.equipments.equips.Count <= 0)
		{
			this.myWeaponType = AcE_WEAPON_TYPE.PUNCH;
		}
	}

	public void SetFieldCharacter(FieldCharacter fieldCharacter)
	{
		this.fieldCharacter = fieldCharacter;

		this.currentOffence = fieldCharacter.CharacterOffence;
		this.currentDefence = fieldCharacter.CharacterDefence;
		this.addOffence = 0.0f;
		this.addDefence = 0.0f;
	}

	/// <summary>
	/// Equipment is keyed by the integer item type, so each type holds at most one item.
	/// </summary>
	public bool EquipItem(FieldItem item)
	{
		int itemType = (int)item.ItemData.itemType;
		if (this.equipments.equips.ContainsKey(itemType))
		{
			// The new item leaves the inventory before the check, so a full bag of six still has
			// room for the displaced item.
			RemoveItem(item);
			if (inventory.FieldItems.Count >= 6)
			{
				return false;
			}
			// The old item goes back into the inventory before the slot is overwritten with the
			// new one.
			AddItem(this.equipments.equips[itemType]);
			this.equipments.equips[itemType] = item;
		}
		else
		{
			RemoveItem(item);
			this.equipments.equips.Add(itemType, item);
		}
		UpdateEquipments(this.equipments);
		if (item.ItemData.itemType == ItemType.WEAPON)
			UpdateFamiliarity(GetEquipFamiliarity(), GetFamiliarity(GetEquipFamiliarity()));
		return true;
	}

	public bool UnEquipItem(ItemType itemType)
	{
		int itemTypeVal = (int)itemType;

		if (!this.equipments.equips.ContainsKey(itemTypeVal))
		{
			return false;
		}

		// Unequipping needs a free inventory slot, so it fails when six entries are already held.
		if (inventory.FieldItems.Count >= 6)
		{
			return false;
		}

		FieldItem unequipedItem = this.equipments.GetEquipItem(itemType);
		this.equipments.RemoveEquipItem(itemTypeVal);

		AddItem(unequipedItem);

		UpdateEquipments(this.equipments);
		return true;
	}

	/// <summary>
	/// Runs the same refusals as UseItem without consuming anything. Equipable items are equipped
	/// here directly.
	/// </summary>
	public bool CheckUseItem(FieldItem item)
	{
		if (item.ItemData.IsEquipable())
		{
			EquipItem(item);
		}
		else
		{
			switch (item.ItemData.itemType)
			{
			case ItemType.HEALTH_FOOD:
				if (this.ability.health >= this.ability.maxHealth)
				{
					Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("배불러서 더 먹을수 없어"));
					return false;
				}
				break;

			case ItemType.STAMINA_FOOD:
				if (this.ability.stamina >= this.ability.maxStamina)
				{
					Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("목마르지 않아"));
					return false;
				}
				break;

			case ItemType.AMMO:
				// Ammo is refused once the loadable quantity is no more than what is already
				// loaded.
				if (this.equipments != null && this.equipments.LoadableProjectileQuantity() <= this.equipments.GetProjectileQuantity())
				{
					Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("장전할 수 없어"));
					return false;
				}
				break;

			default:
				break;
			}
		}

		return true;
	}

	public bool UseItem(FieldItem item)
	{
		if (item.ItemData.IsEquipable())
		{
			EquipItem(item);
		}
		else
		{
			switch (item.ItemData.itemType)
			{
			case ItemType.HEALTH_FOOD:
			{
				if (this.ability.health >= this.ability.maxHealth)
				{
					Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("배불러서 더 먹을수 없어"));
					return false;
				}

				// Eating cancels an ongoing field cast by dropping the game back to Idle; the
				// casting UI is closed below.
				if (Ingame.inst.game.gameStatus == GameContext.IngameStatus.FieldCasting)
				{
					Ingame.inst.game.gameStatus = GameContext.IngameStatus.Idle;
				}

				AddHealth(item.ItemData.GetActivePoint(), 0);
				SubItem(item.item);
				MonoBehaviourInstance<CastingUI>.inst.Close();
				return true;
			}

			case ItemType.STAMINA_FOOD:
			{
				if (this.ability.stamina >= this.ability.maxStamina)
				{
					Ingame_Panel<Ingame_ItemPopup>.inst.Vibration(LocalizationDB.Dynamic("목마르지 않아"));
					return false;
				}

				AddStamina(item.ItemData.staminaContribution, 0);
				SubItem(item.item);
				return true;
			}
			}

			// Any other non-equipable type is logged as an error, yet the method still returns
			// true.
			AcLogger.LogError("[PlayerContext] 소모 아이템이 아닙니다.");
		}

		return true;
	}

	public bool AddItem(FieldItem item)
	{
		if (this.inventory.FieldItems.Count >= 6)
		{
			return false;
		}

		this.inventory.FieldItems.Add(item);
		UpdateInventory(this.inventory);

		// Turns the inventory view to the slot of the item just added.
		MonoBehaviourInstance<InventoryRotate>.Instance.SetInventoryPosition(Ingame_Panel<Ingame_Basic>.inst.GetSelectItemNumber(item.item));

		return true;
	}

	public bool SubItem(int itemCode)
	{
		FieldItem item = this.inventory.Find(itemCode);
		if (item == null)
			return false;

		// A stack of 3 drops to 2 and stays listed, while a stack of 1 (or less) is removed
		// outright.
		if (item.quantity <= 1)
		{
			RemoveItem(item);
		}
		else
		{
			--(item.quantity);
			UpdateInventory(this.inventory);
		}

		return true;
	}

	public bool RemoveItem(FieldItem item)
	{
		// Removes the entry found by item code, not necessarily the passed instance; returns false
		// when nothing was removed.
		if (this.inventory.FieldItems.Remove(this.inventory.Find(item.item)))
		{
			UpdateInventory(this.inventory);
			return true;
		}
		else
		{
			return false;
		}
	}

	public void UpdateBattleAbility()
	{
		// Sends base plus bonus, e.g. offence 10 with a bonus of 3 sends 13.
		this.eventManager.UpdateBattleAbility(this.currentOffence + this.addOffence, this.currentDefence + this.addDefence);
	}

	public void UpdateBattleAbilityOffence(float offence)
	{
		// Replaces the bonus rather than adding to it: calling with 3 and then 5 leaves a bonus of
		// 5.
		this.addOffence = offence;
		UpdateBattleAbility();
	}

	public void UpdateBattleAbilityDefence(float defence)
	{
		this.addDefence = defence;
		UpdateBattleAbility();
	}
}
