/// <summary>
/// Builds the cursor graph for the item-making tree on Ingame_MakeItem. A high-rank button sits on
/// top, then a row of top item set, search and return buttons, then two middle item sets, four
/// bottom item sets and four More entries. Every node except the rank button is a
/// SpecificCursorNode, so a move along a link is taken only when its target is active, and hidden
/// tree entries block travel. Links are declared by hand for each node and are not always
/// symmetric.
/// </summary>
public class MakeItemCursorController : BaseCursorController {
	/// <summary>
	/// The panel-root default node is a SpecificCursorNode too, so its three exits are skipped
	/// whenever their targets are inactive.
	/// </summary>
	private CursorNode defaultNode = new SpecificCursorNode(Ingame_Panel<Ingame_MakeItem>.inst.transform);
	protected override void InitNodes() {
		this.defaultNode.invisibleCursor = true;
		// The rank button is a HighRankCursorNode, so SpecificCursorNode asks it IsActived()
		// instead of checking its GameObject. Its only link out is DOWN to the top item set.
		var rankBtn = new HighRankCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/HighRank"));
		var searchBtn = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/SearchBtn"));
		var returnBtn = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/Return"));
		var topItemSet = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/Top_ItemSet"));
		var middle01 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/Middle_ItemSet_1"));
		var middle02 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/Middle_ItemSet_2"));
		var bottom01 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/Bottom_ItemSet_1"));
		var bottom02 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/Bottom_ItemSet_2"));
		var bottom03 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/Bottom_ItemSet_3"));
		var bottom04 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/Bottom_ItemSet_4"));
		var more01 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/More/More_01"));
		var more02 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/More/More_02"));
		var more03 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/More/More_03"));
		var more04 = new SpecificCursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/MakeTree/More/More_04"));
		// From the default node, UP goes to the rank button, RIGHT to the top item set, and DOWN
		// straight to the first middle set, skipping the top row.
		this.defaultNode.LinkNode(CursorMover.UP, rankBtn);
		this.defaultNode.LinkNode(CursorMover.RIGHT, topItemSet);
		this.defaultNode.LinkNode(CursorMover.DOWN, middle01);

		rankBtn.LinkNode(CursorMover.DOWN, topItemSet);
		topItemSet.LinkNode(CursorMover.UP, rankBtn);
		topItemSet.LinkNode(CursorMover.DOWN, middle01);
		// The top row runs left to right as top item set, search, return, and all three go UP to
		// the rank button.
		topItemSet.LinkNode(CursorMover.RIGHT, searchBtn);

		// Search and return both go DOWN to the second middle set, while the top item set goes
		// DOWN to the first.
		searchBtn.LinkNode(CursorMover.UP, rankBtn);
		searchBtn.LinkNode(CursorMover.DOWN, middle02);
		searchBtn.LinkNode(CursorMover.RIGHT, returnBtn);
		searchBtn.LinkNode(CursorMover.LEFT, topItemSet);

		returnBtn.LinkNode(CursorMover.UP, rankBtn);
		returnBtn.LinkNode(CursorMover.DOWN, middle02);
		returnBtn.LinkNode(CursorMover.LEFT, searchBtn);

		// The middle sets go UP only to the top item set. So UP from middle02 does not retrace a
		// DOWN taken from search or return.
		middle01.LinkNode(CursorMover.UP, topItemSet);
		middle01.LinkNode(CursorMover.DOWN, bottom01);
		middle01.LinkNode(CursorMover.RIGHT, middle02);

		middle02.LinkNode(CursorMover.UP, topItemSet);
		// Each middle set leads down to two bottom sets: middle01 goes DOWN to bottom01 and
		// middle02 to bottom03. bottom01 and bottom02 go UP to middle01, and bottom03 and bottom04
		// to middle02.
		middle02.LinkNode(CursorMover.DOWN, bottom03);
		middle02.LinkNode(CursorMover.LEFT, middle01);

		bottom01.LinkNode(CursorMover.UP, middle01);
		bottom01.LinkNode(CursorMover.DOWN, more01);
		// The bottom row is a single left-right chain across both parents, so RIGHT from bottom02
		// crosses to bottom03.
		bottom01.LinkNode(CursorMover.RIGHT, bottom02);

		bottom02.LinkNode(CursorMover.UP, middle01);
		bottom02.LinkNode(CursorMover.DOWN, more02);
		bottom02.LinkNode(CursorMover.LEFT, bottom01);
		bottom02.LinkNode(CursorMover.RIGHT, bottom03);

		bottom03.LinkNode(CursorMover.UP, middle02);
		bottom03.LinkNode(CursorMover.DOWN, more03);
		bottom03.LinkNode(CursorMover.LEFT, bottom02);
		bottom03.LinkNode(CursorMover.RIGHT, bottom04);

		bottom04.LinkNode(CursorMover.UP, middle02);
		bottom04.LinkNode(CursorMover.DOWN, more04);
		bottom04.LinkNode(CursorMover.LEFT, bottom03);

		// Each More entry sits under the bottom set with the same number and has no DOWN link, so
		// the More row is the lowest the cursor can reach.
		more01.LinkNode(CursorMover.UP, bottom01);
		more01.LinkNode(CursorMover.RIGHT, more02);

		more02.LinkNode(CursorMover.UP, bottom02);
		more02.LinkNode(CursorMover.LEFT, more01);
		more02.LinkNode(CursorMover.RIGHT, more03);

		more03.LinkNode(CursorMover.UP, bottom03);
		more03.LinkNode(CursorMover.LEFT, more02);
		more03.LinkNode(CursorMover.RIGHT, more04);

		more04.LinkNode(CursorMover.UP, bottom04);
		more04.LinkNode(CursorMover.LEFT, more03);

		// Only the rank button is registered under a tag, "hiRankList".
		this.SetTag("hiRankList", rankBtn);
	}

	protected override CursorNode GetDefaultNode() {
		return this.defaultNode;
	}
}
