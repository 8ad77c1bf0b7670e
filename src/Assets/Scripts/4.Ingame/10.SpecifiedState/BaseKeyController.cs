/*
 * Defines the contract for per-state input controllers, plus a base class that keeps action
 * handlers in registration order and runs them each time ProcessInput is called. Each handler
 * receives the current input for its action from ArchInputManager. Returning false consumes the
 * input and stops the remaining handlers; returning true passes control to the next one.
 * Subclasses register handlers in their constructors through DefAction, and BindCursor adds a
 * shared set of cursor handlers. The order of these calls decides which handler wins when two
 * react to the same input.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IKeyController
{
    void ProcessInput();
    void Release();
    void EnterState();
    void ExitState();
    IngameState CheckState();
}

public abstract class BaseKeyController : IKeyController
{
    public abstract IngameState CheckState();
    public virtual void EnterState() { }
    public virtual void ExitState() { }
    public virtual void Release() { }

    private struct ActionEventSet
    {
        public ArchActionCode action;
        public KeyEventDelegate keyEvent;

        public ActionEventSet(ArchActionCode action, KeyEventDelegate keyEvent)
        {
            this.action = action;
            this.keyEvent = keyEvent;
        }
    }

    private List<ActionEventSet> eventContainer = new List<ActionEventSet>();

    protected delegate bool KeyEventDelegate(ArchInput input);

    protected void DefAction(ArchActionCode action, KeyEventDelegate callback)
    {
        // Null callbacks are dropped silently. Several handlers for the same action are all kept,
        // and each runs in turn.
        if (callback == null) return;

        eventContainer.Add(new ActionEventSet(action, callback));
    }

    public void ProcessInput()
    {
        // Count is read once, so handlers added during this pass do not run until the next call.
        int count = eventContainer.Count;

        for (int i = 0; i < count; ++i)
        {
            try
            {
                var result = eventContainer[i].keyEvent(SingletonMonoBehaviour<ArchInputManager>.Instance.GetInput(eventContainer[i].action));

                // A false result ends the pass. For example, with handlers A, B and C, if B
                // returns false then C is not called.
                if (!result) break;
            }
            catch (System.Exception e)
            {
                // A throwing handler is logged, and the loop moves on to the next handler as if it
                // had returned true.
                AcLogger.LogError("[ProcessInput : {0} ] {1}\n{2}", eventContainer[i].action, e.Message, e.StackTrace);
            }
        }
    }

    protected void BindCursor(ICursorController cursorController)
    {
        DefAction(ArchActionCode.CURSOR_SELECT, (input) =>
        {
            if (input.isKeyDown && MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible)
            {
                cursorController.Select();

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CURSOR_CANCEL, (input) =>
        {
            if (input.isKeyDown && MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible)
            {
                cursorController.Cancel();
                CommandOverlay.Instance.SetInvenFrameAlpha(0.3f);
                
                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CURSOR_UP, (input) =>
        {
            if (input.isKeyDown)
            {
                cursorController.Move(CursorMover.UP);

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CURSOR_DOWN, (input) =>
        {
            if (input.isKeyDown)
            {
                cursorController.Move(CursorMover.DOWN);

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CURSOR_RIGHT, (input) =>
        {
            if (input.isKeyDown)
            {
                cursorController.Move(CursorMover.RIGHT);

                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.CURSOR_LEFT, (input) =>
        {
            if (input.isKeyDown)
            {
                cursorController.Move(CursorMover.LEFT);
                
                return false;
            }
            return true;
        });
    }

    public bool IsPlayerUsingPad()
    {
        return false;
    }
}
