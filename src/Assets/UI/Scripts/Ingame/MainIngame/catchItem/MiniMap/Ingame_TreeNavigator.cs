/*
 * Connects the target-selection and material-list panels to a TreeNavigator. Init creates the
 * navigator with UpdateMaterials as its callback, so Init must run before OnClickTarget.
 * OnClickTarget classifies the item and sets the target. The navigator then calls back, and the
 * result is cached in recipe and pushed to the panels. If a non-pickable target yields no
 * materials, the target is cleared instead. IsExistTarget, IsTarget and IsMaterial answer from the
 * cached recipe.
 */
using UnityEngine;
using System;
using BlackSurvival.Model;

public class Ingame_TreeNavigator : MonoBehaviourInstance<Ingame_TreeNavigator>
{
    public NavigatorTargetDesc targetDesc;
    public NavigatorTargetList targetSelectList;
    public NavigatorTreeListPanel listPanel;
    private TreeNavigator targetingNavi = null;

    private NavigatorTreeRecipe recipe = null;

    private bool isPickableTarget;
    private bool isStackableTarget;

    public void Init()
    {
        // Guarded so a repeated Init does not create a second navigator with duplicate event
        // subscriptions, while listPanel.Init still runs each time.
        if (this.targetingNavi == null)
        {
            targetingNavi = new TreeNavigator(UpdateMaterials);
            targetDesc.SetDesc(LocalizationDB.Dynamic("도감에서 목표를 선택해주세요."));
        }
        listPanel.Init();
    }

    void UpdateMaterials(NavigatorTreeRecipe recipe, bool isChangedTarget)
    {
        this.recipe = recipe;
        // Pickable targets always list themselves. For others, null or empty means the
        // non-stackable target is already owned, so the target is dropped.
        if (this.isPickableTarget == false)
            if (recipe.materials == null || recipe.materials.Count <= 0)
            {
                ClearTarget();
                return;
            }

        // Inventory-driven refreshes update the content without reopening the panel.
        if (isChangedTarget)
        {
            listPanel.Open();
        }

        targetDesc.SetDesc(string.Format("{0} : {1}", LocalizationDB.Dynamic("목표"), GameDB.item.Find(recipe.targetItem).GetItemName()));
        targetSelectList.SetSelectedItem(recipe.targetItem);

        if (targetSelectList.gameObject.activeSelf == true)
        {
            targetSelectList.UpdateIconState();
        }

        listPanel.UpdateMaterials(recipe);
    }

    void ClearTarget()
    {
        targetDesc.SetDesc(LocalizationDB.Dynamic("다른 목표를 선택해주세요."));
        targetSelectList.SetSelectedItem(0);
        // Zeroing the target stops further callbacks from inventory events.
        targetingNavi.RemoveTarget();
        listPanel.Close();
        recipe = null;
    }

    public void OnOpenSelectPanel()
    {
        targetSelectList.gameObject.SetActive(true);
        if (IsExistTarget())
        {
            listPanel.Open();
        }
    }

    public void OnClickTarget(int itemCode)
    {
        // Code 0 or an unknown item does nothing, and the previous target stays.
        var item = itemCode == 0 ? null : GameDB.item.Find(itemCode);
        if (item != null)
        {
            // Treated as pickable when the item has no materials on the current map type.
            isPickableTarget = !item.IsExsitMaterial(Ingame.inst.game.GetMapType);
            isStackableTarget = item.IsStackableItem();
            targetingNavi.SetTargetItem(itemCode, this.isPickableTarget, this.isStackableTarget);
        }
    }

    public void OnOpenMaterialList()
    {
        if (IsExistTarget() == false)
        {
            OnOpenSelectPanel();
        }
        else
        {
            listPanel.Open();
        }
    }

    public bool IsExistTarget()
    {
        if (this.recipe == null)
            return false;
        if (this.recipe.targetItem == 0)
            return false;
        return true;
    }

    public void UpdateCurrentMap()
    {
        listPanel.UpdateCurrentMap();
    }

    public bool IsTarget(int code)
    {
        if (!IsExistTarget())
            return false;

        if (recipe.targetItem == code)
        {
            return true;
        }
        return false;
    }

    public bool IsMaterial(int code)
    {
        if (!IsExistTarget())
            return false;

        // The list includes the target's own root entry, so the target code also matches.
        if (recipe.materials != null && recipe.materials.Count > 0)
            if (recipe.materials.Exists(x => x.item.code == code))
            {
                return true;
            }
        return false;
    }

    public bool IsOpendTargetSelectPanel()
    {
        return targetSelectList.gameObject.activeSelf;
    }

    public void CloseTargetSelectPanel()
    {
        targetSelectList.OnClckClose();
    }
}
