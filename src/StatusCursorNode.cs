/// <summary>
/// Moves the cursor among the status icons of the StatusIconGrid, treated as rows of three where
/// index + 3 is the row above. The icon list is reread on every call, and ResetCursor clamps focus
/// to the current count before moving the cursor. With no icons, every move goes straight to the
/// base links.
/// </summary>
public class StatusCursorNode : CursorNode {

	private StatusIconGrid grid;
	private int currentFocus;

	public StatusCursorNode(UnityEngine.Transform transform) : base(transform) {
		this.grid = AcGameObject.FindComponent<StatusIconGrid>(MonoBehaviourInstance<PanelStatusIcon>.inst.transform, "Grid");
	}

	public override void MoveFrom(CursorNode node) {
		var list = this.grid.GetChildList();
		//right
		if (this.GetTransform().position.x < node.GetTransform().position.x) {

			// Entered from the right: focus goes to index 5 if there are six or more icons, else
			// to the last icon of the first row. For example, 2 icons give index 1, and 0 icons
			// give -1, which ResetCursor skips.
			if (list.Count >= 6) this.currentFocus = 5;
			else this.currentFocus = UnityEngine.Mathf.Min(2, list.Count - 1);

		//left
		} else {

			// Entered from the left or from the same x: focus goes to index 3 with four or more
			// icons, else to 0.
			if (list.Count >= 4) this.currentFocus = 3;
			else this.currentFocus = 0;

		}
	}

	public override CursorNode MoveNode(CursorMover mover) {

		var list = this.grid.GetChildList();
		if (list.Count <= 0) {
			return base.MoveNode(mover);
		} else {
			switch (mover) {
			// DOWN steps one row lower; from the lowest row it jumps to the last icon and stays in
			// this node. For example, focus 1 with 5 icons becomes 4.
			case CursorMover.DOWN: {
				if (currentFocus - 3 >= 0 && currentFocus - 3 < list.Count) {
					currentFocus -= 3;
				} else {
					currentFocus = list.Count - 1;
				}
				break;
			}
			case CursorMover.UP: {
				// UP leaves this node when no icon exists one row above.
				if (currentFocus + 3 < list.Count) {
					currentFocus += 3;
				} else {
					return base.MoveNode(CursorMover.UP);
				}
				break;
			}
			case CursorMover.LEFT: {
				if (this.currentFocus % 3 > 0) {
					currentFocus--;
				} else {
					return base.MoveNode(CursorMover.LEFT);
				}
				break;
			}
			case CursorMover.RIGHT: {
				// RIGHT leaves at the third column or when no icon follows the current one.
				if (this.currentFocus % 3 < 2 && this.currentFocus + 1 < list.Count) {
					currentFocus++;
				} else {
					return base.MoveNode(mover);
				}
				break;
			}
			default:
				// Any other mover puts focus on the last icon.
				currentFocus = list.Count - 1;
				break; }
			return null;

		}
	}

	public override void ResetCursor() {
		var list = this.grid.GetChildList();
		currentFocus = UnityEngine.Mathf.Min(currentFocus, list.Count - 1);
		if (currentFocus >= 0) {
			MonoBehaviourInstance<Ingame_Cursor>.inst.Move(list[currentFocus].position);
		}
	}

}
