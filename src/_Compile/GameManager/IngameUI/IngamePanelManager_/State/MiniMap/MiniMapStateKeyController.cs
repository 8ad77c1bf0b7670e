/*
 * Handles keys for the minimap: the stick or direction keys move the cursor across map nodes, and
 * cancel or close shuts the panel. EnterState puts the cursor on the node tagged with the map code
 * of the player's current field and sets the preAxiPressed latch, so direction input is ignored
 * until every direction has been released once.
 */
using System;
using UnityEngine;

class MiniMapStateKeyController : BaseKeyController {
    /// <summary>
    /// Latch set after each move and on entry, cleared only when both axes are released, giving one
    /// cursor step per push.
    /// </summary>
    private bool preAxiPressed;
    private String currentFieldTag;
    private ICursorController cursorController = new MiniMapCursorController();

    public MiniMapStateKeyController() : base() {
        //根据水平方向和垂直方向上的按键确定光标移动的方向
        DefAction(ArchActionCode.MINI_MAP_HORIZONTAL, inputH => {
            // Vertical input is read inside the horizontal handler so both axes form one 2D
            // vector.
            ArchInput inputV = SingletonMonoBehaviour<ArchInputManager>.Instance.GetInput(ArchActionCode.MINI_MAP_VERTICAL);

            if (!preAxiPressed) {  // 上个方向值判定
                // 初始或长按
                if (inputH.isPressed || inputV.isPressed) {  // 单个方向可以进入
                    Vector2 axi = new Vector2(inputH.GetAxi(), inputV.GetAxi());
                    // Dead zone: horizontal 0.2 and vertical 0.1 give about 0.22, below 0.3, so
                    // nothing moves; 0.5 and 0 give 0.5 and move the cursor once.
                    if (axi.magnitude < 0.3f) {
                        return true;
                    }
                    preAxiPressed = true;  // 退出后，等待全部松开才可重新触发
                    cursorController.Move(axi);  // 光标事件
                    return false;
                }
            }

            if (!inputH.isPressed && !inputV.isPressed) {
                // 恢复初始状态
                preAxiPressed = false;
            }

            return true;
        });

        //取消光标
        DefAction(ArchActionCode.CURSOR_CANCEL, input => {
            if (input.isKeyDown) {
                // With the cursor hidden, the key returns false and the panel stays open.
                if (MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible) {
                    cursorController.SetNode(currentFieldTag);
                    MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
                    AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
                }
                return false;
            }
            return true;
        });

        BindCursor(cursorController);

        //隐藏小地图
        DefAction(ArchActionCode.MINI_MAP_CLOSE, input => {
            if (input.isKeyDown) {
                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
                return false;
            }
            return true;
        });
    }

    public override void EnterState() {
        //将光标置入当前地图
        int fieldType = Ingame.inst.player.currentFieldType;
        var field = GameDB.fieldType.Find(fieldType);
        currentFieldTag = field.MapCode;
        cursorController.SetNode(currentFieldTag);

        preAxiPressed = true; // 默认阻断

        if (!CommandOverlay.Instance.IsUsingPad()) {
            MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
        }
    }

    public override IngameState CheckState() {
        if (Ingame_Panel<Ingame_MiniMap>.inst.IsOpened())
            return IngameState.MINI_MAP;
        return IngameState.BASIC;
    }

    public override void ExitState() {
        cursorController.Cancel();
    }

}
