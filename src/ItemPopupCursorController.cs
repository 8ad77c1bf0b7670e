/// <summary>
/// Sets up cursor nodes for the item popup in two modes, chosen by the popup type. For a single
/// item it uses a hidden-cursor node with no links. When the popup lists multiple found items, it
/// uses a hidden-cursor entry node that leads to a row of three Btn_Get slots.
/// </summary>
public class ItemPopupCursorController : BaseCursorController {
	/// <summary>
	/// Both default nodes sit on the same popup transform; they differ only in their links.
	/// </summary>
	private CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_ItemPopup>.inst.transform);
	private CursorNode defaultNodeFindMultiItem = new CursorNode(Ingame_Panel<Ingame_ItemPopup>.inst.transform);

	protected override void InitNodes() {
		this.defaultNode.invisibleCursor = true;
		this.defaultNodeFindMultiItem.invisibleCursor = true;
		var firstSlot = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_ItemPopup>.inst.transform, "ItemFrame_01/Info/Btn_Get"));
		var secondSlot = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_ItemPopup>.inst.transform, "ItemFrame_02/Info/Btn_Get"));
		var thirdSlot = new CursorNode(AcGameObject.FindComponent<UnityEngine.Transform>(Ingame_Panel<Ingame_ItemPopup>.inst.transform, "ItemFrame_03/Info/Btn_Get"));
		// Any of the four directions from the multi-item entry node lands on the first slot.
		this.defaultNodeFindMultiItem.LinkNode(CursorMover.UP, firstSlot);
		this.defaultNodeFindMultiItem.LinkNode(CursorMover.DOWN, firstSlot);
		this.defaultNodeFindMultiItem.LinkNode(CursorMover.LEFT, firstSlot);
		this.defaultNodeFindMultiItem.LinkNode(CursorMover.RIGHT, firstSlot);
		// The three slots form a row linked only left and right, with no wrap-around, so RIGHT on
		// the third slot and LEFT on the first have no target.
		firstSlot.LinkNode(CursorMover.RIGHT, secondSlot);
		secondSlot.LinkNode(CursorMover.RIGHT, thirdSlot);
		secondSlot.LinkNode(CursorMover.LEFT, firstSlot);
		thirdSlot.LinkNode(CursorMover.LEFT, secondSlot);
		// Registers both default nodes and the first slot under string tags.
		this.SetTag("singleItem", this.defaultNode);
		this.SetTag("multiItem", this.defaultNodeFindMultiItem);
		this.SetTag("firstSlot", firstSlot);
	}

	protected override CursorNode GetDefaultNode() {
		// The popup type is read on each call, so the node returned follows the popup's current
		// mode.
		if (Ingame_ItemPopup.PopupType.FindMultipleItem == Ingame_Panel<Ingame_ItemPopup>.inst.GetItemPopupType()) {
			return this.defaultNodeFindMultiItem;
		}
		return this.defaultNode;
	}
}
