/*
 * Plays monster voice lines. A game-side character situation and an integer monster id are turned
 * into an FMOD event under the Monster folder, and the instance is kept in one of two slots, one
 * for regular voices and one for effect sounds. Nothing plays when the situation has no monster
 * equivalent or when the id maps to None.
 */
using FMOD.Studio;
using UnityEngine;


public class AcSoundMonster : AcSoundBase
{
    
    private const string WICKLINE = "Dr.Wickline";
    private const string MEIJI = "Mr.Meiji";


    /// <summary>
    /// Slot for regular voices; _monsterEffect is used instead when isEffect is true.
    /// </summary>
    private EventInstance _monster = default(EventInstance);
    private EventInstance _monsterEffect = default(EventInstance);


    public AcSoundMonster(AcSoundManager soundManager, float volume) : base(soundManager, volume)
    {

    }

    public void PlayMonsterVoice(int monster, AcE_CHARACTER_SITUATION situation, bool isEffect = false)
    {
        var monsterSituation = GetMonsterSituation(situation);
        // Only MEET, ATTACK, HIT and DIE have monster equivalents; any other situation ends here
        // without a log.
        if(monsterSituation != AcE_MONSTER_SITUATION.NONE)
        {
            var monsterVoice = GetMonsterVoice(monster);
            if(monsterVoice == null)
            {
                AcLogger.LogError("[AcSoundMonster.PlayMonsterVoice] monsterVoice is None");
                return;
            }
            if (isEffect == true)
            {
                PlayMonsterVoice(monsterVoice, monsterSituation, ref _monsterEffect);
            }
            else
            {
                PlayMonsterVoice(monsterVoice, monsterSituation, ref _monster);
            }
        }
    }

    private void PlayMonsterVoice(string monsterVoice, AcE_MONSTER_SITUATION situation, ref EventInstance eventInstance)
    {
        if (soundManager.IsInit() == false)
        {
            AcLogger.LogError("[AcSoundMonster.PlayMonsterVoice] soundManager is Null");
            return;
        }

        // Example: the Wickline id gives event:/Monster/Dr.Wickline. The situation's enum value is
        // passed to PlaySound as its integer argument.
        eventInstance = CreateInstance("event:/Monster/" + monsterVoice);
        PlaySound(eventInstance, (int)situation, false, 5);
    }
    
    private string GetMonsterVoice(int monsterVoice)
    {
        // The enum name becomes the event name, with these exceptions: Blood_Hound reuses Hound's
        // event, Wickline and Meiji use the constants above, and None returns null.
        var voice = AcEnum.ConvertInt<AcE_MONSTER_VOICE>(monsterVoice);
        switch(voice)
        {
            case AcE_MONSTER_VOICE.Blood_Hound:
            {
                return AcE_MONSTER_VOICE.Hound.ToString();
            }
            case AcE_MONSTER_VOICE.Wickline:
            {
                return WICKLINE;
            }
            case AcE_MONSTER_VOICE.Meiji:
            {
                return MEIJI;
            }
            case AcE_MONSTER_VOICE.None:
            {
                return null;
            }
            default:
            {
                return AcEnum.ConvertInt<AcE_MONSTER_VOICE>(monsterVoice).ToString();
            }
        }
    }

    private AcE_MONSTER_SITUATION GetMonsterSituation(AcE_CHARACTER_SITUATION situation)
    {
        switch(situation)
        {
            case AcE_CHARACTER_SITUATION.MEET:
            {
                return AcE_MONSTER_SITUATION.MEET;
            }
            case AcE_CHARACTER_SITUATION.ATTACK:
            {
                return AcE_MONSTER_SITUATION.ATTACK;
            }
            case AcE_CHARACTER_SITUATION.HIT:
            {
                // HIT maps to DAMAGED on the monster side.
                return AcE_MONSTER_SITUATION.DAMAGED;
            }
            case AcE_CHARACTER_SITUATION.DIE:
            {
                return AcE_MONSTER_SITUATION.DIE;
            }
            default:
            {
                return AcE_MONSTER_SITUATION.NONE;
            }
        }
    }
}
