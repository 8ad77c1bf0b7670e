/*
 * The expanded detail section of a recent-game row. Init finds the labels and grids, sets the two
 * section headers, keeps the scroll view for slots it will create, and starts collapsed: scale
 * (0,1,0) and inactive. SetData activates the section and fills match stats, character stats, top
 * weapon mastery and two item grids. The grids go through SetEquipmentList, which adds slots up to
 * six on first use and clears any slot without a valid code. Clear returns the section to the
 * collapsed state only when it is active.
 */
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_ProfileRecentItemExtension : MonoBehaviour
{
    private UILabel _playerCountLabel;
    private UILabel _deadReasonLabel;
    private UILabel _playerKillLabel;
    private UILabel _monsterKillLabel;
    private UILabel _playerAttackLabel;
    private UILabel _monsterAttackLabel;

    private UILabel _levelLabel;
    private UILabel _attackDamageLabel;
    private UILabel _defenseLabel;
    private UILabel _masteryRankLabel;

    private UIGrid  _equipmentGird;
    /// <summary>
    /// Empty until the first SetData, when SetEquipmentList fills it up to MAX_EQUIPMENT_COUNT.
    /// </summary>
    private List<AcUIL_ProfileEquipmentItem> _equipmentItemList = new List<AcUIL_ProfileEquipmentItem>();

    private UIGrid  _inventoryGrid;
    private List<AcUIL_ProfileEquipmentItem> _inventoryItemList = new List<AcUIL_ProfileEquipmentItem>();

    /// <summary>
    /// Collapsed scale: zero on X and Z, 1 on Y.
    /// </summary>
    private readonly Vector3 DESELECT_SCALE = new Vector3(0, 1, 0);
    /// <summary>
    /// Passed to each slot created in SetEquipmentList so that drags on the slot scroll the list.
    /// </summary>
    private AcUIScrollView _bindDragTarget;

    private const string    EQUIPMENT_ITEM_PREFABS  = "UIL_Profile_RecentGamesItem_Equipment_Big";
    /// <summary>
    /// Slot count for both the equipment grid and the bag grid.
    /// </summary>
    private const int       MAX_EQUIPMENT_COUNT     = 6;

    public void Init(AcUIScrollView scrollView)
    {
        AcGameObject.FindComponent(gameObject, "Label_UserNumber", ref _playerCountLabel);
        AcGameObject.FindComponent(gameObject, "Label_DeathLog", ref _deadReasonLabel);
        AcGameObject.FindComponent(gameObject, "Label_PlayerKill", ref _playerKillLabel);
        AcGameObject.FindComponent(gameObject, "Label_WildlifeKill", ref _monsterKillLabel);
        AcGameObject.FindComponent(gameObject, "Label_PlayerAttackVolume", ref _playerAttackLabel);
        AcGameObject.FindComponent(gameObject, "Label_WildlifeAttackVolume", ref _monsterAttackLabel);

        AcGameObject.FindComponent(gameObject, "Label_Level", ref _levelLabel);
        AcGameObject.FindComponent(gameObject, "Label_Attack", ref _attackDamageLabel);
        AcGameObject.FindComponent(gameObject, "Label_Defense", ref _defenseLabel);
        AcGameObject.FindComponent(gameObject, "Label_Proficiency", ref _masteryRankLabel);

        // 장비 그리드
        AcGameObject.FindComponent(gameObject, "Grid_Equipment_Big", ref _equipmentGird);

        // 가방 그리드
        AcGameObject.FindComponent(gameObject, "Grid_Bag_Big", ref _inventoryGrid);

        var equipObject = AcGameObject.FindChild(gameObject, "Equipment");
        // The section headers use Korean text as localization keys.
        AcSingleton<AcUIManager>.Instance.SetUILabel(equipObject, "Label", "장비");

        var bagObject = AcGameObject.FindChild(gameObject, "Bag");
        AcSingleton<AcUIManager>.Instance.SetUILabel(bagObject, "Label", "가방");

        _bindDragTarget = scrollView;
        // Starts collapsed and hidden until SetData.
        transform.localScale = DESELECT_SCALE;
        gameObject.SetActive(false);
    }

    public void Clear()
    {
        // Already inactive, so there is nothing to reset.
        if (gameObject.activeSelf == false)
            return;

        transform.localScale = DESELECT_SCALE;
        gameObject.SetActive(false);
    }

    public void SetData(BattleHistory battleHistory)
    {
        if (battleHistory == null)
            return;

        // Only activates the object; the scale is not changed here.
        gameObject.SetActive(true);

        // 상단 1줄
        _playerCountLabel.text  = LocalizationDB.StringFormat("{0}인 참여", battleHistory.players);
        _playerKillLabel.text   = LocalizationDB.StringFormat("플레이어 킬: {0}", battleHistory.playerKill);
        _monsterKillLabel.text  = LocalizationDB.StringFormat("야생동물 킬: {0}", battleHistory.monsterKill);
        // In team mode the label shows assist and death counts on two lines. Otherwise an empty
        // killerNickname clears it, a monster killer's name is looked up as a localization key,
        // and any other killer's nickname is shown as is.
        if (battleHistory.IsTeamMode())
        {
            _deadReasonLabel.text = $"{LocalizationDB.Dynamic("도움")} : {battleHistory.assistCount}\n{LocalizationDB.Dynamic("데스")} : {battleHistory.deadCount}";
        }
        else if (string.IsNullOrEmpty(battleHistory.killerNickname))
        {
            _deadReasonLabel.text = string.Empty;
        }
        else
        {
            var unitType = battleHistory.killerUnitType;
            if (unitType == UnitType.MONSTER)
            {
                var monsterName = LocalizationDB.Dynamic(battleHistory.killerNickname);
                _deadReasonLabel.text = LocalizationDB.StringFormat("몬스터 {0}에게 사망", monsterName);
            }
            else
            {
                _deadReasonLabel.text   = LocalizationDB.StringFormat("유저 {0}에게 사망", battleHistory.killerNickname);
            }
        }

        // 상단 2줄
        _playerAttackLabel.text = LocalizationDB.StringFormat("플레이어에게 가한 데미지: {0}", (int)battleHistory.playerHitDamage);
        _monsterAttackLabel.text= LocalizationDB.StringFormat("야생동물에게 가한 데미지: {0}", (int)battleHistory.monsterHitDamage);

        _levelLabel.text            = $"{battleHistory.characterLevel} {LocalizationDB.Dynamic("레벨")}";
        // The N0 format adds digit grouping and no decimals, following the current culture.
        _attackDamageLabel.text     = $"{LocalizationDB.Dynamic("공격")} {battleHistory.offence:N0}";
        _defenseLabel.text          = $"{LocalizationDB.Dynamic("방어")} {battleHistory.defence:N0}";

        var topFamiliarityWeapon    = AcE_WEAPON_TYPE.NONE;
        var topFamiliarityValue     = 0f;
        // The initial values above are overwritten by the out parameters.
        battleHistory.GetTopFamiliarity(out topFamiliarityWeapon, out topFamiliarityValue);

        var weaponMasteryRankData = GameDB.battle.GetMasteryRankDataByWeaponType(topFamiliarityWeapon, topFamiliarityValue);
        // The label is updated only when rank data is found for that weapon and value.
        if (weaponMasteryRankData != null)
            _masteryRankLabel.text = $"{LocalizationDB.Dynamic("숙련도")}  {topFamiliarityWeapon.GetName()} {weaponMasteryRankData.grade.GetName()}";

        // 장비리스트, 가방아이템 리스트
        SetEquipmentList(battleHistory.GetEquipmentList(), _equipmentItemList, _equipmentGird);
        // ToList turns inventoryItems into the List<int> that SetEquipmentList expects.
        SetEquipmentList(battleHistory.inventoryItems.ToList(), _inventoryItemList, _inventoryGrid);
    }

    private void SetEquipmentList(List<int> itemCodeList, List<AcUIL_ProfileEquipmentItem> targetList, UIGrid targetGrid)
    {
        // The first call creates 6 slots; later calls find the count already at 6 and create none.
        for (int i = targetList.Count; i < MAX_EQUIPMENT_COUNT; i++)
        {
            var item = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_ProfileEquipmentItem>(targetGrid.transform, EQUIPMENT_ITEM_PREFABS);
            targetList.Add(item);
            item.Init(_bindDragTarget);
        }

        // Only the first 6 codes are shown. With 4 codes, slots 4 and 5 are cleared.
        for (int i = 0; i < targetList.Count; i++)
        {
            if (i >= itemCodeList.Count)
            {
                targetList[i].Clear();
                continue;
            }

            // A code of 0 marks an empty slot.
            if (itemCodeList[i] == 0)
            {
                targetList[i].Clear();
                continue;
            }

            var itemData = GameDB.item.Find(itemCodeList[i]);
            if (itemData == null)
            {
                targetList[i].Clear();
                continue;
            }

            targetList[i].SetData(itemData);
        }

        // Re-lays out the grid after the slot contents change.
        targetGrid.Reposition();
    }
}
