/*
 * Plain fields of one teammate alert, with no logic of their own.
 */
namespace BlackSurvival.Model
{
    // 팀원이 보낸 알림
    public class AlertTeamNoti
    {
        public int alertType;
        public string nickName;
        public int activeSkinType;
        public int fieldType;
        public int option1;
        public string option2;
    }
}
