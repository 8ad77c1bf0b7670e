/*
 * Carries a teammate's new character pick as plain ids, with perks as an integer list.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 팀 대기실에서 팀원이 실험체를 바꿈
    public class ChangedTeamCharacterNoti
    {
        public long userNumber;
        public int characterClass;
        public int skinType;
        public int grade;
        public int potentialSkillId;
        public List<int> perkList;
    }
}
