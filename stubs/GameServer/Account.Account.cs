// Stand-in for the BlackSurvival game server: what it keeps of an account's standing (a block on it, an operator's
// rights, a streamer's room, its league and researcher exp), and settings.
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        // NORMAL until an operator blocks the account (a test's own call).
        public string userStatus = "NORMAL";
        public DateTime restrictionEnd;

        // An operator's account (a test's own call) sees the operator's tools.
        public bool isAdmin;

        // A registered streamer (a test's own call) may open a broadcast room and custom ready rooms.
        public bool streamer;
        public JObject broadcastRoom;
        public System.Collections.Generic.List<string> usedCoupons = new System.Collections.Generic.List<string>();

        public string league = "MOUSE1";
        public int leaguePoint;
        public int carnivBattle;
        public int researcherExp;                       // what its matches' exp added up to (its researcher level)

        // The user's settings as the client last sent them (app and voice language ...), beside watchword and lastword.
        public JObject settings = new JObject();

        public void Block(DateTime until)
        {
            userStatus = "BLOCK";
            restrictionEnd = until;
        }

        // The status the clock makes of the block: it stands until its end.
        public string Status()
        {
            return restrictionEnd > DateTime.Now ? userStatus : "NORMAL";
        }

        public JObject BattleRecord()
        {
            return new JObject { ["carnivBattle"] = carnivBattle, ["bestLeaguePoint"] = leaguePoint };
        }

        // The player's character of a class, or null.
        public JToken Character(int characterClass)
        {
            foreach (JToken character in characters)
                if ((int)character["characterClass"] == characterClass)
                    return character;
            return null;
        }
    }
}
