/*
 * Plays character voice lines as FMOD Studio events, one event instance per channel: skill, enemy
 * and own character. PlayVoice turns a skin code into a class name and character number, from a
 * cache or from GameDB, then routes by situation to one of the three play methods. Each play
 * method stops the previous instance in its slot before creating a new one. Skill voices also stop
 * the character slot when they actually play. Init empties the cache, and StopAllSound silences
 * all three slots.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcSoundVoice : AcSoundBase
{
    FMOD.Studio.EventInstance _skill = new FMOD.Studio.EventInstance();
    FMOD.Studio.EventInstance _enemy = new FMOD.Studio.EventInstance();
    FMOD.Studio.EventInstance _character = new FMOD.Studio.EventInstance();

    /// <summary>
    /// Keyed by skin code. Entries are only added when the class name is non-empty and are only
    /// removed by Init.
    /// </summary>
    Dictionary<int, (string classType, int characterCode)> _characterDataCache = new Dictionary<int, (string classType, int characterCode)>();

    public AcSoundVoice(AcSoundManager soundManager, float volume) : base(soundManager, volume)
    {

    }

    public void Init()
    {
        _characterDataCache.Clear();
    }

    public void PlayVoice(int skinCode, AcE_CHARACTER_SITUATION situation, string voiceName = "", bool isEnemy = false, bool isQueueing = false)
    {
        CharacterClassData characterClassData;
        string characterClass;
        int characterNum;

        // On a cache miss, class data by skin type is tried first, then a plain Find with the same
        // code.
        if (!_characterDataCache.ContainsKey(skinCode))
        {
            characterClassData = GameDB.character.FindClassDataBySkinType(skinCode);
            
            if (characterClassData == null)
            {
                characterClassData = GameDB.character.Find(skinCode);
            }

            if (characterClassData == null)
            {
                AcLogger.LogError("[AcSoundVoice.PlayVoice] characterClassData is Null");
                return;
            }
            
            // The class name comes from converting characterNum to the enum, so the same number
            // supplies both the name and the numeric code.
            characterClass = AcEnum.ConvertInt<AcE_CharacterClass>(characterClassData.characterNum).ToString();
            characterNum = characterClassData.characterNum;
            
            // An empty name is not cached and nothing plays, so the next call repeats the database
            // lookup.
            if (!string.IsNullOrEmpty(characterClass))
            {
                _characterDataCache.Add(skinCode, (characterClass, characterClassData.characterNum));
            }
            else
            {
                AcLogger.LogError("[AcSoundManager.PlayVoice] characterClass is Null");
                return;
            }
        }
        else
        {
            var cachedData = _characterDataCache[skinCode];
            var cachedClass = cachedData.classType;
            var cachedCode = cachedData.characterCode;
            characterClass = cachedClass;
            characterNum = cachedCode;
        }
        
        // && binds tighter than ||, so this means SKILL_SELECT or any situation in the inclusive
        // talent range. These route to skill voice even when isEnemy is set.
        if (AcE_CHARACTER_SITUATION.SKILL_SELECT == situation ||
            situation >= AcE_CHARACTER_SITUATION.TALENT_SELECT &&
            situation <= AcE_CHARACTER_SITUATION.TALENT_BUFF_USE)
        {
            PlaySkillVoice(characterClass, characterNum, situation);
            return;
        }

        if (isEnemy)
        {
            PlayEnemyVoice(characterClass, characterNum, situation);
            return;
        }

        PlayCharacterVoice(characterClass, characterNum, situation, voiceName, isQueueing);
    }

    void PlayCharacterVoice(string characterClass, int characterCode, AcE_CHARACTER_SITUATION situation, string voiceName, bool isQueueing)
    {
        if (soundManager.IsInit() == false)
        {
            AcLogger.LogError("[AcSoundVoice.PlayCharacterVoice] soundManager init Failed");
            return;
        }

        StopSound(_character);
        
        // A non-empty voiceName replaces the last path segment; otherwise the class name is
        // repeated there.
        var arg = voiceName;

        if (string.IsNullOrEmpty(voiceName))
        {
            arg = characterClass;
        }
        // For example, code 7, class Foo and no voice name give "event:/Character/007.Foo/Foo".
        _character = CreateInstance(string.Format("event:/Character/{0:000}.{1}/{2}", characterCode, characterClass, arg));

        // Queued voices are handed to the manager with the character sound type and this channel's
        // volume instead of playing now.
        if (isQueueing)
        {
            soundManager.AddQueue(new SoundQueueInfo((_character, (int)SOUND_TYPE.CHARACTER, 0.0f, (int) situation, soundVolume)));
        }
        else
        {
            PlaySound(_character, (int)situation, true, 10f);
        }
    }

    /// <summary>
    /// Builds the path without the numeric folder prefix.
    /// </summary>
    void PlaySkillVoice(string characterClass, AcE_CHARACTER_SITUATION situation)
    {
        if (soundManager.IsInit() == false)
        {
            AcLogger.LogError("[AcSoundVoice.PlaySkillVoice] soundManager init Failed");
            return;
        }

        StopSound(_skill);
        
        _skill = CreateInstance("event:/Character/" + characterClass + "/" + characterClass);

        // The instance must exist first because IsEmptySkill reads _skill's description. An empty
        // skill returns here without playing, and the character voice is left running.
        if(IsEmptySkill((int)situation))
        {
            return;
        }

        // The character voice is stopped only when a valid skill event exists, so a missing event
        // does not silence it.
        if (_skill.isValid())
        {
            StopSound(_character);
            PlaySound(_skill, (int)situation, false, 5f);
        }
    }

    void PlaySkillVoice(string characterClass, int characterCode, AcE_CHARACTER_SITUATION situation)
    {
        if (soundManager.IsInit() == false)
        {
            AcLogger.LogError("[AcSoundVoice.PlaySkillVoice] soundManager init Failed");
            return;
        }

        StopSound(_skill);
        
        _skill = CreateInstance(string.Format("event:/Character/{0:000}.{1}/{2}", characterCode, characterClass, characterClass));

        if(IsEmptySkill((int)situation))
        {
            return;
        }

        if (_skill.isValid())
        {
            StopSound(_character);
            PlaySound(_skill, (int)situation, false, 5f);
        }
    }

    void PlayEnemyVoice(string characterClass, AcE_CHARACTER_SITUATION situation)
    {
        if (soundManager.IsInit() == false)
        {
            AcLogger.LogError("[AcSoundVoice.PlayEnemyVoice] soundManager init Failed");
            return;
        }
        
        StopSound(_enemy);
        _enemy = CreateInstance("event:/Character/" + characterClass + "/" + characterClass);
        PlaySound(_enemy, (int)situation, false, 5f);
    }

    /// <summary>
    /// Unlike skill voice, there is no empty check and the character slot is not stopped.
    /// </summary>
    void PlayEnemyVoice(string characterClass, int characterCode, AcE_CHARACTER_SITUATION situation)
    {
        if (soundManager.IsInit() == false)
        {
            AcLogger.LogError("[AcSoundVoice.PlayEnemyVoice] soundManager init Failed");
            return;
        }
        
        StopSound(_enemy);
        _enemy = CreateInstance(string.Format("event:/Character/{0:000}.{1}/{2}", characterCode, characterClass, characterClass));
        PlaySound(_enemy, (int)situation, false, 5f);
    }

    /// <summary>
    /// Looks up the user property named by the situation number as a decimal string, e.g. 12
    /// becomes "12". Returns true only when that property exists with int value 0. An invalid
    /// description or a missing property returns false, so the voice plays.
    /// </summary>
    bool IsEmptySkill(int timeline)
    {
        FMOD.Studio.EventDescription eventDescription;
        _skill.getDescription(out eventDescription);

        if (!eventDescription.isValid())
        {
            return false;
        }

        FMOD.Studio.USER_PROPERTY property;
        if (eventDescription.getUserProperty(timeline.ToString(), out property) != FMOD.RESULT.OK)
        {
            
            return false;
        }

        if (property.intValue() == 0)
        {
       
            return true;            
        }

        return false;
    }

    /// <summary>
    /// Only the skill slot is stopped; enemy and character voices continue.
    /// </summary>
    public void StopSkillSound()
    {
        StopSound(_skill);
    }

    public override void StopAllSound()
    {
        // Base cleanup runs first, then the three instances owned here are stopped.
        base.StopAllSound();

        StopSound(_skill);
        StopSound(_enemy);
        StopSound(_character);       
    }
}
