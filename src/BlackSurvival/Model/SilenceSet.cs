/*
 * Names one user whose chat is hidden, with a mute flag. The empty constructor leaves them null
 * and false.
 */
namespace BlackSurvival.Model
{
    // 채팅을 가린 유저
    public class SilenceSet
    {
        public string userName;
        public bool mute;

        public SilenceSet()
        {
        }

        public SilenceSet(string userName, bool mute)
        {
            this.userName = userName;
            this.mute = mute;
        }
    }
}
