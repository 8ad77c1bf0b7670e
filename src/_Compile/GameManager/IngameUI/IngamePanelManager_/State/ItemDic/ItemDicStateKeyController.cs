/*
 * Handles keys for the item recipe view, which lives inside the make-item panel under its
 * SearchParent node. The constructor binds the cursor and a close action; EnterState puts a pad
 * player's cursor on the category node, and CheckState tells the recipe view from the plain
 * make-item view by that node's widget alpha.
 */
using UnityEngine;

/// <summary>
/// 物品配方图
/// </summary>
public class ItemDicStateKeyController : BaseKeyController {

    private Transform itemDic;
    private ICursorController cursorController = new ItemDicCursorController();


    public ItemDicStateKeyController() {
        itemDic = AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent");

        BindCursor(cursorController);

        DefAction(ArchActionCode.ITEM_BOOK_CLOSE, input => {
            if (input.isKeyDown) {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
                return false;
            }
            return true;
        });
    }

    public override void EnterState() {
        if (IsPlayerUsingPad()) {
            cursorController.SetNode("category");
        }
    }

    public override IngameState CheckState() {
        if (Ingame_Panel<Ingame_MakeItem>.inst.IsOpened()) {
            // Alpha 0.8 or more means the recipe view: 0.9 gives ITEM_DIC, 0.5 gives MAKE_ITEM,
            // and a missing SearchParent also gives MAKE_ITEM.
            if (itemDic != null && itemDic.gameObject.GetComponent<UIWidget>().alpha >= 0.8f)
                return IngameState.ITEM_DIC;
            return IngameState.MAKE_ITEM;
        }

        return IngameState.BASIC;
    }

    public override void ExitState() {
        cursorController.Cancel();
    }
}
