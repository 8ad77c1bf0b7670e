/*
 * Drives an SD character's Animator and tracks its behaviour state: picked up, falling, walking,
 * idle, special or interacting. Callers move the state through Pick, Release, FinishFall, Walk and
 * Idle, which play body motions. Emotions are a separate Animator state played by name, and most
 * transitions reset them to emotion_Default. Idle and Talk build localization keys, pass the found
 * line to a callback for display, and play the emotion named by the rest of that key. The Animator
 * is cached on enable, so the playing methods rely on the object having been enabled once.
 */
using System;
using UnityEngine;

public class SDCharacterAnimation : MonoBehaviour
{
    public const string MOTION_IDLE = "idle";
    public const string MOTION_SPECIAL = "special";
    public const string MOTION_WALK = "walk";
    public const string MOTION_PICK = "choice";

    private SDState _state;
    public SDState State => _state;
    private Animator animator;
    private SDCharacterConfig config;

    private void OnEnable()
    {
        // Each enable restarts the character in the idle state, whatever state it was in when
        // disabled.
        _state = SDState.LANDING_IDLE;

        if (animator == null)
        {
            animator = transform.GetComponent<Animator>();
        }
    }

    void PlayMotion(string motion, float speed = 1.0f)
    {
        animator.speed = speed;
        animator.Play(motion);
    }

    /// <summary>
    /// Repeated picks while already held are ignored, so the pick motion is not restarted.
    /// </summary>
    public void Pick()
    {
        if (_state == SDState.PICKED_UP)
        {
            return;
        }
        _state = SDState.PICKED_UP;
        emotion_default();
        PlayMotion(MOTION_PICK);
        animator.Play("emotion_Default");
    }

    /// <summary>
    /// Guarded like Pick, so a second release during a fall does not restart the fall motion.
    /// FinishFall has no guard and just plays the motion it is given.
    /// </summary>
    public void Release(string motionName)
    {
        if (_state == SDState.FALLING)
        {
            return;
        }
        _state = SDState.FALLING;
        PlayMotion(motionName);
    }

    public void FinishFall(string motionName)
    {
        PlayMotion(motionName);
    }

    public void StateWalk()
    {
        emotion_default();
        _state = SDState.LANDING_WALK;
    }
    public void StateSpecial()
    {
        _state = SDState.LANDING_SPECIAL;
    }
    public void StateIdle()
    {
        _state = SDState.LANDING_IDLE;
    }
    public void Interact()
    {
        _state = SDState.INTERACTING;
    }


    public void FirstStart()
    {
        _state = SDState.LANDING_IDLE;
        emotion_default();
        PlayMotion(MOTION_IDLE);
    }

    public void Idle(int skinCode, Action<string, bool> callback)
    {
        if (MonoBehaviourInstance<SDCharacterConfig>.inst.SpecialMotionActivated)
        {
            _state = SDState.LANDING_SPECIAL;
            PlayMotion(MOTION_SPECIAL);
            this.emotion_default();
            return;
        }
        _state = SDState.LANDING_IDLE;
        PlayMotion(MOTION_IDLE);
        if(MonoBehaviourInstance<SDCharacterConfig>.inst.MessageMotionActivated&& !MonoBehaviourInstance<SDTalkManager>.inst.IsExistTalkingCharacter())
        {
            int talkMessageNumber = UnityEngine.Random.Range(1, 21);
            string key = string.Format("Interact_{0:00000}_{1:00}_", skinCode, talkMessageNumber);
            string findKey = LocalizationDB.FindKey(key);
            if (string.IsNullOrEmpty(findKey))
            {
                AcLogger.DebugRed("[SDCharacterAnimation.Idle] Wrong Key Check L10 || Key = " + findKey);
                emotion_default();
                return;
            }
            // The text left after removing the prefix names the emotion, which is played as the
            // state emotion_ plus that text.
            string emotion = findKey.Replace(key, string.Empty);
            if (callback != null)
            {
                callback(LocalizationDB.Dynamic(findKey), false);
                animator.Play("emotion_" + emotion);
            }
        }
        else
        {
            emotion_default();
        }
    }

    public void Talk(int fromSkinCode, int toSkinCode, int num, Action<string, bool> callback)
    {
        _state = SDState.LANDING_IDLE;
        PlayMotion(MOTION_IDLE);

        CharacterClassData fromCharacterData = GameDB.character.FindClassDataBySkinType(fromSkinCode);
        CharacterClassData toCharacterData = GameDB.character.FindClassDataBySkinType(toSkinCode);
        string key = string.Empty;

        // Same-character pairs keep their exact skin codes. Different characters fall back to each
        // one's default skin code, so those lines are keyed by character rather than by skin.
        if (fromCharacterData.characterNum == toCharacterData.characterNum)
            key = string.Format("Interact_talk_{0:00000}_{1:00000}_{2:00}_", fromSkinCode, toSkinCode, num);
        else
            key = string.Format("Interact_talk_{0:00000}_{1:00000}_{2:00}_", fromCharacterData.defaultSkinCode, toCharacterData.defaultSkinCode, num);

        string findKey = LocalizationDB.FindKey(key);

        // With no line for this pair, the callback still receives an ellipsis, marked as talk.
        if (string.IsNullOrEmpty(findKey))
        {
            if (callback != null)
            {
                callback("...", true);
                this.emotion_default();
            }
            return;
        }

        string emotion = findKey.Replace(key, string.Empty);

        if (callback != null)
        {
            callback(LocalizationDB.Dynamic(findKey), true);
            animator.Play("emotion_" + emotion);
        }
    }
    public void Walk(float speed)
    {
        _state = SDState.LANDING_WALK;
        PlayMotion(MOTION_WALK, speed);
    }

    void emotion_default()
    {
        animator.Play("emotion_Default");
    }

    /// <summary>
    /// The int is passed straight through as the weight of Animator layer 2, so 0 turns that layer
    /// off and 1 gives it full weight.
    /// </summary>
    public void emotionlock(int value)
    {
        animator.SetLayerWeight(2, value);
    }
}
