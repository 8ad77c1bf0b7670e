/*
 * Drives a character or monster portrait's Animator and the effects tied to it. Play stores the
 * animation name and callback and starts playback through the skin renderer. Update polls until
 * that state completes, runs the callback once, then plays Return. Other methods pass skin, health
 * and grayscale changes to the skin renderer, play sounds for named animations, and show damage
 * through actionUI, followed by a weapon effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using BlackSurvival.Spectator.Enum;
using UnityEngine;

public class PlayerRenderer : MonoBehaviour
{
    public Animator animator;
    public IngameSkinRenderer skinRenderer;
    public ParticleSystem[] fx;

    protected PlayerActionUI actionUI;
    /// <summary>
    /// Update watches an animation only while _aniName is non-empty and _endCallback is set.
    /// </summary>
    protected Action _endCallback;
    protected string _aniName = string.Empty;

    protected bool isAttack;


    private void Update()
    {
        if (_aniName == string.Empty || _endCallback == null)
            return;

        if (animator.GetCurrentAnimatorStateInfo(0).IsName(_aniName))
        {
            // A normalized time of 1 or more means the state finished one full play. The callback
            // is then cleared so it runs only once. The Return animation is played without a
            // callback, so Update does not watch it.
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                _endCallback.Invoke();
                _endCallback = null;
                _aniName = string.Empty;
                Play("Return");
            }
        }
    }

    public void Reset()
    {
        // With no animation pending, nothing happens. Otherwise actionUI resets at once, and the
        // animator plays Reset on the next frame.
        if (_aniName == string.Empty)
            return;

        StartCoroutine(ResetAnimatorCoroutine(animator, _aniName));
        actionUI.Reset();
    }

    private IEnumerator ResetAnimatorCoroutine(Animator ani, string lastPlayName)
    {
        yield return null;
        animator.Play("Reset");
        _aniName = string.Empty;
    }

    public void SetSkin(int skinCode, bool live2d, bool isDead)
    {
        skinRenderer.SetSkin(skinCode, live2d);
            skinRenderer.GrayScale(isDead);
    }

    public void UpdateHealthStatus(float hp, float maxhp)
    {
        // For example, 30/120 gives 0.25. A maxhp of 0 throws no error but gives an infinite or
        // NaN ratio.
        float percent = hp / maxhp;

        skinRenderer.UpdateHealthStatus(percent);
    }

    public void GrayScale(bool isDead)
    {
        skinRenderer.GrayScale(isDead);
    }

    public void SetMonsterSkin(int monsterClass)
    {
        skinRenderer.SetMonsterSkin(monsterClass);
    }

    public virtual void SetTrigger(global::BlackSurvival.Spectator.Enum.Trigger trigger)
    {
        // Every animator parameter is set false except the one named by the trigger's ID for the
        // current render type.
        foreach (var param in animator.parameters)
        {
            if (param.name == (trigger.GetID(skinRenderer.RenderType)))
            {
                animator.SetBool(param.name, true);
            }
            else
            {
                animator.SetBool(param.name, false);
            }
        }
    }

    public virtual void Play(bool isMonster, long code, string anim, Action callback = null)
    {
        // isAttack is true only for the exact name Attack.
        isAttack = anim == "Attack";
        _endCallback = callback;
        _aniName = anim;
        // Playback goes through the skin renderer's callback, but Update still waits on a state
        // named anim.
        skinRenderer.SpectatorMode_Play(true, anim, name => animator.Play(name));
        PlaySound(isMonster, code, anim);
    }

    /// <summary>
    /// This overload is the same as the one above but plays no sound.
    /// </summary>
    public virtual void Play(string anim, Action callback = null)
    {
        isAttack = anim == "Attack";
        _endCallback = callback;
        _aniName = anim;
        skinRenderer.SpectatorMode_Play(true, anim, name => animator.Play(name));
    }

    protected void PlaySound(bool isMonster, long code, string anim)
    {
        if (isMonster)
        {
            // For monsters, code is the monster ID, and 0 plays nothing. For players, code is
            // looked up as a userNum, and an unknown player plays nothing. Only Attack, Damage and
            // Encounter map to sounds.
            int id = (int)code;

            if (code != 0)
            {
                if (anim == "Attack")
                {
                    AcSingleton<AcSoundManager>.Instance.PlayMonsterSound(id,
                        AcE_CHARACTER_SITUATION.ATTACK);
                }
                else if (anim == "Damage")
                {
                    AcSingleton<AcSoundManager>.Instance.PlayMonsterSound(id,
                        AcE_CHARACTER_SITUATION.HIT);
                }
                else if (anim == "Encounter")
                {
                    AcSingleton<AcSoundManager>.Instance.PlayMonsterSound(id,
                        AcE_CHARACTER_SITUATION.MEET);
                }
            }
        }
        else
        {
            var info = Spectator.inst.context.AllPlayer.GetPlayer(code);

            if (info == null)
                return;

            if (anim == "Attack")
            {
                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER,
                    info.characterClass, AcE_CHARACTER_SITUATION.ATTACK,
                    info.voiceName);
            }
            else if (anim == "Damage")
            {
                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER,
                    info.characterClass, AcE_CHARACTER_SITUATION.HIT,
                    info.voiceName);
            }
            else if (anim == "Encounter")
            {
                AcSingleton<AcSoundManager>.Instance.PlayVoice(AcE_VOICE_TYPE.CHARACTER,
                    info.characterClass, AcE_CHARACTER_SITUATION.MEET,
                    info.voiceName);
            }
        }
    }

    public void SetDamage(int damage, bool critical, bool isGuard, AcE_WEAPON_TYPE weaponType, bool ignore)
    {
        // The critical and isGuard arguments swap order here to match PlayerActionUI. Without
        // actionUI, no damage or effect shows. The weapon effect runs from the damage mark's
        // callback unless ignore is set.
        if (actionUI != null)
            actionUI.SetDamage(damage, isGuard, critical, new Action(() =>
            {
                if (ignore)
                    return;

                StartCoroutine(weaponfx(weaponType));
            }));
    }

    private IEnumerator weaponfx(AcE_WEAPON_TYPE weapontype)
    {
        yield return new WaitForSeconds(0.01f);

        // fx indices are blunt 0, bow 1, blade 2, gun 3, default 4, stab 5 and throw 6, so fx
        // needs at least seven entries.
        switch (weapontype)
        {
            case AcE_WEAPON_TYPE.BLUNT:
                fx[0].Play();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WEAPON_BLUNT);
                break;
            case AcE_WEAPON_TYPE.BOW:
                fx[1].Play();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WEAPON_BOW);
                break;
            case AcE_WEAPON_TYPE.BLADE:
                fx[2].Play();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WEAPON_BLADE);
                break;
            case AcE_WEAPON_TYPE.GUN:
                fx[3].Play();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WEAPON_GUN);
                break;
            case AcE_WEAPON_TYPE.STAB:
                fx[5].Play();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WEAPON_PIERCE);
                break;
            case AcE_WEAPON_TYPE.THROW:
                fx[6].Play();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WEAPON_THROW);
                break;
            default:
                fx[4].Play();
                AcSingleton<AcSoundManager>.Instance.PlayFx(AcE_SOUND_FX_TYPE.WEAPON_PUNCH);
                break;
        }
    }
}
