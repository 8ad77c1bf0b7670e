/// <summary>
/// Keeps an x,y position inside a two-row grid of child transforms, holding the cursor in this node
/// while moves stay within the grid. Moving left or right past an edge calls a page delegate
/// instead, and the position is kept. Moving up from row 0 or down from row 1 leaves through the
/// base links.
/// </summary>
public class PageCursorNode : CursorNode {

	private readonly int maxColumn;
	private System.Collections.Generic.List<UnityEngine.Transform> childList;
	private int x;
	private int y;
	private PageMover left;
	private PageMover right;

	public PageCursorNode(UnityEngine.Transform transform, System.Collections.Generic.List<UnityEngine.Transform> childList, PageMover left, PageMover right) : base(transform) {
		this.childList = childList;
		// Two rows are assumed, so the column count is half the children: with 12 children
		// maxColumn is 6.
		this.maxColumn = childList.Count / 2;
		this.left = left;
		this.right = right;
	}

	/// <summary>
	/// Resets to the top-left cell only when entered from a node higher in world y than this node's
	/// own transform; otherwise the last x,y is kept.
	/// </summary>
	public override void MoveFrom(CursorNode node) {
		if (this.GetTransform().position.y < node.GetTransform().position.y) {
			this.x = 0;
			this.y = 0;
		}
	}

	public override CursorNode MoveNode(CursorMover mover) {
		switch (mover) {
		case CursorMover.LEFT: {
			if (this.x > 0) {
				this.x--;
			} else {
				left();
			}
			break;
		}
		case CursorMover.RIGHT: {
			if (this.x < this.maxColumn - 1) {
				this.x++;
			} else {
				right();
			}
			break;
		}
		case CursorMover.UP: {
			if (y > 0) {
				this.y--;
			} else {
				return base.MoveNode(CursorMover.UP);
			}
			break;
		}
		case CursorMover.DOWN: {
			if (y < 1) {
				this.y++;
			} else {
				return base.MoveNode(CursorMover.DOWN);
			}
			break;
		}
		}
		return null;
	}

	public override void ResetCursor() {
		// Cell (x,y) maps to index x + y*maxColumn; for example x=2, y=1 with maxColumn 6 gives
		// index 8, the ninth child.
		MonoBehaviourInstance<Ingame_Cursor>.inst.Move(this.childList[this.x + this.y * this.maxColumn].position);
	}

	public delegate void PageMover();
}
