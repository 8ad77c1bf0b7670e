/*
 * Routes each frame's input to handlers that subclasses register per action code. HandleKeys first
 * sends the stick axis as CURSOR_MOVE, then sends each key pressed this frame under its mapped
 * code. When a cursor controller is bound and isJoystick holds for the key, the handler's bool
 * result decides whether that cursor receives the input or is cancelled. Any other input just runs
 * the handler. Subclasses register handlers with DefAction and attach a cursor with BindCursor.
 */
using System.Collections.Generic;
using UnityEngine;

interface IKeyController
{
    void EnterState();
    IngameState CheckState();
    void ExitState();
    void HandleKeys();
}

public abstract partial class BaseKeyController : IKeyController
{
    /// <summary>
    /// Returning true lets a bound cursor also receive the input, and false cancels the cursor
    /// instead. The result is ignored when no cursor is bound or isJoystick is false for the key.
    /// </summary>
    protected delegate bool KeyEventDelegate(ArchInput input);

    private Dictionary<ArchActionCode, KeyEventDelegate> keyActions = new Dictionary<ArchActionCode, KeyEventDelegate>();
    private ICursorController currentJoyController = null;

    private void CallAction(ArchActionCode code, ArchInput input)
    {
        if (keyActions.ContainsKey(code))
        {
            if (currentJoyController != null && isJoystick(input.key))
            {
                KeyEventDelegate action = keyActions[code];
                if (action != null)
                {
                    if (action(input))
                        currentJoyController.KeyEvent(input);
                    else
                        currentJoyController.Cancel();
                }
            }
            else
            {
                keyActions[code](input);
            }
        }
        else
        {
            // NONE is dropped silently, and any other code without a handler is logged as an error
            // naming the code.
            if (code != ArchActionCode.NONE)
            {
                Debug.LogError(code + " 에 대한 액션이 없습니다.");
            }
        }
    }

    protected void DefAction(ArchActionCode code, KeyEventDelegate action)
    {
        // Dictionary.Add throws if the code already has a handler, so each code can be registered
        // only once per controller instance.
        keyActions.Add(code, action);
    }

    protected void BindCursor(ICursorController joyContoller)
    {
        this.currentJoyController = joyContoller;
    }

    protected bool IsPlayerUsingPad()
    {
        return CommandOverlay.Instance.IsUsingPad() && Ingame_Panel<Ingame_Basic>.inst.IsPlayerTurn();
    }

    internal ICursorController GetCurrentCursorController()
    {
        return currentJoyController;
    }

    public virtual void ExitState()
    {
    }

    public virtual void EnterState()
    {
    }

    public abstract IngameState CheckState();

    public void HandleKeys()
    {
        // The axis is dispatched on every call, even with no stick movement, and always before any
        // key-down actions.
        CallAction(ArchActionCode.CURSOR_MOVE, ArchInput.GetAxis());

        List<ArchInput> keyInputs = ArchInput.GetKeyDowns();

        foreach (ArchInput keyInput in keyInputs)
        {
            ArchActionCode actionCode = keyController.getCode(keyInput);
            CallAction(actionCode, keyInput);
        }
    }
}
