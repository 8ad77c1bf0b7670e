/*
 * Plays a kill animation with an optional kill count drawn from number sprites, and a kill
 * announcement voice. The parameterless Play, monster kills and tutorial kills hide both digits;
 * Reset plays the animator's "Reset" state.
 */
using UnityEngine;

public class KillEffect : MonoBehaviour
{
    public Animator killAnimator;
    public UISprite iconKillCount1;
    public UISprite iconKillCount10;

	void Awake()
	{	
	}

    public void Reset()
    {
        killAnimator.Play("Reset");
    }

    public void Play()
    {
        gameObject.SetActive(true);
        iconKillCount1.alpha = 0f;
        iconKillCount10.alpha = 0f;
        killAnimator.Play("Kill");
    }

    public void Play(int killCount, bool isMonster)
    {
        gameObject.SetActive(true);
        if (isMonster || AcSingleton<AcTutorialManager>.Instance.isTutorial)
        {
            this.iconKillCount1.alpha = 0f;
            this.iconKillCount10.alpha = 0f;
        }
        else
        {
            // Counts of ten or more use both digits: 27 gives tens sprite "Number_2" and ones
            // "Number_7"; 1 to 9 show only the ones digit.
            if (killCount > 9)
            {
                this.iconKillCount1.alpha = 1f;
                this.iconKillCount10.alpha = 1f;
                //10단위
                int ten = killCount / 10;
                this.iconKillCount10.spriteName = string.Format("Number_{0}", ten.ToString());
                //1단위
                int one = killCount % 10;
                this.iconKillCount1.spriteName = string.Format("Number_{0}", one.ToString());
            }
            else
            {
                this.iconKillCount1.alpha = 1f;
                this.iconKillCount10.alpha = 0f;
                this.iconKillCount1.spriteName = string.Format("Number_{0}", killCount.ToString());
            }

            // The voice index is killCount - 1, played only when that value is defined in
            // AcE_KILL_KEY and the sound manager exists; the third kill uses index 2.
            if (AcSingleton<AcSoundManager>.Instance != null && AcEnum.IsDefinedInt<AcE_KILL_KEY>(killCount - 1))
            {
                AcSingleton<AcSoundManager>.Instance.PlayIngameAnnounce(AcE_ANNOUNCE_VOICE_TYPE.alarm_kill, killCount - 1);
            }
        }
        killAnimator.Play("Kill");
    }
}
