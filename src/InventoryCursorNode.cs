/// <summary>
/// Moves the cursor among six inventory slots found under the InventoryRotate object, keeping a
/// focus index from 0 to 5. UP and DOWN only shift that index and stay inside this node, and LEFT
/// leaves through the base links. ResetCursor rotates the inventory to the focused slot and moves
/// the cursor and frame onto it.
/// </summary>
internal class InventoryCursorNode : CursorNode {

	private int currentFocus;

	private UnityEngine.Transform[] inventory = new UnityEngine.Transform[6];

	public InventoryCursorNode(UnityEngine.Transform transform) : base(transform) {

		for (int i = 0; i < this.inventory.Length; ++i) {
			// Slots are looked up by the paths Inven_01 to Inven_06 under InventoryRotate, not
			// under the transform passed to the constructor.
			this.inventory[i] = AcGameObject.FindComponent<UnityEngine.Transform>(MonoBehaviourInstance<InventoryRotate>.inst.transform, "InvenScroll/Inven_0" + (i + 1));
		}

		// Focus starts on index 2, the third slot.
		this.currentFocus = 2;
	}

	public override CursorNode MoveNode(CursorMover mover) {
		switch (mover) {
		case CursorMover.UP: {

			if (currentFocus > 0) {
				this.currentFocus--;
			}

			break;
		}
		case CursorMover.DOWN: {

			if (currentFocus < this.inventory.Length - 1) {
				this.currentFocus++;
			}

			break;
		}
		case CursorMover.LEFT: {
			return base.MoveNode(CursorMover.LEFT);

		}
		} return null;
	}

	public override void MoveFrom(CursorNode node) {
		// On entry, picks the slot with the smallest world x; a tie keeps the lower index. The
		// node moved from is not used.
		var tr = this.inventory[0];
		this.currentFocus = 0;
		for (int i = 1; i < this.inventory.Length; ++i) {
			if (this.inventory[i].position.x < tr.position.x) {
				tr = this.inventory[i];
				currentFocus = i;
			}
		}
	}

	public override void ResetCursor() {
		if (this.currentFocus >= 0) {
			MonoBehaviourInstance<InventoryRotate>.inst.SetInventoryPosition(currentFocus);
			MonoBehaviourInstance<Ingame_Cursor>.inst.Move(this.inventory[currentFocus].position);

			CommandOverlay.Instance.SetInvenFramePosition(this.inventory[currentFocus].position);
			
			// The frame is dimmed to 0.3 alpha while the item popup is open.
			if (Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened()) {
				CommandOverlay.Instance.SetInvenFrameAlpha(0.3f);
			} else {
				CommandOverlay.Instance.SetInvenFrameAlpha(1f);
			}
		}
	}
}
