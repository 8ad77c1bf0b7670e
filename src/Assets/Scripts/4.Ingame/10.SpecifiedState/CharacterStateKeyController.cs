/*
 * Drives the character-info screen: cursor selection and cancel, unequipping the item under the
 * cursor, and a give-up confirmation popup. A private InnerState records whether the popup is up.
 * CheckState moves it to GIVEUP_POPUP when the popup object becomes active, and only the close
 * handler or EnterState sets it back to CHARACTER. The select and cancel handlers here are
 * registered ahead of BindCursor, so they take precedence over its handlers, which test the same
 * condition.
 */
using UnityEngine;

internal class CharacterStateKeyController : BaseKeyController
{
    private InnerState state;
    private string lastNode;

    private ICursorController cursorController = new CharacterCursorController();

    private UIPanel itemPopup = AcGameObject.FindComponent<UIPanel>(Ingame_Panel<Ingame_CharInfo>.inst.transform, "Info");
    /// <summary>
    /// Resolved when the controller is constructed, so PopUpControl must already exist at that
    /// point.
    /// </summary>
    private GameObject popup = PopUpControl.inst.gameObject;

    public CharacterStateKeyController()
    {
        // Unlike the shared cancel, this one also closes the opened panel.
        DefAction(ArchActionCode.CURSOR_CANCEL, (input) =>
        {
            if (input.isKeyDown && MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible)
            {
                cursorController.Cancel();
                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CURSOR_SELECT, (input) =>
        {
            if (input.isKeyDown && MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible)
            {
                // Stores the tag of the current node before Select runs.
                lastNode = cursorController.GetCurrentNodeTag();
                cursorController.Select();

                return false;
            }
            return true;
        });

        BindCursor(cursorController);

        DefAction(ArchActionCode.CHARACTER_SELECT_GIVE_UP, (input) =>
        {
            if(input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_Basic>.inst.OnPopupGiveup();

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CHARACTER_GIVE_UP, (input) =>
        {
            if (input.isKeyDown)
            {
                // Outside the popup the key is still consumed, so nothing after this handler runs
                // for it.
                if (state != InnerState.GIVEUP_POPUP) return false;

                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_Basic>.inst.OnClickGiveUp();
                PopUpControl.inst.ClosePopUp();

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CHARACTER_UNEQUIP, (input) =>
        {
            if (input.isKeyDown)
            {
                if (state == InnerState.CHARACTER)
                {
                    // Slot numbers passed to ReleaseItem are weapon 1, arm 2, trinket 3, head 4,
                    // cloth 5 and leg 6. The first node that matches wins.
                    if (cursorController.CheckNode("weapon"))
                    {
                        Ingame_Panel<Ingame_CharInfo>.inst.ReleaseItem(1);
                    }
                    else if (cursorController.CheckNode("arm"))
                    {
                        Ingame_Panel<Ingame_CharInfo>.inst.ReleaseItem(2);
                    }
                    else if (cursorController.CheckNode("trinket"))
                    {
                        Ingame_Panel<Ingame_CharInfo>.inst.ReleaseItem(3);
                    }
                    else if (cursorController.CheckNode("head"))
                    {
                        Ingame_Panel<Ingame_CharInfo>.inst.ReleaseItem(4);
                    }
                    else if (cursorController.CheckNode("cloth"))
                    {
                        Ingame_Panel<Ingame_CharInfo>.inst.ReleaseItem(5);
                    }
                    else if (cursorController.CheckNode("leg"))
                    {
                        Ingame_Panel<Ingame_CharInfo>.inst.ReleaseItem(6);
                    }
                }

                // The click plays on every key-down, even when no slot matched or the popup is up.
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CHARACTER_CLOSE, (input) =>
        {
            if (input.isKeyDown)
            {
                // While the popup is up, close only dismisses it and returns to the character view
                // with the cursor shown. Otherwise the whole panel closes.
                if (state == InnerState.GIVEUP_POPUP)
                {
                    PopUpControl.inst.ClosePopUp();
                    state = InnerState.CHARACTER;
                    MonoBehaviourInstance<Ingame_Cursor>.inst.Show();
                }
                else
                {
                    AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
                }
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

                return false;
            }
            return true;
        });
    }
    
    public override void EnterState()
    {
        state = InnerState.CHARACTER;

        if (IsPlayerUsingPad())
        {
            cursorController.SetNode("weapon");
            MonoBehaviourInstance<Ingame_Cursor>.inst.Show();
        }

        // Hides the cursor unless the overlay reports that a pad is in use.
        if (!CommandOverlay.Instance.IsUsingPad())
        {
            MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
        }
    }
    public override IngameState CheckState()
    {
        // This runs as a side effect of the state check, so the popup is detected each time
        // CheckState is polled.
        if (popup.activeSelf)
        {
            // Hides the cursor only on the transition into the popup, not on every check.
            if (state != InnerState.GIVEUP_POPUP) MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
            state = InnerState.GIVEUP_POPUP;
        }

        // Priority order is the item popup, then the make-item panel, then character info.
        if (Ingame_Panel<Ingame_ItemPopup>.inst.IsOpened())
        {
            return IngameState.ITEMPOPUP;
        }

        if (Ingame_Panel<Ingame_MakeItem>.inst.IsOpened())
        {
            return IngameState.MAKE_ITEM;
        }

        if (Ingame_Panel<Ingame_CharInfo>.inst.IsOpened())
        {
            return IngameState.CHARACTER;
        }

        return IngameState.BASIC;
    }

    public override void ExitState()
    {
        // Leaving the state cancels any cursor selection.
        cursorController.Cancel();
    }

    private enum InnerState
    {
        CHARACTER, GIVEUP_POPUP
    }
}
