/// <summary>
/// Builds idle-state nodes only for objects that exist: a hidden-cursor default node on the
/// Ingame_Basic panel, and an inventory node tagged "inven"; without Ingame_Basic, GetDefaultNode
/// returns null.
/// </summary>
public class IdleCursorController : BaseCursorController {
	private CursorNode defaultNode;

	protected override void InitNodes() {
		if (Ingame_Panel<Ingame_Basic>.inst != null) {
			this.defaultNode = new CursorNode(Ingame_Panel<Ingame_Basic>.inst.gameObject.transform);
			this.defaultNode.invisibleCursor = true;
		}

		if (MonoBehaviourInstance<InventoryRotate>.inst !=null) {
			var item = new InventoryCursorNode(MonoBehaviourInstance<InventoryRotate>.inst.transform);
			this.SetTag("inven", item);
		}
	}

	protected override CursorNode GetDefaultNode() {
		return this.defaultNode;
	}
}
