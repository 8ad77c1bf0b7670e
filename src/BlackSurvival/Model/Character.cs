/*
 * Holds one owned or lobby character, looks up its class data in GameDB by characterClass, and
 * derives death and the revival countdown from characterStatus and reviveDtm.
 */
namespace BlackSurvival.Model
{
    // 유저가 보유한(또는 대기실에 입장한) 실험체
    public class Character
    {
        public long characterNum;
        public long userNum;
        public string userNickname;
        public int characterClass;
        public CharacterGrade characterGrade;
        public int enhanceExp;
        public int activeCharacterSkinType;
        public CharacterPurchaseType characterPurchaseType;
        public CharacterStatus characterStatus;
        public int potentialSkillId;
        public int teamNumber;
        public League league;
        public int leagueBorder;
        public int researcherTitleCode;
        public bool host;
        public int rankPlayCount;
        public long reviveDtm;

        public CharacterClassData CharData
        {
            get { return GameDB.character.Find(characterClass); }
        }

        public bool IsDead()
        {
            return characterStatus == CharacterStatus.DEAD;
        }

        // 부활까지 남은 시간 (초)
        public long GetRemainTimeForFinishRevival()
        {
            // reviveDtm is read as Unix milliseconds; with 4500 ms left this gives 4, because
            // integer division truncates, and a time already passed gives 0.
            return System.Math.Max(0L, reviveDtm - System.DateTimeOffset.Now.ToUnixTimeMilliseconds()) / 1000;
        }
    }
}
