/*
 * Acts as the single entry point for game audio: it creates the sound core and seven per-category
 * players (effects, background music, voices, announcements, monsters, skill effects, story). It
 * keeps those players in one list for bulk volume and stop calls, and forwards each public call to
 * the matching player after a null check that logs and returns. Init must run before any play
 * call, because the players are created there and the core loads its banks there. A separate
 * priority queue, capped at four entries, plays FMOD event instances one after another on a
 * coroutine hosted by the global object, waiting out each entry's duration before starting the
 * next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;


public class AcSoundManager : AcSingleton<AcSoundManager>
{
    /// <summary>
    /// Created on the first Init and kept afterwards; IsInit and Clear both depend on it being
    /// present.
    /// </summary>
    private AcSoundCore _soundCore;
    private AcSoundFx _soundFx;
    /// <summary>
    /// Init creates each player field here only if it is still null, and reuses it on later calls;
    /// each player is also an entry in _soundBaseList.
    /// </summary>
    private AcSoundBgm _soundBgm;
    private AcSoundVoice _soundVoice;
    private AcSoundMonster _soundMonster;
    private AcSoundAnnounce _soundAnnounce;
    private AcSoundSkillEffect _soundSkillEffect;
    private AcSoundStory _soundStory;

    /// <summary>
    /// Rebuilt by every Init in a fixed order: effects, BGM, voice, announce, monster, skill
    /// effect, story. SetVolume and StopAllSound walk this list and pick out the BGM player by
    /// reference.
    /// </summary>
    private List<AcSoundBase> _soundBaseList = new List<AcSoundBase>();

    /// <summary>
    /// Entries still waiting to play, kept sorted by descending priority; the entry currently
    /// playing has already been removed from this list.
    /// </summary>
    private List<SoundQueueInfo> _soundQueue = new List<SoundQueueInfo>();
    /// <summary>
    /// Non-null while a RunQueue coroutine is running; AddQueue checks it so that only one runner
    /// exists.
    /// </summary>
    private Coroutine _soundQueueCoroutine = null;

    /// <summary>
    /// After sorting, AddQueue drops any entries beyond this count.
    /// </summary>
    private const int MAX_QUEUE = 4;


    /// <summary>
    /// Init can be called more than once. The bank load runs on every call, the list is cleared
    /// before the players are added again so none appears twice, and pending queue entries are
    /// discarded.
    /// </summary>
    public void Init()
    {
        if (_soundCore == null)
        {
            _soundCore = new AcSoundCore();
        }

        _soundCore.LoadBank();

        _soundBaseList.Clear();

        _soundQueue.Clear();

        // Stopping the runner and nulling its handle lets the next AddQueue start a fresh one.
        if (_soundQueueCoroutine != null)
        {
            AcGlobalObject.Instance.StopCoroutine(_soundQueueCoroutine);
            _soundQueueCoroutine = null;
        }

        // Every player except BGM starts at the saved FX volume; BGM starts at the saved BGM
        // volume.
        if (_soundFx == null)
        {
            _soundFx = new AcSoundFx(this, AcSingleton<AcUserConfig>.Instance.GetVolumeFX());
        }
        if (_soundBgm == null)
        {
            _soundBgm = new AcSoundBgm(this, AcSingleton<AcUserConfig>.Instance.GetVolumeBGM());
        }
        if (_soundVoice == null)
        {
            _soundVoice = new AcSoundVoice(this, AcSingleton<AcUserConfig>.Instance.GetVolumeFX());
        }
        if(_soundAnnounce == null)
        {
            _soundAnnounce = new AcSoundAnnounce(this, AcSingleton<AcUserConfig>.Instance.GetVolumeFX());
        }
        if(_soundMonster == null)
        {
            _soundMonster = new AcSoundMonster(this, AcSingleton<AcUserConfig>.Instance.GetVolumeFX());
        }
        if(_soundSkillEffect == null)
        {
            _soundSkillEffect = new AcSoundSkillEffect(this, AcSingleton<AcUserConfig>.Instance.GetVolumeFX());
        }
        if(_soundStory == null)
        {
            _soundStory = new AcSoundStory(this, AcSingleton<AcUserConfig>.Instance.GetVolumeFX());
        }

        // The order of these Add calls is the order in which the bulk operations visit the
        // players.
        _soundBaseList.Add(_soundFx);
        _soundBaseList.Add(_soundBgm);
        _soundBaseList.Add(_soundVoice);
        _soundBaseList.Add(_soundAnnounce);
        _soundBaseList.Add(_soundMonster);
        _soundBaseList.Add(_soundSkillEffect);
        _soundBaseList.Add(_soundStory);
    }

    public void Clear()
    {
        // The banks are unloaded only when the core exists and reports itself initialised; the
        // players and the queue are left as they are.
        if(IsInit() == true)
        {
            _soundCore.UnloadBank();
        }
    }

    /*---------------------------------------------------------------------------------------------*/
    // Sound 관련 Function
    /*---------------------------------------------------------------------------------------------*/

    #region Sound Fx

    public void PlayFx(AcE_SOUND_FX_TYPE fxType)
    {
        if (_soundFx == null)
        {
            AcLogger.LogError("[AcSoundManager.PlayFx] soundFx is Null");
            return;
        }
        _soundFx.PlayFx(fxType);
    }
    public void StopFx()
    {
        if (_soundFx == null)
        {
            AcLogger.LogError("[AcSoundManager.StopFx] soundFx is Null");
            return;
        }
        _soundFx.StopAllSound();
    }

    public void StopHeartBeatFx()
    {
        if(_soundFx == null)
        {
            AcLogger.LogError("[AcSoundManager.StopHeartBeatFx] soundFx is Null");
            return;
        }
        _soundFx.StopHeartBeat();
    }

    #endregion

    #region Sound Bgm

    /// <summary>
    /// The three PlayBgm overloads differ only in how the track is chosen (by name, by lobby type
    /// or by field type). All three log under the StartBgm tag when the BGM player is missing.
    /// </summary>
    public void PlayBgm(string bgmName)
    {
        if(_soundBgm == null)
        {
            AcLogger.LogError("[AcSoundManager.StartBgm] soundBgm is Null");
            return;
        }
        _soundBgm.PlayBgm(bgmName);
    }
    public void PlayBgm(AcE_LOBBY_BGM_TYPE bgmType)
    {
        if(_soundBgm == null)
        {
            AcLogger.LogError("[AcSoundManager.StartBgm] soundBgm is Null");
            return;
        }
        _soundBgm.PlayBgm(bgmType);
    }
    public void PlayBgm(int fieldType)
    {
        if(_soundBgm == null)
        {
            AcLogger.LogError("[AcSoundManager.StartBgm] soundBgm is Null");
            return;
        }
        _soundBgm.PlayBgm(fieldType);
    }
    public void StopBgm()
    {
        if(_soundBgm == null)
        {
            AcLogger.LogError("[AcSoundManager.StopBgm] soundBgm is Null");
            return;
        }
        _soundBgm.StopAllSound();
    }
    public void ResumeBgm()
    {
        if(_soundBgm == null)
        {
            AcLogger.LogError("[AcSoundManager.ResumeBgm] soundBgm is Null");
            return;
        }
        _soundBgm.ResumeAllSound();
    }
    public void PauseBgm()
    {
        if(_soundBgm == null)
        {
            AcLogger.LogError("[AcSoundManager.PauseBgm] soundBgm is Null");
            return;
        }
        _soundBgm.PauseAllSound();
    }
    #endregion

    #region Sound Voice

    /// <param name="voiceName">SKILL 경우 사용</param>
    /// <param name="isQueueing">SKILL 경우 사용</param>
    public void PlayVoice(AcE_VOICE_TYPE voiceType, int skinCode, AcE_CHARACTER_SITUATION situation, string voiceName = "", bool isQueueing = false)
    {
        if (_soundVoice == null)
        {
            AcLogger.LogError("[AcSoundManager.PlayVoice] soundVoice is Null");
            return;
        }
        // SKILL and CHARACTER share one call with the enemy flag false and pass isQueueing
        // through. ENEMY sets the flag true and leaves isQueueing at its default. Any other voice
        // type plays nothing.
        switch (voiceType)
        {
            case AcE_VOICE_TYPE.SKILL:
            case AcE_VOICE_TYPE.CHARACTER:
                _soundVoice.PlayVoice(skinCode, situation, voiceName, false, isQueueing);
                break;
            case AcE_VOICE_TYPE.ENEMY:
                _soundVoice.PlayVoice(skinCode, situation, voiceName, true);
                break;
        }
    }

    public void StopVoice()
    {
        if (_soundVoice == null)
        {
            AcLogger.LogError("[AcSoundManager.StopVoice] soundVoice is Null");
            return;
        }
        _soundVoice.StopAllSound();
    }
    public void StopSkillSound()
    {
        if(_soundVoice == null)
        {
            AcLogger.LogError("[AcSoundManager.StopSkillSound] soundVoice is Null");
            return;
        }
        // Skill voice lines belong to the voice player, so this call is separate from
        // StopSkillEffect, which stops skill effect sounds.
        _soundVoice.StopSkillSound();
    }
    #endregion    

    #region Sound Monster
    
    public void PlayMonsterSound(int monster, AcE_CHARACTER_SITUATION situation, bool isEffect = false)
    {
        if(_soundMonster == null)
        {
            AcLogger.LogError("[AcSoundManager.PlayMonsterSound] soundMonster is Null");
            return;
        }
        _soundMonster.PlayMonsterVoice(monster, situation, isEffect);
    }

    #endregion

    #region Sound Announce

    public void SetAnnounce(AnnounceType announceType, MonologueType monologueType)
    {
        if (_soundAnnounce == null)
        {
            AcLogger.LogError("[AcSoundManager.SetAnnounce] soundAnnounce is Null");
            return;
        }
        _soundAnnounce.SetAnnounceCharacter(announceType, monologueType);
    }
    public void PlayLobbyAnnounce(AnnounceType announceType, AcE_ANNOUNCE_VOICE_TYPE voiceType = AcE_ANNOUNCE_VOICE_TYPE.NONE)
    {
        if(_soundAnnounce == null)
        {
            AcLogger.LogError("[AcSoundManager.PlayAnnounce] soundAnnounce is Null");
            return;
        }

        // A supplied voice type plays first; the game-select alarm plays on every call, including
        // when voiceType is NONE.
        if (voiceType != AcE_ANNOUNCE_VOICE_TYPE.NONE)
        {
            _soundAnnounce.PlayAnnounce(announceType, voiceType);
        }
        _soundAnnounce.PlayAnnounce(announceType, AcE_ANNOUNCE_VOICE_TYPE.alarm_game_select);
    }

    public void PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE voiceType, int count = 0)
    {
        if(_soundAnnounce == null)
        {
            AcLogger.LogError("[AcSoundManager.PlayAnnounce] soundAnnounce is Null");
            return;
        }
        // Uses the count overload of PlayAnnounce; count defaults to 0.
        _soundAnnounce.PlayAnnounce(voiceType, count);
    }

    public void StopAnnounce()
    {
        if(_soundAnnounce == null)
        {
            AcLogger.LogError("[AcSoundManager.StopAnnounce] soundAnnounce is Null");
            return;
        }
        _soundAnnounce.StopAllSound();
    }

    #endregion

    #region Sound Skill Effect

    public void PlaySkillEffect(AcE_SKILL_EFFECT_TYPE skillEffectType, int skillId, int optionType = 0)
    {
        if(_soundSkillEffect == null)
        {
            AcLogger.LogError("[AcSoundManager.PlaySkillEffect] soundSkillEffect is Null");
            return;
        }
        _soundSkillEffect.PlaySkillSound(skillEffectType, skillId, optionType);
    }
    
    public void StopSkillEffect()
    {
        if(_soundSkillEffect == null)
        {
            AcLogger.LogError("[AcSoundManager.StopSkillEffect] soundSkillEffect is Null");
            return;
        }
        _soundSkillEffect.StopAllSound();
    }

    public void StopSkillEffect(AcE_SKILL_EFFECT_TYPE skillEffectType, bool isFadeEffect = false)
    {
        if(_soundSkillEffect == null)
        {
            AcLogger.LogError("[AcSoundManager.StopSkillEffect] soundSkillEffect is Null");
            return;
        }
        // When isFadeEffect is true the event is allowed to fade out (ALLOWFADEOUT); when false it
        // is cut at once (IMMEDIATE).
        _soundSkillEffect.StopSkillSound(skillEffectType, isFadeEffect == true ? STOP_MODE.ALLOWFADEOUT : STOP_MODE.IMMEDIATE);
    }

    #endregion

    #region Sound Story

    public void PlayStorySound(string storyCode, string soundCode, AcE_StorySoundType soundType, bool isSkipTalk = true)
    {
        if(_soundStory == null)
        {
            AcLogger.LogError("[AcSoundManager.PlayStorySound] soundStory is Null");
            return;
        }
        
        _soundStory.PlayStorySound(storyCode, soundCode, soundType, isSkipTalk);
    }

    /// <summary>
    /// The story player starts the sound before it measures the length, so this call also plays the
    /// sound.
    /// </summary>
    public float GetStorySoundDuration(string storyCode, string soundCode, AcE_StorySoundType soundType, bool isSkipTalk = true)
    {
        if(_soundStory == null)
        {
            AcLogger.LogError("[AcSoundManager.PlayStorySound] soundStory is Null");
            // NaN marks the case where the story player is missing. AcSoundStory returns its
            // 5-second default on its own failures, so callers can receive either value.
            return float.NaN;
        }
        
        return _soundStory.GetStorySoundDuration(storyCode, soundCode, soundType, isSkipTalk);
    }

    public void StopStorySound()
    {
        if(_soundStory == null)
        {
            AcLogger.LogError("[AcSoundManager.PlayStorySound] soundStory is Null");
            return;
        }
        _soundStory.StopAllSound();
    }

    #endregion

    /*---------------------------------------------------------------------------------------------*/
    // Helper Function
    /*---------------------------------------------------------------------------------------------*/

    /// <summary>
    /// 전투가 끝났을 때 배틀에 쓰는 사운드를 닫는다.
    /// </summary>
    public  void EndBattle(int fieldType)
    {
        // Resets the voice player, stops skill voices and the heartbeat effect, then switches the
        // music to the field's BGM. The two stop calls each log an error and return if their
        // player is missing, and the steps after them still run.
        if(_soundVoice != null)
        {
            _soundVoice.Init();
        }
        StopSkillSound();
        StopHeartBeatFx();

        PlayBgm(fieldType);
    }

    /// <summary>
    /// 인게임 버튼의 사운드 볼륨 조절
    /// </summary>
    public void SetVolume(float volume)
    {
        // The one value is saved as the FX setting and applied to every player except BGM. Voices,
        // announcements, monsters, skill effects and story sounds therefore all follow the FX
        // volume.
        AcSingleton<AcUserConfig>.Instance.SaveVolumeFX(volume);

        _soundBaseList.ForEach(x =>
        {
            if (x != _soundBgm)
            {
                x.SetVolume(volume);
            }
        });
    }

    public void SetVolumeBgm(float volume)
    {
        AcSingleton<AcUserConfig>.Instance.SaveVolumeBGM(volume);
        // Init must have run first, because _soundBgm is used directly here.
        _soundBgm.SetVolume(volume);
    }

    public void StopAllSound(bool isAddBgm = false)
    {
        // When isAddBgm is true, every player except BGM stops and the music keeps playing. When
        // it is false, the BGM stops as well.
        if (isAddBgm)
        {
            _soundBaseList.ForEach(x =>
            {
                if (x != _soundBgm)
                {
                    x.StopAllSound();
                }
            });
        }
        else
        {
            _soundBaseList.ForEach(x => x.StopAllSound());
        }
    }

    public bool IsInit()
    {
        // Returns false until Init has created the core; after that it returns the core's own
        // flag.
        return _soundCore != null ? _soundCore.p_isInit : false;
    }

    /*---------------------------------------------------------------------------------------------*/
    // Queue Function
    /*---------------------------------------------------------------------------------------------*/ 

    public void AddQueue(SoundQueueInfo info)
    {
        if(_soundQueue == null)
        {
            _soundQueue = new List<SoundQueueInfo>();
        }
        _soundQueue.Add(info);
        // Sorts by descending priority, so the highest priority plays first. For example, waiting
        // priorities 3, 7, 1 and 5 plus a new entry of 4 sort to 7, 5, 4, 3, 1, and the trim below
        // drops the 1. List.Sort is not stable, so entries of equal priority may change places.
        _soundQueue.Sort((x, y) => { return -(x.priority.CompareTo(y.priority)); });

        if (_soundQueue.Count > MAX_QUEUE)
        {
            try
            {
                // Removes every entry from index MAX_QUEUE to the end, keeping the four highest.
                _soundQueue.RemoveRange(MAX_QUEUE, _soundQueue.Count - MAX_QUEUE);
            }
            catch (Exception e)
            {
                AcLogger.LogError("[AcSoundManager.AddQueue] message || " + e.Message);
            }
        }

        // Entries added while the runner is waiting are sorted into the remaining list and are
        // picked up on its next pass.
        if (_soundQueueCoroutine == null)
        {
            _soundQueueCoroutine = AcGlobalObject.Instance.StartCoroutine(RunQueue());
        }
    }

    /// <summary>
    /// Takes the highest-priority entry, starts its Play coroutine, then waits its duration in
    /// seconds plus one frame, so a 2.5-second entry delays the next one by 2.5 seconds and a
    /// frame. When the list is empty, the runner clears its handle and ends, so a later AddQueue
    /// can start a new runner.
    /// </summary>
    public IEnumerator RunQueue()
    {
        while (true)
        {
            if (_soundQueue.Count <= 0)
            {
                _soundQueueCoroutine = null;
                yield break;
            }

            SoundQueueInfo info = _soundQueue[0];
            _soundQueue.RemoveAt(0);

            if(info != null)
            {
                AcGlobalObject.Instance.StartCoroutine(info.Play());
                yield return new WaitForSeconds(info.duration);
            }
            // A null entry is skipped after a one-frame yield.
            yield return null;
        }
    }

    public void StopQueueSound()
    {
        // Acts only while a runner exists and entries are still waiting. Each waiting entry is
        // stopped at once and released. The entry RunQueue already started is no longer in the
        // list, so it keeps playing.
        if (_soundQueueCoroutine != null && _soundQueue.Count > 0)
        {
            AcGlobalObject.Instance.StopCoroutine(_soundQueueCoroutine);
            _soundQueueCoroutine = null;
            _soundQueue.ForEach(x => x.Stop());
            _soundQueue.Clear();
        }
    }

    /*---------------------------------------------------------------------------------------------*/
}

/// <summary>
/// Holds one queued FMOD event instance together with the values AddQueue, RunQueue and
/// StopQueueSound read.
/// </summary>
public class SoundQueueInfo
{
    public EventInstance sound;
    public int priority;
    public float duration;
    public int position;
    public float volume;

    /// <summary>
    /// The tuple order is sound, priority, duration in seconds, timeline position, volume.
    /// </summary>
    public SoundQueueInfo((EventInstance, int, float, int, float) info)
    {
        sound = info.Item1;
        priority = info.Item2;
        duration = info.Item3;
        position = info.Item4;
        volume = info.Item5;
    }

    /// <summary>
    /// Sets the position and volume before start, so playback begins from the stored point at the
    /// stored volume. An invalid instance is skipped, and the coroutine still ends after one frame.
    /// </summary>
    public IEnumerator Play()
    {
        if (sound.isValid())
        {
            sound.setTimelinePositionBySecond(position);
            sound.setVolume(volume);
            sound.start();
        }
        yield return null;
    }

    public void Stop()
    {
        // Release comes after stop, so the instance must not be used again after this call.
        if (sound.isValid())
        {
            sound.stop(STOP_MODE.IMMEDIATE);
            sound.release();
        }
    }
}
