/*
 * Reset hides the enemy name, and EnemyPlayerRenderer.SetName shows it again.
 */
using BlackSurvival.Spectator;
using UnityEngine;

public class EnemyPlayerActionUI : PlayerActionUI
{
    public UIWidget nameWidget;
    public UILabel nameLabel;

    public override void Reset()
    {
        base.Reset();
        nameWidget.alpha = 0;
    }
}
