// Stand-in for the BlackSurvival game server: what an account holds of its matches (the one it plays, what it bought
// for the next); the records of those it finished are its battleHistories.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        public MatchState match;
        public List<JToken> battleGoods = new List<JToken>();    // the boosters and supply boxes bought for the next match
        public List<int> battlePerks = new List<int>();          // the perks chosen for the next match

        // The match this account still plays in (seated, not out, not ended, started: not a room that waits for its start
        // nor a match the queue made that no one has joined yet), or watches as its observer.
        public MatchPlayer RunningPlayer()
        {
            MatchPlayer player = match?.Player(userNum);
            if (player == null && match?.Observer?.UserNum == userNum && !match.Ended)
                return match.Observer;
            return player == null || player.Dead || match.Ended || !match.Started ? null : player;
        }
    }
}
