/*
 * One chat line; chatType and chatSubType are kept as raw integers.
 */
namespace BlackSurvival.Model
{
    // 채팅 한 줄
    public class ChatModel
    {
        public string userNick;
        public string message;
        public int chatType;
        public int chatSubType;
    }
}
