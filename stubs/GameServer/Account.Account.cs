// Stand-in for the BlackSurvival game server: what it keeps of an account's standing (a block on it) and settings.
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        // NORMAL until an operator blocks the account (a test's own call).
        public string userStatus = "NORMAL";
        public DateTime restrictionEnd;

        // The user's settings as the client last sent them (app and voice language ...), beside watchword and lastword.
        public JObject settings = new JObject();

        public void Block(DateTime until)
        {
            userStatus = "BLOCK";
            restrictionEnd = until;
        }
    }
}
