/*
 * Pairs the user's league entry with their group. A null groupId means no group id was given, and
 * IsExistReward simply returns the group's rewardable flag.
 */
namespace BlackSurvival.Model
{
    // 미니 리그: 내 참가 정보와 속한 그룹
    public class MiniLeague
    {
        public class LeagueUser
        {
            public long? groupId;
        }

        public class Group
        {
            public bool rewardable;

            public bool IsExistReward()
            {
                return rewardable;
            }
        }

        public LeagueUser leagueUser;
        public Group group;
    }
}
