// Stand-in for the BlackSurvival game server: what an account holds of its matches (the one it plays, the records of
// those it finished).
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        public MatchState match;
        public List<JObject> battleHistories = new List<JObject>();
        public List<string> battleProducts = new List<string>();    // boosters and supply boxes bought for the next match

        // The match this account still plays in (seated, not out, not ended).
        public MatchPlayer RunningPlayer()
        {
            MatchPlayer player = match?.Player(userNum);
            return player == null || player.Dead || match.Ended ? null : player;
        }
    }
}
