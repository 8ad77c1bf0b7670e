// Stand-in for the BlackSurvival game server: the players of a match among themselves. Whom a player mutes in the
// chat; in a team match its teammates' status, the team's bag, alerts and revival.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class SocketHub
    {
        // The client's muteChat types.
        private const int MUTE = 1, UNMUTE = 2;

        partial void TeamHandlers()
        {
            OnBattle("muteChat", (s, p) =>
            {
                string nickname = (string)p["nickname"];
                if (s.Player == null || !s.Match.Players.Any(x => x.Nickname == nickname && x != s.Player) || !new[] { MUTE, UNMUTE }.Contains((int?)p["type"] ?? 0))
                    return Refuse(UNSUPPORTED, "no such player to mute");
                if ((int)p["type"] == MUTE)
                    s.Player.Muted.Add(nickname);
                else
                    s.Player.Muted.Remove(nickname);
                return Reply(new JObject());
            });
        }
    }
}
