/// <summary>
/// Follows a link only when its target is active. A HighRankCursorNode target reports through
/// IsActived() and any other through its GameObject's activeSelf. An inactive target or a missing
/// link makes the move return null.
/// </summary>
public class SpecificCursorNode : CursorNode {
	public SpecificCursorNode(UnityEngine.Transform transform) : base(transform) { }

	public override CursorNode MoveNode(CursorMover mover) {

		var node = this.GetNode(mover);

		bool active = false;

		if (node != null) {
			if (node.GetType() == typeof(HighRankCursorNode)) {
				active = (node as HighRankCursorNode).IsActived();
			} else {
				active = node.GetTransform().gameObject.activeSelf;
			}
		}

		return active ? base.MoveNode(mover) : null;

	}
}
