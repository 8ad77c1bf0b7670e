/*
 * Handles the corpse loot panel with the shared cursor handlers plus corpse-specific ones. A
 * cancel key closes the panel, releasing the select key takes the selected item, and a close key
 * shuts the panel with a click.
 */
using UnityEngine;

public class CorpseStateKeyController : BaseKeyController
{
    private ICursorController cursorController = new CorpseCursorController();

    public CorpseStateKeyController()
    {
        // Registered before BindCursor, so on key-down it always wins over the shared cancel. It
        // cancels the cursor only if the cursor is visible, but closes the panel either way.
        DefAction(ArchActionCode.CURSOR_CANCEL, (input) =>
        {
            if (input.isKeyDown)
            {
                if (MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible)
                {
                    cursorController.Cancel();
                }

                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();

                return false;
            }
            return true;
        });

        BindCursor(cursorController);

        DefAction(ArchActionCode.CURSOR_SELECT, (input) =>
        {
            // Fires on key-up, which the shared select ignores, and only when a slot is selected
            // (index 0 or more).
            if (input.isKeyUp && Ingame_Panel<Ingame_Corpse>.inst.GetSelectedIndex() >= 0)
            {
                Ingame_Panel<Ingame_Corpse>.inst.GetSelectedItem();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CORPSE_CLOSE, (input) =>
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();

                return false;
            }
            return true;
        });
    }
    
    public override void EnterState()
    {
        if (IsPlayerUsingPad()) cursorController.SetNode("inven1");
    }
    public override IngameState CheckState()
    { 
        if (Ingame_Panel<Ingame_Corpse>.inst.IsOpened())
        {
            return IngameState.CORPSE;
        }
        return IngameState.BASIC;
    }

    public override void ExitState()
    {
        cursorController.Cancel();
    }
}
