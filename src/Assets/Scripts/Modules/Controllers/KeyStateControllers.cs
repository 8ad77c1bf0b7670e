/*
 * Per-state input controllers for in-game panels, each mapping action codes to handlers and
 * reporting through CheckState which IngameState should be active. Most handlers act only on the
 * key-down edge and return false, which cancels a bound cursor for pad input; otherwise they
 * return true so the input passes on to the cursor. The remember-box controller binds a cursor and
 * finds its four box colliders once at construction. The rest controller registers its handlers in
 * EnterState. The result controller keeps an inner state, refreshed by CheckState, that decides
 * what confirm and close do.
 */
using BlackSurvival.Model;
using UnityEngine;

class RememberStateKeyController : BaseKeyController
{
    /// <summary>
    /// Colliders of the four remember boxes; each select key works only while its box's collider is
    /// enabled.
    /// </summary>
    private BoxCollider2D box1, box2, box3, box4;
    private ICursorController cursorController = new RememberCursorController();

    public RememberStateKeyController()
    {
        // Hides the cursor if it is shown and closes the open panel; returning false also cancels
        // the bound cursor when the input came from the pad.
        DefAction(ArchActionCode.CURSOR_CANCEL, delegate(ArchInput input)
        {
            if (input.isKeyDown)
            {
                if(MonoBehaviourInstance<Ingame_Cursor>.inst.isVisible)
                {
                    cursorController.Cancel();
                }
                IngamePanelManager.Instance.closeOpenedPanel();
                return false;
            }
            return true;
        });

        // From here on, pad input to any handler of this controller is also passed to this cursor
        // controller, according to the handler's result.
        BindCursor(cursorController);

        DefAction(ArchActionCode.REMEMBER_BOX_CLOSE, delegate(ArchInput input)
        {
            if (input.isKeyDown)
            {
                IngamePanelManager.Instance.closeOpenedPanel();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                return false;
            }
            return true;
        });

        // The colliders are looked up once here, so the remember-box panel must already exist when
        // this controller is built; selects 1 to 4 pass slot indices 0 to 3 to RememberSearch and
        // then close the panel.
        box1 = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_RememberBox>.inst.transform, "Remember_Box_Grid/Box_01/BG");
        DefAction(ArchActionCode.REMEMBER_BOX_SELECT_1, delegate(ArchInput input)
        {
            if (input.isKeyDown && box1.enabled)
            {
                if (MonoBehaviourInstance<CastingUI>.inst.IsOpened() == true)
                {
                    MonoBehaviourInstance<CastingUI>.inst.OnEnd();
                }
                Ingame_Panel<Ingame_RememberBox>.inst.RememberSearch(0);
                Ingame_Panel<Ingame_RememberBox>.inst.close();
                return false;
            }
            return true;
        });

        box2 = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_RememberBox>.inst.transform, "Remember_Box_Grid/Box_02/BG");
        DefAction(ArchActionCode.REMEMBER_BOX_SELECT_2, delegate(ArchInput input)
        {
            if (input.isKeyDown && box2.enabled)
            {
                if (MonoBehaviourInstance<CastingUI>.inst.IsOpened() == true)
                {
                    MonoBehaviourInstance<CastingUI>.inst.OnEnd();
                }
                Ingame_Panel<Ingame_RememberBox>.inst.RememberSearch(1);
                Ingame_Panel<Ingame_RememberBox>.inst.close();
                return false;
            }
            return true;
        });

        box3 = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_RememberBox>.inst.transform, "Remember_Box_Grid/Box_03/BG");
        DefAction(ArchActionCode.REMEMBER_BOX_SELECT_3, delegate(ArchInput input)
        {
            if (input.isKeyDown && box3.enabled)
            {
                if (MonoBehaviourInstance<CastingUI>.inst.IsOpened() == true)
                {
                    MonoBehaviourInstance<CastingUI>.inst.OnEnd();
                }
                Ingame_Panel<Ingame_RememberBox>.inst.RememberSearch(2);
                Ingame_Panel<Ingame_RememberBox>.inst.close();
                return false;
            }
            return true;
        });

        box4 = AcGameObject.FindComponent<BoxCollider2D>(Ingame_Panel<Ingame_RememberBox>.inst.transform, "Remember_Box_Grid/Box_04/BG");
        DefAction(ArchActionCode.REMEMBER_BOX_SELECT_4, delegate(ArchInput input)
        {
            if (input.isKeyDown && box4.enabled)
            {
                if (MonoBehaviourInstance<CastingUI>.inst.IsOpened() == true)
                {
                    MonoBehaviourInstance<CastingUI>.inst.OnEnd();
                }
                Ingame_Panel<Ingame_RememberBox>.inst.RememberSearch(3);
                Ingame_Panel<Ingame_RememberBox>.inst.close();
                return false;
            }
            return true;
        });
    }

    public override void EnterState()
    {
        // The cursor starts on the node tagged box1 only for pad users on their turn, and players
        // not using the pad get the cursor hidden.
        if (IsPlayerUsingPad())
        {
            cursorController.SetNode("box1");
        }
        if (!CommandOverlay.Instance.IsUsingPad())
        {
            MonoBehaviourInstance<Ingame_Cursor>.inst.Hide();
        }
    }

    public override IngameState CheckState()
    {
        // Stays in the remember-box state while its panel is open and falls back to BASIC once it
        // closes.
        if(Ingame_Panel<Ingame_RememberBox>.inst.IsOpened() == true)
        {
            return IngameState.REMAMBER_BOX;
        }
        return IngameState.BASIC;
    }

    public override void ExitState()
    {
        cursorController.Cancel();
    }
}
class RestStateKeyController : BaseKeyController
{
    /// <summary>
    /// Handlers are registered when the state is entered rather than at construction, and no cursor
    /// is bound, so each handler simply runs on its input.
    /// </summary>
    public override void EnterState()
    {
        DefAction(ArchActionCode.REST_CLOSE, delegate(ArchInput input)
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                IngamePanelManager.Instance.closeOpenedPanel();
                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.REST_SELECT_SLEEP, delegate(ArchInput input)
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                // Sleep, recovery and first aid start a rest with casting types ST_CURE, HP_CURE
                // and BANDAGE respectively, each after the weak button sound.
                Ingame_Panel<Ingame_Rest>.inst.StartRest(CastingType.ST_CURE);
                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.REST_SELECT_RECOVERY, delegate(ArchInput input)
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_Rest>.inst.StartRest(CastingType.HP_CURE);
                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.REST_SELECT_FIRST_AID, delegate(ArchInput input)
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<Ingame_Rest>.inst.StartRest(CastingType.BANDAGE);
                return false;
            }
            return true;
        });
    }

    public override IngameState CheckState()
    {
        if (Ingame_Panel<Ingame_Rest>.inst.IsOpened() == true)
        {
            return IngameState.REST;
        }
        return IngameState.BASIC;
    }

    public override void ExitState()
    {
    }
}
public class ResultStateKeyController : BaseKeyController
{
    /// <summary>
    /// RESULT while only the result panel is up and EXIT while the popup is active; the value is
    /// set by CheckState.
    /// </summary>
    private enum InnerState
    {
        RESULT,
        EXIT
    }
    /// <summary>
    /// These initializers read the popup and result panel singletons, so those must exist before
    /// this controller is constructed.
    /// </summary>
    private GameObject popup = PopUpControl.inst.gameObject;
    private UIPanel gameResult = Ingame_Panel<Ingame_Result>.inst.GetComponent<UIPanel>();
    private UIPanel gameResultPlayer = Ingame_Panel<Ingame_Result_Players>.inst.GetComponent<UIPanel>();

    private GameObject resultButton;
    private UIPanel overlayPanel;

    private InnerState state;
    private UIScrollBar scrollBar;

    /// <summary>
    /// Scrolling is ignored while fewer than this many field characters are listed.
    /// </summary>
    private const int limitScrollCount = 5;
    private float scrollSpeed = 1f;

    public ResultStateKeyController()
    {
        scrollBar = AcGameObject.FindComponent<UIScrollBar>(gameResultPlayer.transform, "Scrollbar");
        resultButton = gameResult.transform.Find("Panel/btn_end").gameObject;
        overlayPanel = CommandOverlay.Instance.GetPanel("OverlayResultPanel");

        DefAction(ArchActionCode.ALIVELIST_SCROLL_VERTICAL, delegate (ArchInput input)
        {
            // Applied on every handled input while the axis is held: with speed 1 and an axis of
            // -0.3, the bar value drops by 0.3 each time.
            if(input.isPressed)
            {
                if (Ingame_Panel<Ingame_Result_Players>.inst.FieldCharacterCount < limitScrollCount)
                    return true;
                scrollBar.value += input.GetAxi() * scrollSpeed;
            }
            return true;
        });

        DefAction(ArchActionCode.RESULT_CONFIRM, delegate (ArchInput input)
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                // Confirm follows the inner state from the latest CheckState call: it runs the
                // back-key action on the result screen and presses the left popup button on the
                // exit popup.
                if (state == InnerState.RESULT)
                {
                    Ingame_Panel<Ingame_Result>.inst.OnClickBackKey();
                }
                else
                {
                    Ingame_Panel<Ingame_Result>.inst.OnClickLeft();
                }
                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.RESULT_CLOSE, delegate (ArchInput input)
        {
            if (input.isKeyDown)
            {
                // Close only acts on the exit popup; on the result screen the key still returns
                // false and does nothing else.
                if(state == InnerState.EXIT)
                {
                    AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                    PopUpControl.inst.ClosePopUp();
                }
                return false;
            }
            return true;
        });

        DefAction(ArchActionCode.RESULT_VIEW, delegate (ArchInput input)
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                // Opens the player list and then its detail view.
                Ingame_Panel<Ingame_Result>.inst.OnOpenPlayers();
                Ingame_Panel<Ingame_Result_Players>.inst.OnClickDetail();
                return false;
            }
            return true;
        });
    }

    public override IngameState CheckState()
    {
        // The overlay is visible only while the end button is active, and the inner state is
        // recomputed from the popup on each call; this controller never reports a state other than
        // RESULT.
        overlayPanel.alpha = resultButton.activeSelf ? 1 : 0;
        if (popup.activeSelf)
        {
            state = InnerState.EXIT;
        }
        else
        {
            state = InnerState.RESULT;
        }
        return IngameState.RESULT;
    }
}
