/*
 * Plays skill-related sound effects, with one FMOD event instance slot for each kind of effect so
 * that each kind can be stopped on its own. PlaySkillSound routes by effect type to a private
 * player, which builds an event path from the skill id or item code and then creates and starts
 * the instance through the base class. StopSkillSound routes the same types to the matching slot.
 * Most of the private players stop their slot's previous instance before replacing it.
 */
using System;
using FMOD.Studio;
using UnityEngine;


public class AcSoundSkillEffect : AcSoundBase
{
    /// <summary>
    /// Each slot holds the latest instance of its kind and starts as a default instance until the
    /// first play.
    /// </summary>
    private EventInstance _damageSkill = new EventInstance();
    private EventInstance _startCastingSkill = new EventInstance();
    private EventInstance _endCastingSkill = new EventInstance();
    private EventInstance _specialtySkill = new EventInstance();
    private EventInstance _selfEffect = new EventInstance();
    private EventInstance _statusEffect = new EventInstance();
    private EventInstance _itemEffect =  new EventInstance();
    private EventInstance _fieldEffect = new EventInstance();
    private EventInstance _standaloneEffect = new EventInstance();
    private EventInstance _durationEffect = new EventInstance();

    public AcSoundSkillEffect(AcSoundManager soundManager, float volume) : base (soundManager, volume)
    {

    }

    public void PlaySkillSound(AcE_SKILL_EFFECT_TYPE skillEffectType, int skillId, int optionType = 0)
    {
        // Effect types not listed here play nothing.
        switch(skillEffectType)
        {
            case AcE_SKILL_EFFECT_TYPE.DAMAGE:
            {
                PlaySkillDamage(skillId);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.CASTING_START:
            {
                PlayCastingSkill(skillId,true);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.CASTING_END:
            {
                PlayCastingSkill(skillId,false);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.SPECIALTY:
            {
                PlaySpecialtySound(skillId, optionType);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.SELF_EFFECT:
            {
                PlaySelfEffect(skillId);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.STATUS_EFFECT:
            {
                PlayStatusEffect(skillId);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.ITEM_EFFECT:
            {
                // ITEM_EFFECT uses optionType as the item code and ignores skillId.
                PlayItemEffect(optionType);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.FIELD_EFFECT:
            {
                PlayFieldEffect(skillId);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.DURATION_EFFECT_START:
            {
                PlayDurationEffect(skillId,true);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.DURATION_EFFECT_END:
            {
                PlayDurationEffect(skillId,false);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.STANDALONE_EFFECT:
            {
                PlayStandaloneEffect(skillId, optionType);
                break;
            }
        }
    }

    public void StopSkillSound(AcE_SKILL_EFFECT_TYPE skillEffectType, STOP_MODE stopMode = STOP_MODE.IMMEDIATE)
    {
        switch(skillEffectType)
        {
            case AcE_SKILL_EFFECT_TYPE.DAMAGE:
            {
                StopSound(_damageSkill, stopMode);
                break;
            }
            // CASTING_START and CASTING_END each stop only their own slot, while PlayCastingSkill
            // fades out both slots.
            case AcE_SKILL_EFFECT_TYPE.CASTING_START:
            {
                StopSound(_startCastingSkill, stopMode);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.CASTING_END:
            {
                StopSound(_endCastingSkill, stopMode);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.SPECIALTY:
            {
                StopSound(_specialtySkill, stopMode);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.SELF_EFFECT:
            {
                StopSound(_selfEffect, stopMode);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.STATUS_EFFECT:
            {
                StopSound(_statusEffect, stopMode);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.ITEM_EFFECT:
            {
                StopSound(_itemEffect, stopMode);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.FIELD_EFFECT:
            {
                StopSound(_fieldEffect, stopMode);
                break;
            }
            // The start and end of a duration effect share _durationEffect, so either type stops
            // whichever of the two is playing.
            case AcE_SKILL_EFFECT_TYPE.DURATION_EFFECT_END:
            case AcE_SKILL_EFFECT_TYPE.DURATION_EFFECT_START:
            {
                StopSound(_durationEffect, stopMode);
                break;
            }
            case AcE_SKILL_EFFECT_TYPE.STANDALONE_EFFECT:
            {
                StopSound(_standaloneEffect, stopMode);
                break;
            }
        }
    }

    private void PlaySkillDamage(int skillId)
    {
        // The previous damage sound is cut immediately. The path is the same as the casting-end
        // event: skill 1203 gives event:/SFX/CastingSkill/Skill_1203. The 1 is passed to PlaySound
        // as its integer argument.
        StopSound(_damageSkill, STOP_MODE.IMMEDIATE);
        _damageSkill = CreateInstance(String.Format("event:/SFX/CastingSkill/Skill_{0}",skillId));
        PlaySound(_damageSkill, 1, false);
    }

    private void PlayCastingSkill(int skillId, bool isStart)
    {
        // Both casting slots fade out first, so starting a cast ends any earlier end sound and the
        // reverse. The start event adds the _Start suffix, so skill 1203 gives
        // event:/SFX/CastingSkill/Skill_1203_Start.
        StopSound(_startCastingSkill, STOP_MODE.ALLOWFADEOUT);
        StopSound(_endCastingSkill, STOP_MODE.ALLOWFADEOUT);
        if(isStart.Equals(true))
        {
            _startCastingSkill = CreateInstance(String.Format("event:/SFX/CastingSkill/Skill_{0}_Start",skillId));
            PlaySound(_startCastingSkill, false);
        }
        else
        {
            _endCastingSkill = CreateInstance(String.Format("event:/SFX/CastingSkill/Skill_{0}",skillId));
            PlaySound(_endCastingSkill, false);
        }
    }

    private void PlaySpecialtySound(int skillId, int optionType = 0)
    {
        // Uses the same event:/SFX/Skill_{id} path as status effects.
        _specialtySkill = CreateInstance(String.Format("event:/SFX/Skill_{0}", skillId));
        // A non-zero optionType is passed shifted down by one (1 passes 0, 3 passes 2). A value of
        // 0 uses the PlaySound overload that takes no integer argument.
        if (optionType != default(int))
        {
            PlaySound(_specialtySkill, optionType - 1, false);
            return;
        }
        PlaySound(_specialtySkill, false);
    }

    private void PlayStatusEffect(int skillId)
    {
        _statusEffect = CreateInstance(String.Format("event:/SFX/Skill_{0}",skillId));
        PlaySound(_statusEffect,false);
    }

    private void PlaySelfEffect(int skillId)
    {
        // Uses the same _Start event as a casting start but keeps it in its own slot, so the
        // casting stops do not touch it.
        _selfEffect = CreateInstance(String.Format("event:/SFX/CastingSkill/Skill_{0}_Start",skillId));
        PlaySound(_selfEffect, false);
    }

    private void PlayItemEffect(int itemCode)
    {
        StopSound(_itemEffect, STOP_MODE.ALLOWFADEOUT);
        _itemEffect = CreateInstance(String.Format("event:/SFX/ItemEffect/Item_{0}",itemCode));
        PlaySound(_itemEffect, false);
    }

    private void PlayFieldEffect(int skillId)
    {
        StopSound(_fieldEffect, STOP_MODE.ALLOWFADEOUT);
        _fieldEffect = CreateInstance(String.Format("event:/SFX/FieldStatusEffect/FieldEffect_{0}", skillId));
        PlaySound(_fieldEffect, false);
    }

    private void PlayDurationEffect(int skillId, bool isStart)
    {
        StopSound(_durationEffect, STOP_MODE.ALLOWFADEOUT);
        // isStart selects the Start or End event under the skill's folder; skill 1203 gives
        // event:/SFX/SkillDurationEffect/Skill_1203/Start.
        if(isStart)
        {
            _durationEffect = CreateInstance(String.Format("event:/SFX/SkillDurationEffect/Skill_{0}/Start", skillId));
        }
        else
        {
            _durationEffect = CreateInstance(String.Format("event:/SFX/SkillDurationEffect/Skill_{0}/End", skillId));
        }
        PlaySound(_durationEffect, false);
    }

    private void PlayStandaloneEffect(int skillId, int optionType = 0)
    {
        // Calls the base StopSound without a mode argument. Example: skill 1203 with optionType 2
        // gives event:/SFX/StandaloneEffect/Skill_1203/Effect_2.
        StopSound(_standaloneEffect);
        _standaloneEffect = CreateInstance(String.Format("event:/SFX/StandaloneEffect/Skill_{0}/Effect_{1}", skillId, optionType));
        PlaySound(_standaloneEffect, false);
    }

    public override void StopAllSound()
    {
        // Runs the base stop first, then stops each listed slot using the base default mode.
        base.StopAllSound();

        StopSound(_selfEffect);
        StopSound(_startCastingSkill);
        StopSound(_endCastingSkill);
        StopSound(_statusEffect);
        StopSound(_itemEffect);
        StopSound(_fieldEffect);
        StopSound(_durationEffect);
        StopSound(_standaloneEffect);
    }
}
