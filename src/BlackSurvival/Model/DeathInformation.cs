/*
 * One death record: nickname, killer nickname, skin type and dead reason.
 */
namespace BlackSurvival.Model
{
    public class DeathInformation
    {
        public string nickname;
        public string killerNickname;
        public int characterSkinType;
        public DeadReasonResult deadReasonResult;
    }
}
