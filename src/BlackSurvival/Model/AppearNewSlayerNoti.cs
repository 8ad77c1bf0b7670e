/*
 * Carries only one nickname, in newSlayerNickName, as received.
 */
namespace BlackSurvival.Model
{
    // 학살자 등장
    public class AppearNewSlayerNoti
    {
        public string newSlayerNickName;
    }
}
