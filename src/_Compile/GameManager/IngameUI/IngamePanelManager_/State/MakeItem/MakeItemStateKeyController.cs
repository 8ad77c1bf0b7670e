/*
 * Handles keys for the make-item panel: confirming a craft, going back to target selection, paging
 * or picking from the high-rank item list, and closing. The button colliders are found by field
 * initializers, which run before the constructor body, and the shared cursor controller works on
 * the hiRankList node. CheckState uses the same SearchParent alpha test as the recipe view to hand
 * control to ITEM_DIC once that view shows.
 */
using UnityEngine;

class MakeItemStateKeyController : BaseKeyController {

    private Transform itemDic;
    private ICursorController cursorController = new MakeItemCursorController();

    /// <summary>
    /// Looked up once; ITEM_MAKE_CONFIRM reads its enabled flag on every press.
    /// </summary>
    BoxCollider2D makeBtn = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/CurrentItem/Btn_Make");
    BoxCollider2D rtnBtn = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "MakeParent/Return");

    public MakeItemStateKeyController() : base() {
        itemDic = AcGameObject.FindComponent<Transform>(Ingame_Panel<Ingame_MakeItem>.inst.transform, "SearchParent");

        //确认的操作按钮，即光标选择
        DefAction(ArchActionCode.CURSOR_SELECT, input => {
            if (input.isKeyDown) {
                // A visible cursor selects its current node; a hidden one is placed on hiRankList
                // instead, so that press selects nothing.
                if (MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible) {
                    cursorController.Select();
                } else {
                    cursorController.SetNode("hiRankList");
                }
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                return false;
            }
            return true;
        });

        //取消光标选择
        DefAction(ArchActionCode.CURSOR_CANCEL, input => {
            if (input.isKeyDown) {
                // Cancels a visible cursor, then closes the panel on every key-down.
                if (MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible) {
                    cursorController.Cancel();
                }
                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
                return false;
            }
            return true;
        });

        BindCursor(cursorController);

        //取消装备制作
        DefAction(ArchActionCode.ITEM_MAKE_CLOSE, input => {
            if (input.isKeyDown) {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
                return false;
            }
            return true;
        });

        //确认合成装备
        DefAction(ArchActionCode.ITEM_MAKE_CONFIRM, input => {
            if (input.isKeyDown) {
                // A disabled make button turns the key into a no-op that still returns false.
                if (makeBtn.enabled) {
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                    Ingame_Panel<Ingame_MakeItem>.inst.OnClickMakeSelectItem();
                }
                return false;
            }
            return true;
        });

        //返回物品的配方面板重新选择配方进行合成
        DefAction(ArchActionCode.ITEM_MAKE_BACK_SELECT_GOAL, input => {
            if (input.isKeyDown) {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_MakeItem>.inst.OnClickSelectTarget();
                return false;
            }
            return true;
        });

        //选择装备列表下一组
        DefAction(ArchActionCode.ITEM_MAKE_NEXT_SELECT, input => {
            if (input.isKeyDown) {
                // The first press places the cursor on hiRankList and later presses move it right;
                // ITEM_MAKE_BACK_SELECT below does the same leftward.
                if (cursorController.CheckNode("hiRankList"))
                    cursorController.Move(CursorMover.RIGHT);
                else cursorController.SetNode("hiRankList");
                return false;
            }
            return true;
        });

        //选择装备返回上一组
        DefAction(ArchActionCode.ITEM_MAKE_BACK_SELECT, input => {
            if (input.isKeyDown) {
                if (cursorController.CheckNode("hiRankList"))
                    cursorController.Move(CursorMover.LEFT);
                else cursorController.SetNode("hiRankList");
                return false;
            }
            return true;
        });

        // Select keys 1 to 4 map to indexes 0 to 3 of UpdateHighRankItem.
        DefAction(ArchActionCode.ITEM_MAKE_SELECT_1, input => {
            if (input.isKeyDown) {
                Ingame_Panel<Ingame_MakeItem>.inst.UpdateHighRankItem(0);
                return false;
            }
            return true;
        });
        DefAction(ArchActionCode.ITEM_MAKE_SELECT_2, input => {
            if (input.isKeyDown) {
                Ingame_Panel<Ingame_MakeItem>.inst.UpdateHighRankItem(1);
                return false;
            }
            return true;
        });
        DefAction(ArchActionCode.ITEM_MAKE_SELECT_3, input => {
            if (input.isKeyDown) {
                Ingame_Panel<Ingame_MakeItem>.inst.UpdateHighRankItem(2);
                return false;
            }
            return true;
        });
        DefAction(ArchActionCode.ITEM_MAKE_SELECT_4, input => {
            if (input.isKeyDown) {
                Ingame_Panel<Ingame_MakeItem>.inst.UpdateHighRankItem(3);
                return false;
            }
            return true;
        });
    }

    public override void EnterState() {
        //进入制作界面后，不再显示鼠标
        if (IsPlayerUsingPad()) {
            cursorController.SetNode("hiRankList");
        }

        // The cursor is hidden whenever CommandOverlay reports no pad, a check made apart from
        // IsPlayerUsingPad above.
        if (!CommandOverlay.Instance.IsUsingPad()) {
            MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
        }

    }

    /// <summary>
    /// Alpha 0.8 or more on SearchParent's widget means the recipe view is up: 0.8 gives ITEM_DIC,
    /// 0.7 gives MAKE_ITEM, and a closed panel gives BASIC.
    /// </summary>
    public override IngameState CheckState() {
        if (Ingame_Panel<Ingame_MakeItem>.inst.IsOpened()) {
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
