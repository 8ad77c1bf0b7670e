/*
 * Tags an equipment slot object with the item type it holds.
 */
using BlackSurvival.Model;
using BlackSurvival.Spectator;
using UnityEngine;

public class EquipmentSlotType : MonoBehaviour
{
    public ItemType SlotType;
}
