/*
 * Handles keys for the navigation target panel: cancel closes it, pad players start on the
 * category node, and CheckState keeps NAVIGATOR while the target list object is active.
 */
using UnityEngine;

/// <summary>
/// 选择导航面板
/// </summary>
public class NavigatorStateKeyController : BaseKeyController {
    private ICursorController cursorController = new NavigatorCursorController();

    public NavigatorStateKeyController() : base() {

        //退出导航面板
        DefAction(ArchActionCode.CURSOR_CANCEL, input => {
            // Closes the target panel on every key-down, with no cursor check.
            if (input.isKeyDown) {
                MonoBehaviourInstance<Ingame_TreeNavigator>.inst.CloseTargetSelectPanel();
                return false;
            }
            return true;
        });

        BindCursor(cursorController);
    }

    public override void EnterState() {
        if (IsPlayerUsingPad()) {
            cursorController.SetNode("category");
        }
    }

    public override IngameState CheckState() {
        if (MonoBehaviourInstance<Ingame_TreeNavigator>.inst.targetSelectList.gameObject.activeSelf)
            return IngameState.NAVIGATOR;

        return IngameState.BASIC;
    }

    public override void ExitState() {
        cursorController.Cancel();
    }
}
