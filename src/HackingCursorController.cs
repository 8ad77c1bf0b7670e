/// <summary>
/// Gives the controller one default node on the Ingame_Choices panel root, with the cursor hidden
/// and no links to other nodes.
/// </summary>
public class HackingCursorController : BaseCursorController {
	public CursorNode defaultNode = new CursorNode(Ingame_Panel<Ingame_Choices>.inst.transform);
	protected override void InitNodes() {
		this.defaultNode.invisibleCursor = true;
	}

	protected override CursorNode GetDefaultNode() {
		return this.defaultNode;
	}
}
