/*
 * Gives a tab button a league-item look: selecting shows the selection sprite, turns the
 * background fill blue and expands the Detail child by playing its scale tween forward, while
 * deselecting hides, recolors and collapses it.
 */
using UnityEngine;

public class ArchLeagueTabButton : ArchTabButton
{
    Color LEAGUE_ITEM_UNSELECTED = new Color(0.08235294f, 0.09803922f, 0.12941177f, 1f);
    Color LEAGUE_ITEM_SELECTED = new Color(0.09019608f, 0.13333334f, 0.23137255f, 1f);

    UISprite selection;
    UISprite bgFill;
    TweenScale tweener;

    protected override void Awake()
    {
        Init();

        base.Awake();
    }

    void Init()
    {
        selection = AcGameObject.FindComponent<UISprite>(transform, "Summary/Selection");
        bgFill = AcGameObject.FindComponent<UISprite>(transform, "Summary/Bg/Fill");
        tweener = AcGameObject.FindComponent<TweenScale>(transform, "Detail");
    }

    protected override void SelectEvent()
    {
        selection.alpha = 1;
        bgFill.color = LEAGUE_ITEM_SELECTED;
        // Plays only when Detail is not already fully expanded on y; the reverse guard below
        // treats a y scale at or under 0.02 as already collapsed.
        if (tweener.transform.localScale.y < 1)
        {
            tweener.PlayForward();
        }
    }

    protected override void DeselectEvent()
    {
        selection.alpha = 0;
        bgFill.color = LEAGUE_ITEM_UNSELECTED;
        if (tweener.transform.localScale.y > 0.02)
        {
            tweener.PlayReverse();
        }
    }
}
