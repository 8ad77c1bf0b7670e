/*
 * Drives one sliding tag. Show resets it off to the left at x -500, picks a background by effect
 * kind, sets its text and slides it to x 0 in 0.1 seconds. It then waits 3 seconds and slides to x
 * 500, and only after that is IsShowing cleared. Clear kills running tweens, so a tag reused while
 * visible restarts from the left.
 */
using BlackSurvival.Model;
using DG.Tweening;
using UnityEngine;

public class SimpleEventTag : MonoBehaviour
{
    private UISprite sprite;
    private UILabel label;
    private bool isShowing = false;

    private const string BLUE_SPRITE = "Fx_Event_Gunfire_Background";
    private const string RED_SPRITE = "Fx_Event_Attack_Background";

    void Awake()
    {
        // Requires child objects named "Sprite" and "Label" under this transform.
        sprite = AcGameObject.FindComponent<UISprite>(transform, "Sprite");
        label = AcGameObject.FindComponent<UILabel>(transform, "Label");
    }

    public void Clear()
    {
        if(isShowing)
        {
            isShowing = false;
        }
        // Killing without completing skips pending OnComplete callbacks, so an interrupted tag
        // does not later reset isShowing or start Disappear.
        transform.DOKill(false);
        transform.localPosition = new Vector2(-500, transform.localPosition.y);
    }

    public bool IsShowing
    {
        get { return isShowing; }
    }

    public void Show(FightAddtionalEffect effectType)
    {
        Clear();
        isShowing = true;

        if (effectType == FightAddtionalEffect.HALF_BROKEN
            || effectType == FightAddtionalEffect.COMPLETE_BROKEN)
        {
            // Half and complete break effects use the blue background; every other effect uses the
            // red one.
            sprite.spriteName = BLUE_SPRITE;
        }
        else
        {
            sprite.spriteName = RED_SPRITE;
        }

        label.text = effectType.SimpleTagText();

        transform.DOLocalMoveX(0, 0.1f).SetEase(Ease.OutSine).OnComplete(Disappear);
    }

    private void Disappear()
    {
        // isShowing stays true through the 3-second delay and the slide-out, so the effect UI
        // treats this tag as busy until it has left.
        transform.DOLocalMoveX(500, 0.1f).SetDelay(3).OnComplete(() =>
        {
            isShowing = false;
        });
    }
}
