/*
 * Maps keys to the alive-list panel. A held vertical axis scrolls its "ListScroll" view, and a
 * close key plays a click and shuts the opened panel. CheckState keeps the ALIVE_LIST state only
 * while that panel is open and otherwise returns BASIC.
 */
using UnityEngine;

internal class AliveListStateKeyController : BaseKeyController
{
    private UIScrollView scrollView;
    private float scrollSpeed = 1f;

    public AliveListStateKeyController()
    {
        scrollView = AcGameObject.FindComponent<UIScrollView>(Ingame_Panel<Ingame_AliveList>.inst.transform, "ListScroll");

        DefAction(ArchActionCode.ALIVELIST_SCROLL_VERTICAL, (input) =>
        {
            if (input.isPressed)
            {
                // Runs on every call while the key is held. Returning true lets later handlers
                // still see this input.
                scrollView.Scroll(input.GetAxi() * scrollSpeed);
            }
            return true;
        });

        DefAction(ArchActionCode.ALIVELIST_CLOSE, (input) =>
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                AcSingleton<IngamePanelManager>.Instance.closeOpenedPanel();
                return true;
            }
            // Both branches return true, so closing never stops later handlers from running.
            return true;
        });
    }

    public override void EnterState()
    {

    }
  
    public override IngameState CheckState()
    {
        if (Ingame_Panel<Ingame_AliveList>.inst.IsOpened())
        {
            return IngameState.ALIVE_LIST;
        }

        return IngameState.BASIC;
    }

    public override void ExitState()
    {
    }
}
