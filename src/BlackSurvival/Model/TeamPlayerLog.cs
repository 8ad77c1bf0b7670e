/*
 * Holds one team alert. IsSameAlert compares only the type and the nickname, so logs that differ
 * in desc, skin or field still match.
 */
namespace BlackSurvival.Model
{
    // 팀 알림 한 건
    public class TeamPlayerLog
    {
        public TeamAlertType alertType;
        public string nickName;
        public string desc;
        public int actvieSkinType;
        public int fieldType;

        public bool IsSameAlert(TeamAlertType type, string nick)
        {
            return alertType == type && nickName == nick;
        }
    }
}
