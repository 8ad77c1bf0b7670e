/// <summary>
/// Wires cursor navigation for the Ingame_MakeItem search screen. InitNodes builds a
/// CategoryCursorNode holding four groups, each a tab node followed by its filter checkbox nodes.
/// It also builds a PageCursorNode over a twelve-cell result grid, and the two nodes are linked to
/// each other vertically. The default node on the panel root is linked to the category node for
/// DOWN and RIGHT, which is the way into the other nodes.
/// </summary>
public class ItemDicCursorController : BaseCursorController {
	/// <summary>
	/// Created during field initialization, so Ingame_MakeItem.inst must already be set when this
	/// controller is constructed.
	/// </summary>
	private CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_MakeItem>.inst.transform);
	protected override void InitNodes() {
		// The category node sits on SearchParent, and every tab and checkbox node below is found
		// by a path under that same object.
		var category = new CategoryCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent"));
		//weapon
		var weaponTab = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/BigType_01"));
		// These nodes go to AddCategory in the order declared here, which is not the numeric order
		// of the Check_Weapon suffixes (01, 06, 04, 08, 05, 02, 07, 12). Each one points at the
		// checkbox's Collider child.
		var weaponEL = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Weapon/Check_Weapon_01/Collider"));
		var weaponMG = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Weapon/Check_Weapon_06/Collider"));
		var weaponAR = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Weapon/Check_Weapon_04/Collider"));
		var weaponMS = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Weapon/Check_Weapon_08/Collider"));
		var weaponSMG = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Weapon/Check_Weapon_05/Collider"));
		var weaponR = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Weapon/Check_Weapon_02/Collider"));
		var weaponELM = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Weapon/Check_Weapon_07/Collider"));
		var weaponELR = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Weapon/Check_Weapon_12/Collider"));
		// Each AddCategory call passes the tab node first and its checkboxes after it; the weapon
		// group has one tab and eight checkboxes.
		category.AddCategory(weaponTab, weaponEL, weaponMG, weaponAR, weaponMS, weaponSMG, weaponR, weaponELM, weaponELR);
		//armor
		var armorTab = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/BigType_02"));
		var armorBody = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Armor/Check_Armor_02/Collider"));
		var armorHead = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Armor/Check_Armor_03/Collider"));
		var armorArm = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Armor/Check_Armor_01/Collider"));
		var armorLeg = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Armor/Check_Armor_04/Collider"));
		var armorGrnd = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Armor/Check_Armor_05/Collider"));
		// Armor group: one tab and five checkboxes, again passed out of numeric order (02, 03, 01,
		// 04, 05).
		category.AddCategory(armorTab, armorBody, armorHead, armorArm, armorLeg, armorGrnd);
		//recovery
		var recoveryTab = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/BigType_03"));
		var recoveryH = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Food/Check_Food_06/Collider"));
		var recoveryS = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Food/Check_Food_07/Collider"));
		// Recovery group: one tab and two checkboxes taken from Check_Food.
		category.AddCategory(recoveryTab, recoveryH, recoveryS);
		//av
		var avTab = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/BigType_04"));
		var av01 = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Miscellany/Check_Miscellany_09/Collider"));
		var av02 = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Miscellany/Check_Miscellany_14/Collider"));
		var av03 = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/Check_Miscellany/Check_Miscellany_13/Collider"));
		// The av group takes three checkboxes from Check_Miscellany, in the order 09, 14, 13.
		category.AddCategory(avTab, av01, av02, av03);
		//tag
		this.SetTag("category", category);


		// Twelve result cells, SearchItem_01 to SearchItem_12, are added in index order.
		// PageCursorNode reads them as two rows of six, so cells 01 to 06 form the first row and
		// 07 to 12 the second.
		System.Collections.Generic.List<UnityEngine.Transform> list = new System.Collections.Generic.List<UnityEngine.Transform>();
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_01"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_02"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_03"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_04"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_05"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_06"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_07"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_08"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_09"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_10"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_11"));
		list.Add(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent/SearchList/Grid/SearchItem_12"));
		// The page node sits on the panel root and receives the panel's SearchBeforePage and
		// SearchNextPage methods as delegates. It calls them when the cursor moves left past the
		// first column or right past the last.
		PageCursorNode pageCursorNode = new PageCursorNode(Ingame_Panel<Ingame_MakeItem>.inst.transform, list, Ingame_Panel<Ingame_MakeItem>.inst.SearchBeforePage, Ingame_Panel<Ingame_MakeItem>.inst.SearchNextPage);
		// UP from the top row of the grid leaves to the category node.
		pageCursorNode.LinkNode(CursorMover.UP, category);
		// This is the matching link back down into the grid; without it the cursor could leave the
		// grid but never return from the filters.
		category.LinkNode(CursorMover.DOWN, pageCursorNode);

		// From the default node, both DOWN and RIGHT enter the category node; UP and LEFT are not
		// linked.
		this.defaultNode.LinkNode(CursorMover.DOWN, category);
		this.defaultNode.LinkNode(CursorMover.RIGHT, category);
	}
	/// <summary>
	/// Returns the same panel-root node on every call; the category and page nodes are reached only
	/// through its links.
	/// </summary>
	protected override CursorNode GetDefaultNode() {
		return this.defaultNode;
	}
}
