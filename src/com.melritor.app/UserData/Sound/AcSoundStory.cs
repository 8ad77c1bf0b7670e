/*
 * Plays story scene audio through two slots, one for talk lines and one for effects, and can
 * report a sound's length from a duration user property on its FMOD event. Both public entry
 * points check that the sound core is initialised and that a sound code and a type are present.
 * The duration query starts the sound as well, so calling both the query and the play method
 * restarts that sound.
 */
using System;
using FMOD.Studio;
using UnityEngine;

public class AcSoundStory : AcSoundBase
{
    /// <summary>
    /// Returned whenever the duration cannot be read or the input is rejected.
    /// </summary>
    private const float DEFAULT_DURATION = 5f;
    /// <summary>
    /// Name of the float user property read from the event description.
    /// </summary>
    private const string DURATION_TEXT = "duration";

    private EventInstance _talk = new EventInstance();
    private EventInstance _effect = new EventInstance();

    public AcSoundStory(AcSoundManager soundManager, float volume) : base(soundManager, volume)
    {

    }

    public void PlayStorySound(string storyCode, string soundCode, AcE_StorySoundType soundType, bool isSkipTalk)
    {
        if (soundManager.IsInit() == false)
        {
            AcLogger.LogError("[AcSoundStory.PlayStorySound] soundManager init Failed");
            return;
        }

        if(String.IsNullOrEmpty(soundCode) || soundType.Equals(AcE_StorySoundType.NONE))
        {
            AcLogger.LogError("[AcSoundStory.PlayStorySound] soundCode is Null or Empty. OR soundType is default");           
            return;
        }

        switch(soundType)
        {
            case AcE_StorySoundType.TALK:
            {
                PlayTalk(storyCode, soundCode);
                break;
            }
            case AcE_StorySoundType.EFFECT:
            {
                PlayEffect(soundCode, isSkipTalk);
                break;
            }
        }
    }
    
    public float GetStorySoundDuration(string storyCode, string soundCode, AcE_StorySoundType soundType, bool isSkipTalk)
    {
        if (soundManager.IsInit() == false)
        {
            AcLogger.LogError("[AcSoundStory.PlayStorySound] soundManager init Failed");
            return DEFAULT_DURATION;
        }

        if(String.IsNullOrEmpty(soundCode) || soundType.Equals(AcE_StorySoundType.NONE))
        {
            AcLogger.LogError("[AcSoundStory.PlayStorySound] soundCode is Null or Empty. OR soundType is default");           
            return DEFAULT_DURATION;
        }

        switch(soundType)
        {
            case AcE_StorySoundType.TALK:
            {
                PlayTalk(storyCode, soundCode);
                return GetSoundDuration(_talk);
            }
            case AcE_StorySoundType.EFFECT:
            {
                PlayEffect(soundCode, isSkipTalk);
                return GetSoundDuration(_effect);
            }
            default:
            {
                return DEFAULT_DURATION;
            }
        }
    }

    private void PlayTalk(string storyCode, string talkCode)
    {
        // A talk event path needs the story code, so an empty code stops here before the current
        // talk line is touched.
        if(String.IsNullOrEmpty(storyCode))
        {
            AcLogger.LogError("[AcSoundStory.PlayTalk] storySound is Null or Empty");
            return;
        }
        StopSound(_talk);
        // The previous talk line is stopped first. Example: story S01 and talk 3 give
        // event:/Story/S01/Talk_3.
        _talk = CreateInstance("event:/Story/" + storyCode + "/Talk_" + talkCode);
        PlaySound(_talk, false);
    }

    private void PlayEffect(string effectCode, bool isSkipTalk)
    {
        // When isSkipTalk is true, the current talk line is cut so the effect does not overlap it.
        if(isSkipTalk == true)
        {
            StopSound(_talk);
        }
        StopSound(_effect);
        _effect = CreateInstance("event:/Story/Effect/" + effectCode);
        PlaySound(_effect, false);
    }

    private float GetSoundDuration(EventInstance instance)
    {
        // Each failed step falls back to the 5-second default. Otherwise the float value of the
        // duration user property is returned, so a property of 3.2 returns 3.2.
        if(instance.getDescription(out var description) != FMOD.RESULT.OK)
        {
            AcLogger.SimpleTraceError("Get Descrition is Failed");
            return DEFAULT_DURATION;
        }

        if(description.isValid() == false)
        {
            AcLogger.SimpleTraceError("desc is Valid || False");
            return DEFAULT_DURATION;
        }

        if(description.getUserProperty(DURATION_TEXT, out var userProperty) != FMOD.RESULT.OK)
        {
            AcLogger.SimpleTraceError("Get User Property Failed");
            return DEFAULT_DURATION;
        }

        return userProperty.floatValue();
    }

    public void AcStopSound(AcE_StorySoundType soundType)
    {
        // Stops one slot chosen by type; NONE and any other type do nothing.
        switch(soundType)
        {
            case AcE_StorySoundType.TALK:
            {
                StopSound(_talk);
                break;
            }
            case AcE_StorySoundType.EFFECT:
            {
                StopSound(_effect);
                break;
            }
        }
    }

    public override void StopAllSound()
    {
        base.StopAllSound();

        StopSound(_talk);
        StopSound(_effect);
    }
}
