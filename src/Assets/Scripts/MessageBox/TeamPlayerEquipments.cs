/*
 * Routes a teammate's equipment to the icon whose iconItemType matches each equipable type, and
 * each icon then tints itself.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Model = BlackSurvival.Model;

public class TeamPlayerEquipments : MonoBehaviour
{
	public TeamPlayerEquipIcon[] equipIcons;
    Dictionary<Model.EquipableItemType, TeamPlayerEquipIcon> equips;

	void Awake()
	{
	}

	public void UpdateEquipments(int weaponType, Model.Equipments equipments)
	{
		// The lookup is built on the first call. Two icons with the same iconItemType make Add
		// throw, and any equipable type without an icon makes the indexer below throw.
		if (equips == null)
		{
            equips = new Dictionary<Model.EquipableItemType, TeamPlayerEquipIcon>();
			for (int i = 0; i < equipIcons.Length; i++)
			{
				equips.Add(equipIcons[i].iconItemType, equipIcons[i]);
			}
		}

		if (equipments == null || equipments.equips == null)
		{
			return;
		}

		// Each EquipableItemType value is reused by number as an ItemType for GetEquipItem and for
		// the weapon check in the icon.
		foreach (Model.ItemType eqType in Enum.GetValues(typeof(Model.EquipableItemType)))
		{
            equips[(Model.EquipableItemType)eqType].UpdateEqupStatus(equipments.GetEquipItem(eqType), eqType, (Model.AcE_WEAPON_TYPE)weaponType);
		}
	}
}
