/*
 * Shows the followed player's panel in spectator mode: profile stats, skills, status icons,
 * equipment and inventory slots, and an item-crafting effect. UpdateUI compares the context's
 * current player with the last shown user number. On a change it clears event effects, rebuilds
 * the skill UI and plays the character's voice. On every call it refreshes stats, slots and
 * wounds. Other methods push skill statuses, wound effects and field skills into the status icon
 * panel from outside, and the skill-status ones act only for the followed user.
 */
using BlackSurvival.Model;
using BlackSurvival.Model.Spectator;
using System.Collections.Generic;
using UnityEngine;

public class Spectator_PlayerUI : MonoBehaviour
{
    public PlayerMainSkillUI skillUI;
    public SpectatePlayerProfile profile;

    public SpectatorStatusIconPanel statusIconPanel;

    public SimpleEventEffectUI eventEffectUI;

    public Transform equipTrans;
    public Transform invenTrans;

    List<SpectatePlayerItemSlot> equipmentSlots;

    List<SpectatePlayerItemSlot> inventorySlots;

    /// <summary>
    /// Number of slots looked up under each of equipTrans and invenTrans, by child names Slot (0)
    /// through Slot (5).
    /// </summary>
    const int MAX_SLOT_COUNT = 6;

    /// <summary>
    /// User number shown last; a differing context target makes UpdateUI treat the call as a player
    /// change.
    /// </summary>
    long currentTargetNum;


    public ParticleSystem _makeItemEffect;

    void Awake()
    {
        equipmentSlots = new List<SpectatePlayerItemSlot>();

        inventorySlots = new List<SpectatePlayerItemSlot>();

        for (int i = 0; i < MAX_SLOT_COUNT; i++)
        {
            equipmentSlots.Add(AcGameObject.FindComponent<SpectatePlayerItemSlot>(equipTrans, string.Format("Slot ({0})", i)));
            inventorySlots.Add(AcGameObject.FindComponent<SpectatePlayerItemSlot>(invenTrans, string.Format("Slot ({0})", i)));
        }

       // The crafting effect starts hidden and is shown only by ShowMakeItem.
       _makeItemEffect.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Subscribes on each enable and unsubscribes in OnDisable, so enables and disables must
        // pair or the handler is added more than once.
        Spectator.inst.eventManager.OnReceiveLog += ReceiveLog;

        //선택자 변경시 
        if (AcSingleton<AcSoundManager>.Instance != null && Spectator.inst.context.current != null)
        {
            // A dead target plays the LOSE voice and a living one the START voice; UpdateUI
            // repeats this choice when the target changes.
            if (Spectator.inst.context.current.isDead)
            {
                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Spectator.inst.context.current.characterClass, AcE_CHARACTER_SITUATION.LOSE, Spectator.inst.context.current.voiceName);
            }
            else
            {
                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Spectator.inst.context.current.characterClass, AcE_CHARACTER_SITUATION.START, Spectator.inst.context.current.voiceName);
            }
        }
    }

    void OnDisable()
    {

        if (Spectator.inst != null)
        {
            Spectator.inst.eventManager.OnReceiveLog -= ReceiveLog;
        }
    }

    void Update()
    {
        // Once the particle system has finished, its object is hidden again.
        if (_makeItemEffect && !_makeItemEffect.IsAlive())
        {
            _makeItemEffect.gameObject.SetActive(false);
        }
    }

    void ReceiveLog(BattleActionSet set)
    {
        if (set == null || set.myInfo == null)
        {
            return;
        }

        var playerNum = set.myInfo.userNum;

        if (currentTargetNum != playerNum) return;

    }

    public void UpdateUI()
    {
        // The change branch runs only when the target differs from the shown one, so repeated
        // calls for the same player skip the voice and skill rebuild.
        if(Spectator.inst.context.current != null && Spectator.inst.context.current.userNum != currentTargetNum)
        {
            currentTargetNum = Spectator.inst.context.current.userNum;

            //플레이어 변경시 
            eventEffectUI.Clear();

            ChangeSkill();

            //선택자 변경시 
            if (AcSingleton<AcSoundManager>.Instance != null && Spectator.inst.context.current != null)
            {
                if (Spectator.inst.context.current.isDead)
                {
                    AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Spectator.inst.context.current.characterClass, AcE_CHARACTER_SITUATION.LOSE, Spectator.inst.context.current.voiceName);
                }
                else
                {
                    AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER, Spectator.inst.context.current.characterClass, AcE_CHARACTER_SITUATION.START, Spectator.inst.context.current.voiceName);
                }
            }

        }

        profile.UpdateStat();

        UpdateEquipment();

        UpdateInventory();

        RemoveWound();
    }

    public void ReceiveEventEffect(FightAddtionalEffect effect)
    {
        eventEffectUI.Push(effect);

        statusIconPanel.AddWound(effect.GetWoundType());
    }

    public void RemoveWound()
    {
        if (Spectator.inst.context.current != null)
        {
            statusIconPanel.RemoveWound(Spectator.inst.context.current.wounds);
        }
    }

    public void RemoveSkillStatus(long userNum, int skillId)
    {
        if (Spectator.inst.context.IsTargetedPlayer(userNum))
        {
            statusIconPanel.DeleteSkillStatus(skillId);
        }
    }

    public void UpdateSkillStatus(long userNum, PlayerSkillContext ctx)
    {
        // When the skill UI accepts the context (returns true), it is not also added to the status
        // panel.
        if (Spectator.inst.context.IsTargetedPlayer(userNum))
        {
            //존재할경우 바꿔달라고 하고, 없으면 추가하기

            if (skillUI.UpdateSkillStatus(ctx))
                return;

            //존재하지 않을 경우 
            statusIconPanel.UpdateSkillStatus(ctx);
        }
    }

    void ChangeSkill()
    {
        var current = Spectator.inst.context.current;

        // With no current player the class falls back to 0.
        int characterClass = current == null ? 0 : current.characterClass;

        
        // The callback hands the list produced by the skill UI to the status panel reset, together
        // with the player's skill contexts and wounds.
        skillUI.Change(characterClass, current.skillContexts, (list) =>
        {
            statusIconPanel.Reset(current.skillContexts, list, current.wounds);
        });

    }

    public void UpdateEquipment()
    {
        Equipments equipments = Spectator.inst.context.current == null ? null : Spectator.inst.context.current.equipments;
        List<FieldItem> items = equipments == null ? null : equipments.GetAllItems();

        // Each equipment slot takes the first item whose type it matches, or null when none
        // matches or there is no equipment. Items are matched by type, not by position.
        foreach (SpectatePlayerEquipSlot slot in equipmentSlots)
        {
            if (items != null && items.Exists((x) => x.ItemData != null && slot.IsMatchedType(x.ItemData.itemType)))
            {
                var item = items.Find((x) => x.ItemData != null && slot.IsMatchedType(x.ItemData.itemType));
                slot.UpdateSlot(item);
            }
            else
            {
                slot.UpdateSlot(null);
            }
        }

        statusIconPanel.UpdateWeaponStatus(equipments);
    }

    public void UpdateInventory()
    {
        Inventory inventory = Spectator.inst.context.current == null ? null : Spectator.inst.context.current.inventory;
        List<FieldItem> items = inventory == null ? null : inventory.GetAllItems();

        // Inventory items go to slots in list order, without sorting.
        UpdateSlot(inventorySlots, items, false);
    }

    void UpdateSlot(List<SpectatePlayerItemSlot> slots, List<FieldItem> items, bool isEquipment)
    {
        // With no items, every slot is cleared. Otherwise slot i shows item i and the rest are
        // cleared; for example, 4 items and 6 slots clear slots 4 and 5, and items beyond the slot
        // count are not shown.
        if (items == null)
        {
            slots.ForEach((slot) => slot.Clear());
            return;
        }

        if (isEquipment)
        {
            items.Sort(Compare);
        }

        for (int slotIndex = 0; slotIndex < slots.Count; slotIndex++)
        {
            if (slotIndex < items.Count)
            {
                slots[slotIndex].UpdateSlot(items[slotIndex]);
            }
            else
            {
                slots[slotIndex].Clear();
            }
        }

    }

    /// <summary>
    /// Orders items by their type's EquipmentOrder. Items without data or of type NONE get 999,
    /// placing them after any item with a smaller order value.
    /// </summary>
    int Compare(FieldItem x, FieldItem y)
    {
        int xvalue = 999;
        int yvalue = 999;

        if (x.ItemData != null && x.ItemData.itemType != WeaponType.NONE)
        {
            xvalue = x.ItemData.itemType.EquipmentOrder();
        }
        if (y.ItemData != null && y.ItemData.itemType != WeaponType.NONE)
        {
            yvalue = y.ItemData.itemType.EquipmentOrder();
        }

        return xvalue.CompareTo(yvalue);
    }

    public void ShowMakeItem(string itemNum)
    {
        if(_makeItemEffect == null)
        {
            return;
        }

        foreach (SpectatePlayerInventorySlot slot in inventorySlots)
        {
            // The first inventory slot whose item number contains itemNum decides the outcome; a
            // match of grade SILVER or lower ends the search with no effect.
            if (slot.p_itemNum.Contains(itemNum))
            {
                //2등급 이하는 연출을 하지 않는다.
                if (slot.p_data.itemGrade <= ItemGrade.SILVER)
                    return;

                _makeItemEffect.gameObject.SetActive(true);
                // The effect is re-parented to the slot and reset to its origin and unit scale, so
                // it plays over that slot.
                _makeItemEffect.transform.parent = slot.transform;
                _makeItemEffect.transform.localPosition = Vector3.zero;
                _makeItemEffect.transform.localScale = Vector3.one;

                _makeItemEffect.Play();

                return;
            }
        }
    }

    /// <summany>
    /// 상황(위험, 은신)에 따라 UI를 변경합니다.
    /// </summany>
    public void ChangeField(int type)
    {
        if (statusIconPanel != null)
        {
            statusIconPanel.ChangeField(type);
        }
    }

    /// <summany>
    /// 필드스킬 아이콘을 삽입합니다.
    /// </summany>
    public void AddFieldSkill(int skillId, float time)
    {
        // The same time is passed as both the remaining and the full duration.
        statusIconPanel.AddFieldSkill(skillId, time, time);
    }

    public void RemoveFieldSkill(int skillId)
    {
        statusIconPanel.RemoveFieldSkill(skillId);
    }
}
