/*
 * Plays FMOD sound effects chosen by an AcE_SOUND_FX_TYPE value. The public PlayFx maps each type
 * to an event path and a timeline position, plus optional volume, release, queueing and loop
 * settings, and passes them to the private PlayFx overload. That overload creates an instance and
 * scales the base volume by the coefficient. It then either pushes the instance onto the sound
 * manager's queue, or sets its volume and hands it to the PlaySound override, which records it in
 * eventList and either schedules AutoRelease or starts it. The heartbeat effect has its own path
 * so its one instance stays in _heartBeat, where StopHeartBeat and StopAllSound can reach it.
 */
using FMODUnity;
using UnityEngine;

/// <summary>
/// soundManager, soundVolume, eventList, CreateInstance, StopSound, AutoRelease and the base
/// PlaySound used below are all called without a receiver and none is declared here, so they come
/// from AcSoundBase.
/// </summary>
public class AcSoundFx : AcSoundBase
{
    /// <summary>
    /// Holds the latest heartbeat instance so a new heartbeat can replace it and the stop methods
    /// can reach it. Until the first heartbeat plays it keeps the default EventInstance value, and
    /// that default is what the first StopSound call in PlayHeartBeatSound receives.
    /// </summary>
    private FMOD.Studio.EventInstance _heartBeat;

    /// <summary>
    /// Only forwards the manager and volume to AcSoundBase; nothing else is set up, so _heartBeat
    /// starts at its default value.
    /// </summary>
    public AcSoundFx(AcSoundManager soundManager, float volume) : base(soundManager, volume)
    {
    }

    /// <summary>
    /// Dispatches one effect type to an event path and a timeline position; the integer is later
    /// passed to setTimelinePositionBySecond. Some types share both values, for example UI_BTN and
    /// RESULT both play the UI event at 0, and SEARCH_WALK and COMMAND_MOVE both play Search at 22.
    /// </summary>
    public void PlayFx(AcE_SOUND_FX_TYPE _soundType)
    {
        // While the game manager reports StartScene as loaded, the call returns after a trace log.
        // This happens before the init check, so nothing is created and no error is logged.
        if (AcSingleton<AcGameManager>.Instance.IsLoadedScene(AcE_GAMESCENE_TYPE.StartScene))
        {
            AcLogger.SimpleTrace("Is Loaded Scene.");
            return;
        }

        // With an uninitialised manager nothing plays; the error is logged and the switch is never
        // reached.
        if (!soundManager.IsInit())
        {
            AcLogger.LogError("[AcSoundFx] soundManager init Faield");
            return;
        }

        switch (_soundType)
        {
            case AcE_SOUND_FX_TYPE.UI_BTN:
                PlayFx("event:/SFX/UI", 0);
                break;
            case AcE_SOUND_FX_TYPE.RESULT:
                PlayFx("event:/SFX/UI", 0);
                break;
            case AcE_SOUND_FX_TYPE.UI_POPUP_OPEN:
                PlayFx("event:/SFX/UI", 1);
                break;
            case AcE_SOUND_FX_TYPE.UI_SLIDE:
                PlayFx("event:/SFX/UI", 2);
                break;
            case AcE_SOUND_FX_TYPE.UI_POPUP_CLOSE:
                PlayFx("event:/SFX/UI", 3);
                break;
            case AcE_SOUND_FX_TYPE.UI_BTN_READY:
                PlayFx("event:/SFX/UI", 4);
                break;
            case AcE_SOUND_FX_TYPE.UI_BTN_PURCHASE:
                PlayFx("event:/SFX/UI", 8);
                break;
            case AcE_SOUND_FX_TYPE.UI_CHAT:
                PlayFx("event:/SFX/UI", 9);
                break;
            case AcE_SOUND_FX_TYPE.UPGRADE_START:
                PlayFx("event:/SFX/UI", 10);
                break;
            case AcE_SOUND_FX_TYPE.RESULT_NUMBER:
                PlayFx("event:/SFX/UI", 12);
                break;
            case AcE_SOUND_FX_TYPE.UI_BTN_WEAK:
                PlayFx("event:/SFX/UI", 15);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_BLUNT:
                PlayFx("event:/SFX/UI", 20);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_RELOAD:
                PlayFx("event:/SFX/UI", 24);
                break;
            case AcE_SOUND_FX_TYPE.UPGRADE_SUCCESS:
                PlayFx("event:/SFX/Upgrade", 0);
                break;
            case AcE_SOUND_FX_TYPE.UPGRADE_FAIL:
                PlayFx("event:/SFX/Upgrade", 6);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY:
                // Replaces the default five-second release time with ten; the value reaches
                // AutoRelease through PlaySound.
                PlayFx("event:/SFX/Upgrade", 10,
                    releaseTime: 10f);
                break;
            case AcE_SOUND_FX_TYPE.DEAD:
                PlayFx("event:/SFX/Upgrade", 20, releaseTime: 10f);
                break;
            case AcE_SOUND_FX_TYPE.WIN_SCENARIO:
                PlayFx("event:/SFX/Upgrade", 26);
                break;
            // Same event and position as WIN_SCENARIO; the only difference is the ten-second
            // release time instead of the default five.
            case AcE_SOUND_FX_TYPE.WIN:
                PlayFx("event:/SFX/Upgrade", 26,
                    releaseTime: 10f);
                break;
            case AcE_SOUND_FX_TYPE.RESULT_LEAGUE_UP:
                PlayFx("event:/SFX/Upgrade", 34);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_STAMP:
                // Named arguments let the coefficient and release time come in either order. With
                // soundVolume 0.8 this stamp plays at 0.8 × 0.7 = 0.56 and is handed to
                // AutoRelease with 3 seconds.
                PlayFx("event:/SFX/Ready", 0,
                    volumeCoefficient: 0.7f, releaseTime: 3f);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_DRAGON:
                PlayFx("event:/SFX/Ready", 3);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_BEAR:
                PlayFx("event:/SFX/Ready", 5);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_LION:
                PlayFx("event:/SFX/Ready", 7);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_WOLF:
                PlayFx("event:/SFX/Ready", 9);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_FOX:
                PlayFx("event:/SFX/Ready", 11);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_ELEPHANT:
                PlayFx("event:/SFX/Ready",
                    14);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_BUFFALO:
                PlayFx("event:/SFX/Ready",
                    16);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_HORSE:
                PlayFx("event:/SFX/Ready", 19);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_RABBIT:
                PlayFx("event:/SFX/Ready", 21);
                break;
            case AcE_SOUND_FX_TYPE.WAITROOM_READY_MOUSE:
                PlayFx("event:/SFX/Ready", 22);
                break;
            case AcE_SOUND_FX_TYPE.DOOR_OPEN:
                PlayFx("event:/SFX/Ready", 23);
                break;
            case AcE_SOUND_FX_TYPE.DOOR_CLOSE:
                PlayFx("event:/SFX/Ready", 26);
                break;
            case AcE_SOUND_FX_TYPE.MATCHING_ICON:
                PlayFx("event:/SFX/Ready", 28);
                break;
            case AcE_SOUND_FX_TYPE.HIT_MISS:
                PlayFx("event:/SFX/Hit", 0);
                break;
            case AcE_SOUND_FX_TYPE.HIT_CRITICAL:
                PlayFx("event:/SFX/Hit", 1);
                break;
            case AcE_SOUND_FX_TYPE.INTRO_START:
                PlayFx("event:/SFX/Intro", 1);
                break;
            case AcE_SOUND_FX_TYPE.INTRO_BGM:
                PlayFx("event:/SFX/Intro", 2);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH:
                PlayFx("event:/SFX/Search", 0);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH_EXP:
                PlayFx("event:/SFX/Search", 3);
                break;
            case AcE_SOUND_FX_TYPE.USE_TRAP:
                PlayFx("event:/SFX/Search", 6);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH_TRAP:
                PlayFx("event:/SFX/Search", 7);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH_BODY:
                PlayFx("event:/SFX/Search", 8);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH_ITEM_LOW:
                PlayFx("event:/SFX/Search", 12);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH_ITEM_HIGH:
                PlayFx("event:/SFX/Search", 14);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH_EXHAUSTED:
                PlayFx("event:/SFX/Search", 17);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH_MEET_RUNAWAY:
                PlayFx("event:/SFX/Search", 20);
                break;
            case AcE_SOUND_FX_TYPE.SEARCH_WALK:
                PlayFx("event:/SFX/Search", 22);
                break;
            case AcE_SOUND_FX_TYPE.COMMAND_MOVE:
                PlayFx("event:/SFX/Search", 22);
                break;
            case AcE_SOUND_FX_TYPE.COMMAND_STANCE:
                PlayFx("event:/SFX/Search", 25);
                break;
            case AcE_SOUND_FX_TYPE.ITEM_GET:
                PlayFx("event:/SFX/Item", 0);
                break;
            case AcE_SOUND_FX_TYPE.ITEM_FULL:
                PlayFx("event:/SFX/Item", 1);
                break;
            case AcE_SOUND_FX_TYPE.USE_EAT:
                PlayFx("event:/SFX/Item", 2);
                break;
            case AcE_SOUND_FX_TYPE.ITEM_TAKEOFF:
                PlayFx("event:/SFX/Item", 3);
                break;
            case AcE_SOUND_FX_TYPE.USE_DRINK:
                PlayFx("event:/SFX/Item", 4);
                break;
            case AcE_SOUND_FX_TYPE.ITEM_EQUIP:
                PlayFx("event:/SFX/Item", 6);
                break;
            case AcE_SOUND_FX_TYPE.ITEM_DUMP:
                PlayFx("event:/SFX/Item", 7);
                break;
            case AcE_SOUND_FX_TYPE.USE_ARROW:
                PlayFx("event:/SFX/Item", 8);
                break;
            case AcE_SOUND_FX_TYPE.USE_BULLET:
                PlayFx("event:/SFX/Item", 10);
                break;
            case AcE_SOUND_FX_TYPE.USE_LAPTOP:
                PlayFx("event:/SFX/Item", 11);
                break;
            case AcE_SOUND_FX_TYPE.USE_LAPTOP_OK:
                PlayFx("event:/SFX/Item", 14);
                break;
            case AcE_SOUND_FX_TYPE.USE_LAPTOP_FAIL:
                PlayFx("event:/SFX/Item", 17);
                break;
            case AcE_SOUND_FX_TYPE.USE_PASSWORD:
                PlayFx("event:/SFX/Item", 20);
                break;
            case AcE_SOUND_FX_TYPE.USE_SILENCER:
                PlayFx("event:/SFX/Item", 22);
                break;
            case AcE_SOUND_FX_TYPE.USE_WHETSTONE:
                PlayFx("event:/SFX/Item", 23);
                break;
            case AcE_SOUND_FX_TYPE.USE_NAIL:
                PlayFx("event:/SFX/Item", 25);
                break;
            case AcE_SOUND_FX_TYPE.USE_BLACKIRON:
                PlayFx("event:/SFX/Item", 26);
                break;
            case AcE_SOUND_FX_TYPE.USE_BLACKIRON_FAIL:
                PlayFx("event:/SFX/Item", 28);
                break;
            case AcE_SOUND_FX_TYPE.USE_QUEENOFHEART:
                PlayFx("event:/SFX/Item", 30);
                break;
            case AcE_SOUND_FX_TYPE.USE_DIMMAK:
                PlayFx("event:/SFX/Item", 33);
                break;
            case AcE_SOUND_FX_TYPE.USE_ZEPHYROS:
                PlayFx("event:/SFX/Item", 36);
                break;
            case AcE_SOUND_FX_TYPE.USE_STIMULANT:
                PlayFx("event:/SFX/Item", 38);
                break;
            case AcE_SOUND_FX_TYPE.USE_RADAR:
                PlayFx("event:/SFX/Item", 41);
                break;
            case AcE_SOUND_FX_TYPE.USE_HEARTBEAT:
                PlayFx("event:/SFX/Item", 43);
                break;
            case AcE_SOUND_FX_TYPE.USE_OPG:
                PlayFx("event:/SFX/Item", 46);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_LEVELUP:
                PlayFx("event:/SFX/EffectStatus", 0);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_HP:
                // Half volume with a one-second release; with soundVolume 0.6 the instance plays
                // at 0.3. The stamina case below uses the same coefficient with a two-second
                // release.
                PlayFx("event:/SFX/EffectStatus", 4,
                    releaseTime: 1f, volumeCoefficient: 0.5f);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_STAMINA:
                PlayFx("event:/SFX/EffectStatus", 8,
                    releaseTime: 2f, volumeCoefficient: 0.5f);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_HEARTBEAT:
                // The heartbeat does not go through the private PlayFx, because its instance must
                // be kept in _heartBeat so the next heartbeat and the stop methods can find it.
                PlayHeartBeatSound();
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_BROKEN:
                PlayFx("event:/SFX/EffectStatus", 16);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_HALFBROKEN:
                PlayFx("event:/SFX/EffectStatus",
                    26);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_MET:
                PlayFx("event:/SFX/EffectEvent", 0);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_WOUNDED:
                PlayFx("event:/SFX/EffectEvent", 5);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_DEAD:
                PlayFx("event:/SFX/EffectEvent", 17);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_LOUD:
                PlayFx("event:/SFX/EffectEvent", 22);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_GUN:
                PlayFx("event:/SFX/EffectEvent", 8);
                break;
            case AcE_SOUND_FX_TYPE.EFFECT_SIREN:
                // isQueueing sends the siren to the sound manager's queue instead of playing it
                // here, so its timing depends on how the manager drains that queue.
                PlayFx("event:/SFX/EffectEvent", 11,
                    isQueueing: true);
                break;
            case AcE_SOUND_FX_TYPE.BGM_PART_CITY_FENCE:
                PlayFx("event:/SFX/BGM_Part",
                    0);
                break;
            case AcE_SOUND_FX_TYPE.BGM_PART_FACTORY_CHAIN_1:
                PlayFx("event:/SFX/BGM_Part",
                    5);
                break;
            case AcE_SOUND_FX_TYPE.BGM_PART_FACTORY_CHAIN_2:
                PlayFx("event:/SFX/BGM_Part",
                    9);
                break;
            case AcE_SOUND_FX_TYPE.BGM_PART_FACTORY_LATCH:
                PlayFx("event:/SFX/BGM_Part",
                    12);
                break;
            case AcE_SOUND_FX_TYPE.BGM_PART_FACTORY_METAL_GATE:
                PlayFx("event:/SFX/BGM_Part",
                    16);
                break;
            case AcE_SOUND_FX_TYPE.BGM_PART_FACTORY_METAL_SQUEAK_2:
                PlayFx("event:/SFX/BGM_Part",
                    23);
                break;
            case AcE_SOUND_FX_TYPE.WEAPON_GUN:
                PlayFx("event:/SFX/Hit", 9);
                break;
            case AcE_SOUND_FX_TYPE.WEAPON_BOW:
                PlayFx("event:/SFX/Hit", 8);
                break;
            case AcE_SOUND_FX_TYPE.WEAPON_THROW:
                PlayFx("event:/SFX/Hit", 7);
                break;
            case AcE_SOUND_FX_TYPE.WEAPON_BLADE:
                PlayFx("event:/SFX/Hit", 5);
                break;
            case AcE_SOUND_FX_TYPE.WEAPON_PIERCE:
                PlayFx("event:/SFX/Hit", 6);
                break;
            case AcE_SOUND_FX_TYPE.WEAPON_PUNCH:
                PlayFx("event:/SFX/Hit", 3);
                break;
            case AcE_SOUND_FX_TYPE.WEAPON_BLUNT:
                PlayFx("event:/SFX/Hit", 4);
                break;
            case AcE_SOUND_FX_TYPE.ROULETTE_TRIGER_BACK:
                PlayFx("event:/SFX/BearPoint", 0);
                break;
            case AcE_SOUND_FX_TYPE.ROULETTE_ITEM_INPUT:
                PlayFx("event:/SFX/BearPoint", 1);
                break;
            case AcE_SOUND_FX_TYPE.ROULETTE_SPIN:
                PlayFx("event:/SFX/BearPoint", 2);
                break;
            case AcE_SOUND_FX_TYPE.ROULETTE_GUN_SHOT:
                PlayFx("event:/SFX/BearPoint", 3);
                break;
            case AcE_SOUND_FX_TYPE.ROULETTE_REWARD_OPEN:
                PlayFx("event:/SFX/BearPoint", 5);
                break;
            case AcE_SOUND_FX_TYPE.BEARPOINT_CARD_START:
                PlayFx("event:/SFX/BearPoint_card", 0);
                break;
            case AcE_SOUND_FX_TYPE.BEARPOINT_CARD_SELECT:
                PlayFx("event:/SFX/BearPoint_card", 2);
                break;
            case AcE_SOUND_FX_TYPE.BEARPOINT_CARD_FLIP:
                PlayFx("event:/SFX/BearPoint_card", 5);
                break;
            case AcE_SOUND_FX_TYPE.BEARPOINT_CARD_REWARD:
                PlayFx("event:/SFX/BearPoint_card", 7);
                break;
            
            case AcE_SOUND_FX_TYPE.GACHA_ID:
                PlayFx("event:/SFX/Gacha", 0);
                break;
            case AcE_SOUND_FX_TYPE.GACHA_SFX:
                PlayFx("event:/SFX/Gacha", 2);
                break;
            case AcE_SOUND_FX_TYPE.GACHA_FAKE:
                PlayFx("event:/SFX/Gacha", 6);
                break;
            case AcE_SOUND_FX_TYPE.GACHA_PIKA:
                PlayFx("event:/SFX/Gacha", 11);
                break;
            
            case AcE_SOUND_FX_TYPE.GORILLA_SKILL:
                PlayFx("event:/SFX/Gorilla_Skill", 0);
                break;
            
            case AcE_SOUND_FX_TYPE.BEAR_SKILL:
                PlayFx("event:/SFX/Bear_Skill", 0);
                break;
                
            case AcE_SOUND_FX_TYPE.BEAR_POINT_START:
                PlayFx("event:/SFX/Bearpoint/Start", 0);
                break;
                
            case AcE_SOUND_FX_TYPE.BEAR_POINT_LOOP:
                // isLoop is inverted into isAutoRelease = false. The instance is therefore started
                // directly and stays in eventList with no release scheduled, so it keeps playing
                // until something stops it.
                PlayFx("event:/SFX/Bearpoint/Loop", 0, isLoop: true);
                break;
            
            case AcE_SOUND_FX_TYPE.BEAR_POINT_CARD_OPEN:
                PlayFx("event:/SFX/BearpointCard/Open", 0);
                break;
            
            case AcE_SOUND_FX_TYPE.BEAR_POINT_CARD_PROGRESS:
                PlayFx("event:/SFX/BearpointCard/Progress", 0);
                break;
            
            case AcE_SOUND_FX_TYPE.BEAR_POINT_CARD_UNLOCK:
                PlayFx("event:/SFX/BearpointCard/Unlock", 0);
                break;
            
            case AcE_SOUND_FX_TYPE.BEAR_POINT_CARD_IMPACT:
                PlayFx("event:/SFX/BearpointCard/Impact", 0);
                break;
            
            case AcE_SOUND_FX_TYPE.BEAR_POINT_CARD_SHOW:
                PlayFx("event:/SFX/BearpointCard/Show", 0);
                break;
            
            case AcE_SOUND_FX_TYPE.BEAR_POINT_CARD_CLOSE:
                PlayFx("event:/SFX/BearpointCard/Close", 0);
                break;
            
            default:
                // Any type without a case logs its enum name as a warning and plays nothing.
                AcLogger.LogWarning("[PlaySoundFX] {0} does not exsit", _soundType.ToString());
                break;
        }
    }

    /// <summary>
    /// Defaults give full volume, a five-second release and an immediate, auto-released play.
    /// isLoop is negated into PlaySound's isAutoRelease flag, and isQueueing skips PlaySound
    /// entirely.
    /// </summary>
    private void PlayFx(string fx, int timeLine, float releaseTime = 5.0f, float volumeCoefficient = 1.0f,
        bool isQueueing = false, bool isLoop = false)
    {
        if (!soundManager.IsInit())
        {
            AcLogger.LogError("[AcSoundFx.PlayFx] soundManager Init Failed");
            return;
        }

        // The instance is created before the queue branch, so both the queued and the direct path
        // work with this handle.
        var soundInstance = CreateInstance(fx);

        // 볼륨 적용
        var volume = soundVolume * volumeCoefficient;

        // On the queue path setVolume is not called here; the scaled volume travels in the tuple
        // with the timeline position. The caller's releaseTime and isLoop are not forwarded, since
        // the tuple holds fixed literals in their place.
        if (isQueueing)
        {
            soundManager.AddQueue(new SoundQueueInfo((soundInstance, 100, 5.0f, timeLine, volume)));
            return;
        }

        // Volume is applied before PlaySound, so it is already set when the timeline position is
        // set and the instance is started or handed to AutoRelease.
        soundInstance.setVolume(volume);
        PlaySound(soundInstance, timeLine, !isLoop, releaseTime);
    }

    /// <summary>
    /// Overrides the base playback so that each valid instance is recorded and then either started
    /// at once or handed to a release coroutine. releaseTime only matters when isAutoRelease is
    /// true.
    /// </summary>
    protected override void PlaySound(FMOD.Studio.EventInstance soundInstance, int timeline, bool isAutoRelease = false,
        float releaseTime = 5.0f)
    {
        // An invalid instance is ignored without logging; it is not recorded, positioned or
        // started.
        if (soundInstance.isValid())
        {
            // The position is set before any start, so playback begins at that timeline point
            // rather than at the event's beginning.
            soundInstance.setTimelinePositionBySecond(timeline);
            // Every valid instance is recorded in eventList whether or not it is auto-released,
            // which keeps looping instances in the list as well.
            eventList.Add(soundInstance);

            if (isAutoRelease)
            {
                // The coroutine is hosted by AcGlobalObject.Instance and receives the instance and
                // releaseTime; on this branch this method does not call start() itself.
                AcGlobalObject.Instance.StartCoroutine(AutoRelease(soundInstance, releaseTime));
            }
            else
            {
                // Reached when auto-release is off, as for BEAR_POINT_LOOP, where the instance
                // starts here and nothing schedules its release.
                soundInstance.start();
            }
        }
    }

    /// <summary>
    /// Plays the heartbeat on the EffectStatus event at timeline position 12, keeping only one
    /// heartbeat instance alive through _heartBeat.
    /// </summary>
    private void PlayHeartBeatSound()
    {
        // Checked before stopping the old instance, so with an uninitialised manager the previous
        // heartbeat is left untouched.
        if (!soundManager.IsInit())
        {
            AcLogger.LogError("[AcSoundFx.PlayHeartBeatSound] soundManager Init Failed");
            return;
        }

        // 새로운 하트비트 사운드 실행전, 이전 사운드는 정지
        StopSound(_heartBeat, FMOD.Studio.STOP_MODE.IMMEDIATE);

        // The field is overwritten only after the old instance was stopped, so the previous handle
        // is not lost while still playing.
        _heartBeat = CreateInstance("event:/SFX/EffectStatus");
        // This calls the base implementation directly, not the override above, so the override's
        // eventList recording and AutoRelease handling are not applied here. The heartbeat's
        // lifetime is then managed only through _heartBeat.
        base.PlaySound(_heartBeat, 12);
    }

    /// <summary>
    /// Stops the current heartbeat with StopSound's default mode rather than the IMMEDIATE mode
    /// used when a new heartbeat replaces it. _heartBeat still holds the handle afterwards.
    /// </summary>
    public void StopHeartBeat()
    {
        StopSound(_heartBeat);
    }

    /// <summary>
    /// The base stop runs first, and then the instance held in _heartBeat is stopped as well.
    /// </summary>
    public override void StopAllSound()
    {
        base.StopAllSound();
        StopSound(_heartBeat);
    }
}
