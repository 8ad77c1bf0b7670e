/*
 * Builds the cursor graph for the Ingame_TreeNavigator item dictionary. One CategoryCursorNode
 * holds four categories (weapon, armor, food and misc), each made of a type button followed by its
 * subtype check colliders. A PageCursorNode wraps the eight search result slots together with
 * page-turn callbacks. The default node on the navigator root has an invisible cursor and leads
 * DOWN or RIGHT into the categories, and the categories and result list reach each other by DOWN
 * and UP. Only the category node gets a tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class NavigatorCursorController : BaseCursorController {

    /// <summary>
    /// The field initializer reads MonoBehaviourInstance&lt;Ingame_TreeNavigator&gt;.inst, so the
    /// navigator must exist before this controller is constructed; every path below is also
    /// resolved under its transform.
    /// </summary>
    private CursorNode defaultNode = new CursorNode(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform);


    protected override void InitNodes()
    {
        defaultNode.invisibleCursor = true;

        // weaponNode receives all four AddCategory calls below, not only weapons, and sits on the
        // navigator root transform, as the default node does.
        CategoryCursorNode weaponNode = new CategoryCursorNode(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform);

        // The type buttons btnItemType_01 to _04 become the heads of the weapon, armor, food and
        // misc categories, in that order.
        CursorNode weaponC = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/btns_itemType/btnItemType_01"));
        CursorNode armorC = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/btns_itemType/btnItemType_02"));
        CursorNode foodC = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/btns_itemType/btnItemType_03"));
        CursorNode miscC = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/btns_itemType/btnItemType_04"));

        // Subtype nodes are passed in the order listed, not by check number: weaponST1 to
        // weaponST8 are checks 1, 6, 4, 8, 5, 2, 7 and 12.
        CursorNode weaponST1 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_weapon/Check_Weapon_1/Collider"));
        CursorNode weaponST2 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_weapon/Check_Weapon_6/Collider"));
        CursorNode weaponST3 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_weapon/Check_Weapon_4/Collider"));
        CursorNode weaponST4 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_weapon/Check_Weapon_8/Collider"));
        CursorNode weaponST5 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_weapon/Check_Weapon_5/Collider"));
        CursorNode weaponST6 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_weapon/Check_Weapon_2/Collider"));
        CursorNode weaponST7 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_weapon/Check_Weapon_7/Collider"));
        CursorNode weaponST8 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_weapon/Check_Weapon_12/Collider"));
        
        // Each AddCategory call takes the type button first, then its subtype nodes; the weapon
        // category here has eight.
        weaponNode.AddCategory(weaponC, weaponST1, weaponST2, weaponST3, weaponST4, weaponST5, weaponST6, weaponST7, weaponST8);

        // Armor subtypes run 2, 3, 1, 4, 5 by check number.
        CursorNode armorST1 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_armor/Check_Armor_2/Collider"));
        CursorNode armorST2 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_armor/Check_Armor_3/Collider"));
        CursorNode armorST3 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_armor/Check_Armor_1/Collider"));
        CursorNode armorST4 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_armor/Check_Armor_4/Collider"));
        CursorNode armorST5 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_armor/Check_Armor_5/Collider"));

        weaponNode.AddCategory(armorC, armorST1, armorST2, armorST3, armorST4, armorST5);

        // Food uses only checks 6 and 7; misc below uses 9, 14 and 13.
        CursorNode foodST1 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_food/Check_Food_6/Collider"));
        CursorNode foodST2 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_food/Check_Food_7/Collider"));

        weaponNode.AddCategory(foodC, foodST1, foodST2);

        CursorNode miscST1 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_miscellany/Check_Miscellany_9/Collider"));
        CursorNode miscST2 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_miscellany/Check_Miscellany_14/Collider"));
        CursorNode miscST3 = new CursorNode(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/check_itemSubType/check_miscellany/Check_Miscellany_13/Collider"));

        weaponNode.AddCategory(miscC, miscST1, miscST2, miscST3);

        // Only this node is tagged; itemSelectNode is tied in solely by the links at the end.
        SetTag("category", weaponNode);

        // Slots are added in order SearchItem_01 to _08, so index 0 of the list is the first slot.
        List<Transform> searchList = new List<Transform>();

        searchList.Add(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/list/grid/SearchItem_01"));
        searchList.Add(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/list/grid/SearchItem_02"));
        searchList.Add(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/list/grid/SearchItem_03"));
        searchList.Add(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/list/grid/SearchItem_04"));
        searchList.Add(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/list/grid/SearchItem_05"));
        searchList.Add(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/list/grid/SearchItem_06"));
        searchList.Add(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/list/grid/SearchItem_07"));
        searchList.Add(AcGameObject.FindComponent<Transform>(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, "select/Dictionary/items/list/grid/SearchItem_08"));

        // SearchBeforePage and SearchNextPage become delegates bound to the targetSelectList
        // object present now; replacing that field later leaves these delegates on the old object.
        PageCursorNode itemSelectNode = new PageCursorNode(MonoBehaviourInstance<Ingame_TreeNavigator>.inst.transform, searchList,
                                                           MonoBehaviourInstance<Ingame_TreeNavigator>.inst.targetSelectList.SearchBeforePage,
                                                           MonoBehaviourInstance<Ingame_TreeNavigator>.inst.targetSelectList.SearchNextPage);

        // Links are one-way and set per direction. UP from the results goes to the categories and
        // DOWN from the categories comes back. The default node reaches the categories by DOWN or
        // RIGHT, and nothing here links back to it.
        itemSelectNode.LinkNode(CursorMover.UP, weaponNode);
        weaponNode.LinkNode(CursorMover.DOWN, itemSelectNode);
        defaultNode.LinkNode(CursorMover.DOWN, weaponNode);
        defaultNode.LinkNode(CursorMover.RIGHT, weaponNode);
    }

    /// <summary>
    /// Returns the invisible root node that the DOWN and RIGHT links start from.
    /// </summary>
    protected override CursorNode GetDefaultNode()
    {
        return defaultNode;
    }
}
