/*
 * Carries only the nickname of the slayer that went away.
 */
namespace BlackSurvival.Model
{
    // 학살자 사망
    public class DisappearSlayerNoti
    {
        public string disableSlayerNickName;
    }
}
