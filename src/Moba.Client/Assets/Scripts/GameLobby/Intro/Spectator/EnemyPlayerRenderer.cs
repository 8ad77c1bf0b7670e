/*
 * Enemy-side PlayerRenderer for spectator playback. Play records the animation name, the attack
 * flag and the end callback. It then asks the skin renderer to resolve the clip and plays the
 * resolved name on the animator. The overload with a monster flag and code also plays a sound.
 * SetName shows a name on the action UI found in Awake.
 */
using System;
using BlackSurvival.Spectator;
using UnityEngine;
using BlackSurvival.Spectator.Enum;

public class EnemyPlayerRenderer : PlayerRenderer
{
    public GameObject Target;

    private void Awake()
    {
        this.actionUI = AcGameObject.FindComponent<EnemyPlayerActionUI>(transform, "ActionPanel");
    }

    public override void Play(bool isMonster, long code, string anim, System.Action callback = null)
    {
        isAttack = anim == "Attack";
        _endCallback = callback;
        _aniName = anim;
        skinRenderer.SpectatorMode_Play(false, anim, (name) =>
        {
            animator.Play(name);
        });
        PlaySound(isMonster, code, anim);
    }

    public override void Play(string anim, System.Action callback = null)
    {
        isAttack = anim == "Attack";
        _endCallback = callback;
        _aniName = anim;
        skinRenderer.SpectatorMode_Play(false, anim, (name) =>
        {
            animator.Play(name);
        });
    }

    public override void SetTrigger(Trigger trigger)
    {
        if (trigger == Trigger.TARGET_COUNTER)
        {
            // A counter trigger sets the "me" parameter true and every other parameter false.
            foreach (var paramter in animator.parameters)
            {
                if (paramter.name == "me")
                    animator.SetBool(paramter.name, true);
                else
                    animator.SetBool(paramter.name, false);
            }
        }
        else
        {
            base.SetTrigger(trigger);
        }
    }

    public void SetName(string name)
    {
        var ui = (EnemyPlayerActionUI)actionUI;
        ui.nameWidget.alpha = 1;
        ui.nameLabel.text = name;
    }
}
