/*
 * Watches the win and lose screens to drive an overlay, and binds a confirm key that ends the game
 * through the game-over effect. CheckState shows the overlay panel while either end button is
 * active and hides the opposite result label. It reports RESULT once the result panel's alpha
 * exceeds 0.1, otherwise GAME_OVER.
 */
using UnityEngine;

internal class GameOverStateKeyController : BaseKeyController
{
    GameObject buttonWin;
    GameObject buttonLose;
    GameObject labelWin;
    GameObject labelLose;
    
    UIPanel panel;
    UIPanel gameResult = Ingame_Panel<Ingame_Result>.inst.GetComponent<UIPanel>();

    public GameOverStateKeyController() 
    {
        buttonWin = Ingame_Panel<GameWinEffect>.inst.transform.Find("GameWin/btn_off").gameObject;
        // Both buttons use the same child path, each under its own effect panel.
        buttonLose = Ingame_Panel<GameOverEffect>.inst.transform.Find("GameWin/btn_off").gameObject;
        labelWin = CommandOverlay.Instance.GetLabel("result_win").gameObject;
        labelLose = CommandOverlay.Instance.GetLabel("result_lose").gameObject;
        panel = CommandOverlay.Instance.GetPanel("OverlayWinLosePanel");

        DefAction(ArchActionCode.GAMEOVER_CONFIRM, (input) =>
        {
            if (input.isKeyDown)
            {
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.UI_BTN_WEAK);
                Ingame_Panel<GameOverEffect>.inst.OnClickEnd();

                return false;
            }
            return true;
        });
    }

    public override IngameState CheckState()
    {
        if (buttonWin.activeSelf || buttonLose.activeSelf)
        {
            panel.alpha = 1;

            if (buttonWin.activeSelf)
            {
                // Labels are only turned off here and never turned back on.
                labelLose.SetActive(false);
            }

            if (buttonLose.activeSelf)
            {
                labelWin.SetActive(false);
            }
        }
        else { panel.alpha = 0; }

        // Any alpha above 0.1, for example 0.5 partway through a fade-in, already counts as the
        // result screen.
        if (0.1f < gameResult.alpha)
        {
            return IngameState.RESULT;
        }
        return IngameState.GAME_OVER;        
    }
}
