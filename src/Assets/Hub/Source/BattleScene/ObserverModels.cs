/*
 * Static helpers sort BattleActionType and FieldSoundType values into groups and map them to keys.
 * FieldStatusIcon runs a timed sprite slot, and ObserverActionResult carries one deserialized
 * batch of battle actions. FieldStatusIcon is the only part with state. Init claims the slot and
 * hooks Progress onto IngameProgress.UpdateObservers, and each tick counts leftTime down. On
 * expiry it frees the slot, hides the sprite, runs the caller's callback and unhooks itself. The
 * extension classes keep nothing between calls.
 */
using BlackSurvival.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BlackSurvival.Model.Spectator {

    public static class BattleActionTypeExtension
    {
        public static bool IsRival(this BattleActionType type)
        {
            if (type == BattleActionType.A_BULLED || type == BattleActionType.A_ATTACKED || 
                type == BattleActionType.PLAYER_HIT || type == BattleActionType.MONSTER_HIT) 
            {
                return true;
            }
            return false;
        }

        public static bool IsFieldType(this BattleActionType type)
        {
            if (type == BattleActionType.EFFECT_SKILL_DAMAGE 
                 || type == BattleActionType.TRAP_BOMB)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for the seventeen action types listed in the switch; every other value falls to
        /// default and returns false.
        /// </summary>
        public static bool ThroughContext(this BattleActionType type) {
            switch (type) {
                case BattleActionType.UNLOCK_MAP:
				case BattleActionType.KILL_CHARACTER:
                case BattleActionType.KILL_MONSTER:
                case BattleActionType.SEARCH:
				case BattleActionType.SHIFT_FIELD:
                case BattleActionType.CHANGE_STANCE:
                case BattleActionType.MONSTER_APPEAR:
                case BattleActionType.MONSTER_MOVE:
                case BattleActionType.ITEM_USE:
	            case BattleActionType.ITEM_MAKE:
				case BattleActionType.ACTIVE_SKILL:
			    case BattleActionType.FIRST_AID:
                case BattleActionType.RESTRICT_FIELD:
                case BattleActionType.UPDATE_STATUS:
				case BattleActionType.FIGHT_ADDITIONAL_EFFECT:
				case BattleActionType.SKILL_UPDATE:
				case BattleActionType.SKILL_DEACTIVE:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// A reusable icon slot around one UISprite. Free starts true, turns false in Init and turns
    /// true again only when Progress finds the countdown has run out.
    /// </summary>
    public class FieldStatusIcon
    {
        /// <summary>
        /// Skill Id required
        /// </summary>
        public int id;
        private UISprite sprite;
        private float leftTime;
        /// <summary>
        /// Run once when the countdown expires, before Progress removes itself from
        /// UpdateObservers.
        /// </summary>
        private System.Action callback;
        public bool Free { get { return isFree; } }
        private bool isFree = true;

        public FieldStatusIcon(INGUIAtlas atlas, UISprite sprite)
        {
            this.sprite = sprite;
            this.sprite.atlas = atlas;
        }

        public void UpdateProgress(float leftTime)
        {
            this.leftTime = leftTime;
        }

        /// <summary>
        /// Claims the slot: shows the sprite at its pixel-perfect size, stores the callback, sets
        /// the countdown and subscribes Progress. If no IngameProgress instance exists, nothing
        /// ticks and the icon stays shown and not Free. A leftTime of zero or less also never
        /// expires, because Progress only counts while leftTime is positive.
        /// </summary>
        public void Init(int id, string sprite, float leftTime, int depth, System.Action callback)
        {
            this.id = id;
            this.sprite.depth = depth;
            this.sprite.spriteName = sprite;
            if(!this.sprite.gameObject.activeSelf)
               this.sprite.gameObject.SetActive(true);
            this.sprite.MakePixelPerfect();

            isFree = false;
            this.callback = callback;
            UpdateProgress(leftTime);
            if (SingletonMonoBehaviour<IngameProgress>.Instance != null)
            SingletonMonoBehaviour<IngameProgress>.Instance.UpdateObservers += Progress;
        }

        public void UpdateTime(float leftTime) {
            this.leftTime = leftTime;
        }

        /// <summary>
        /// Example: leftTime 1.0 with ticks of 0.4 goes to 0.6, then 0.2, then -0.2. On that third
        /// tick the slot resets id to 0, becomes Free, hides the sprite, runs the callback and
        /// drops this handler.
        /// </summary>
        private void Progress(float tick)
        {
            if (leftTime > 0) {
                leftTime -= tick;
                if (leftTime <= 0) {
                    id = 0;
                    isFree = true;
                    sprite.gameObject.SetActive(false);
                    if (callback != null)
                        callback();
                    if (SingletonMonoBehaviour<IngameProgress>.Instance != null)
                    SingletonMonoBehaviour<IngameProgress>.Instance.UpdateObservers -= Progress;
                }
            }
        }
    }

    public static class FieldSoundTypeExtension {
        
        /// <summary>
        /// Appends the enum's integer value plus 9 to the prefix, so a value of 1 gives
        /// "observer_log_010". NONE returns an empty string instead of a key.
        /// </summary>
        public static string GetLocalizationKey(this FieldSoundType type)
        {
            if (type == FieldSoundType.NONE)
            {
                return string.Empty;
            }

            return string.Concat("observer_log_0", (int)type + 9);
        }

        /// <summary>
        /// NOISY and SCREAM share EFFECT_LOUD, and GUN has its own effect. Every other value, NONE
        /// included, gives AcE_SOUND_FX_TYPE.NONE.
        /// </summary>
        public static AcE_SOUND_FX_TYPE GetSoundFXType(this FieldSoundType type)
        {
            switch (type)
            {
                case FieldSoundType.NOISY:
                    return AcE_SOUND_FX_TYPE.EFFECT_LOUD;
                case FieldSoundType.GUN:
                    return AcE_SOUND_FX_TYPE.EFFECT_GUN;
                case FieldSoundType.SCREAM:
                    return AcE_SOUND_FX_TYPE.EFFECT_LOUD;
                default:
                    return AcE_SOUND_FX_TYPE.NONE;
            }
        }
    }

    /// <summary>
    /// Newtonsoft fills each field from the named JSON key; the two timestamps go through
    /// MicrosecondEpochConverter instead of the default date handling.
    /// </summary>
    public class ObserverActionResult {
        [JsonProperty("battleActionList")]
        public List<BattleActionSet> battleActionList;

        [JsonProperty("moreData")]
        public bool moreData;

        [JsonProperty("startDtm")]
        [JsonConverter(typeof(MicrosecondEpochConverter))]
        public DateTime startDtm;

        [JsonProperty("curDtm")]
        [JsonConverter(typeof(MicrosecondEpochConverter))]
        public DateTime curDtm;
    }
}
