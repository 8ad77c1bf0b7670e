/*
 * Works out which items the player still needs to reach a chosen target item, and hands the result
 * to a callback. The constructor subscribes to inventory, equipment, restricted-field and field
 * events, and each of these triggers a recompute. SetTargetItem stores the target and recomputes
 * with isChangedTarget true. A recompute gathers held items and then builds the list. For a
 * pickable target the list is a single entry. Otherwise it is the full material tree: owned
 * entries are marked, their subtrees are dropped, and the rest becomes a sorted NaviTreeItem list.
 * UpdateUI stores that list in the shared recipe and invokes the callback.
 */
using BlackSurvival;
using BlackSurvival.Model;
using System;
using System.Collections.Generic;

public class TreeNavigator
{
    /// <summary>
    /// Receives the same recipe instance on every call, since it is created once and then mutated,
    /// together with whether the target was just changed.
    /// </summary>
    public Action<NavigatorTreeRecipe, bool> updateCallback;
    private NavigatorTreeRecipe recipe;
    /// <summary>
    /// Rebuilt on each recompute from inventory items followed by equipped items.
    /// </summary>
    private List<FieldItem> haveItems;

    public TreeNavigator(Action<NavigatorTreeRecipe, bool> updateCallback)
    {
        this.recipe = new NavigatorTreeRecipe();
        this.haveItems = new List<FieldItem>();

        Ingame.inst.eventManager.OnUpdateInventory += OnUpdateInventory;
        Ingame.inst.eventManager.OnEquipmentsUpdated += OnUpdateEquipments;
        Ingame.inst.eventManager.OnUpdateRestrictedField += OnUpdateRestrictedField;
        Ingame.inst.eventManager.OnFieldUpdate += OnUpdateFields;
        this.updateCallback = updateCallback;
    }

    public void SetTargetItem(int targetItem, bool isPickableTarget, bool isStackableTarget)
    {
        this.recipe.targetItem = targetItem;
        this.recipe.isPickableTarget = isPickableTarget;
        this.recipe.isStackableTarget = isStackableTarget;
        this.UpdateEquipAndInven(true);
    }

    public void RemoveTarget()
    {
        // Only the code is zeroed; the materials and flags stay, but later event recomputes stop
        // at the target-0 check and never call back.
        this.recipe.targetItem = 0;
    }

    public void OnUpdateInventory(Inventory inventory)
    {
        this.UpdateEquipAndInven(false);
    }

    public void OnUpdateEquipments(Equipments equipments)
    {
        this.UpdateEquipAndInven(false);
    }

    public void OnUpdateRestrictedField(List<int> restricted, List<int> reserved)
    {
        this.UpdateEquipAndInven(false);
    }

    public void OnUpdateFields()
    {
        this.UpdateEquipAndInven(false);
    }

    private void UpdateEquipAndInven(bool isChangedTarget)
    {
        // A target code of 0 means no target, so event-driven refreshes do nothing.
        if (this.recipe.targetItem == 0)
        {
            return;
        }

        var equipments = Ingame.inst.player.equipments;
        var inventory = Ingame.inst.player.inventory;

        // Cleared before refilling so the list reflects only current holdings.
        if (this.haveItems.Count > 0)
        {
            this.haveItems.Clear();
        }
        this.haveItems.AddRange(inventory.FieldItems);
        this.haveItems.AddRange(equipments.GetAllItems());

        // A pickable target shows just itself, marked as owned if held, and is returned even when
        // already owned.
        if (this.recipe.isPickableTarget)
        {
            List<NavigatorMaterial> navigatorMaterials = new List<NavigatorMaterial>();
            var target = GetNavigatorMaterial(this.recipe.targetItem);
            if (this.haveItems.Exists(x => x.item == this.recipe.targetItem))
            {
                target.isHaveItem = true;
            }
            navigatorMaterials.Add(target);
            UpdateUI(GetTreeItemList(navigatorMaterials), isChangedTarget);
            return;
        }
        // May pass null when a non-stackable target is already held.
        UpdateUI(GetMaterialStatus(this.haveItems), isChangedTarget);
    }

    private void UpdateUI(List<NaviTreeItem> materials, bool isChangedTarget)
    {
        this.recipe.materials = materials;
        if (this.updateCallback != null)
        {
            this.updateCallback(recipe, isChangedTarget);
        }
    }

    public List<NaviTreeItem> GetMaterialStatus(List<FieldItem> havItems)
    {
        // Null tells the UI the target is done. Stackable targets skip this so the tree stays
        // visible while a stack is owned.
        if (!this.recipe.isStackableTarget && havItems.Exists(x => x.item == this.recipe.targetItem))
        {
            return null;
        }
        var targetMaterial = GetNavigatorMaterial(this.recipe.targetItem);

        List<NavigatorMaterial> materials = new List<NavigatorMaterial>();

        // Grade 0 requests the whole tree under the target. Each record carries its parent item,
        // grade and side, which later matching relies on.
        List<NavigatorMaterialData> materialsAll = targetMaterial.data.item.GetTotalMaterials(0, Ingame.inst.game.GetMapType);

        materials.Add(targetMaterial);
        for (int i = 0; i < materialsAll.Count; i++)
        {
            var navi = new NavigatorMaterial();
            var item = materialsAll[i].item;
            navi.data = materialsAll[i];
            navi.fields = Ingame.inst.game.GetPlacedFields(Ingame.inst.game.GetMapType, item);
            materials.Add(navi);
        }
        // Must run before CheckNeedlessItems, which only expands entries already marked as owned.
        CheckHaveItem(materials, this.haveItems, this.recipe.isStackableTarget);
        CheckNeedlessItems(materials);

        return GetTreeItemList(materials);
    }

    private NavigatorMaterial GetNavigatorMaterial(int itemCode)
    {
        ItemData item = GameDB.item.Find(itemCode);
        // Root entry: the item is its own parent, at grade 0, not a left branch.
        return new NavigatorMaterial()
        {
            data = new NavigatorMaterialData()
            {
                item = item,
                targetItem = item,
                isLeft = false,
                TreeGrade = 0,
            },
            fields = Ingame.inst.game.GetPlacedFields(Ingame.inst.game.GetMapType, item),
        };
    }

    private void CheckHaveItem(List<NavigatorMaterial> materials, List<FieldItem> haveItems, bool isStackableTarget)
    {

        // Matches by item code, not count, so one held copy marks every entry of that code.
        // Entries not held keep their prior value.
        for (int i = 0; i < materials.Count; i++)
        {
            int itemCode = materials[i].data.item.code;
            if (haveItems.Exists(x => x.ItemData.code == itemCode))
            {
                // A held stackable target stays unowned so its materials still count as needed.
                if (isStackableTarget && this.recipe.targetItem == itemCode)
                {
                    materials[i].isHaveItem = false;
                }
                else
                {
                    materials[i].isHaveItem = true;
                }
            }
        }
    }

    /// <summary>
    /// For each owned entry, its materials at that entry's grade are fetched. Each record clears
    /// isNecessary on one still-necessary entry with the same code, parent, grade and side.
    /// Requiring isNecessary makes duplicate records hit distinct entries. The owned entry itself
    /// stays listed, shown as owned.
    /// </summary>
    private void CheckNeedlessItems(List<NavigatorMaterial> materials)
    {
        List<NavigatorMaterialData> needlessMateirals = new List<NavigatorMaterialData>();
        for (int i = 0; i < materials.Count; i++)
        {
            if (materials[i].isHaveItem == false)
                continue;
            needlessMateirals.AddRange(materials[i].data.item.GetTotalMaterials(materials[i].data.TreeGrade, Ingame.inst.game.GetMapType));
        }
        for (var i = 0; i < needlessMateirals.Count; i++)
        {
            var m = materials.Find(x => x.data.item.code == needlessMateirals[i].item.code
                && x.data.targetItem == needlessMateirals[i].targetItem
                && x.data.TreeGrade == needlessMateirals[i].TreeGrade
                && x.data.isLeft == needlessMateirals[i].isLeft
                && x.isNecessary);
            if (m != null)
            {
                m.isNecessary = false;
            }
        }
    }

    private List<NaviTreeItem> GetTreeItemList(List<NavigatorMaterial> list)
    {
        // From GetMaterialStatus the list always holds at least the root, so this only guards
        // other callers.
        if (list == null || list.Count <= 0)
        {
            AcLogger.LogError("[TreeNavigator.GetTreeItem] list is null");
            return null;
        }

        List<NaviTreeItem> naviTreeItems = new List<NaviTreeItem>();

        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            if (item.isNecessary == false)
            {
                continue;
            }
            NaviTreeItem it = new NaviTreeItem()
            {
                highTreeItemCode = item.data.targetItem.code,
                highTreeTreegrade = item.data.TreeGrade - 1,
                item = item.data.item,
                fields = item.fields,
                isHaveItem = item.isHaveItem,
                treeGrade = item.data.TreeGrade,
            };
            naviTreeItems.Add(it);
        }

        // Order comes from NaviTreeItem.CompareTo.
        naviTreeItems.Sort((a, b) =>
        {
            return a.CompareTo(b);
        });
        return naviTreeItems;
    }
}
