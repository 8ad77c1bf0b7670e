// Stand-in for the BlackSurvival game server: the account's routes (sign-in state, settings, the operator's tools, bans,
// broadcast rooms) and the server's maintenance.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        // Maintenance: off until a test's own call puts the server under it.
        public bool serverCheck;
        public DateTime serverCheckStart, serverCheckEnd;

        public void Maintenance(DateTime start, DateTime end)
        {
            serverCheck = true;
            serverCheckStart = start;
            serverCheckEnd = end;
        }

        // The account a sign-in on some device makes (authProvider as the client numbers it: 0 guest, 1 Google).
        public Account SignUp(int authProvider, string playerId)
        {
            JObject login = Login(new JObject { ["authProvider"] = authProvider, ["playerId"] = playerId, ["userNum"] = 0 });
            return Find((long)login["rst"]["user"]["userNum"]);
        }

        public int Accounts
        {
            get { lock (_accounts) return _accounts.Count; }
        }

        partial void AccountRoutes()
        {
            // The user's settings: every field the client sends is kept.
            On("PUT", @"/users/(\d+)", (p, a, b) =>
            {
                foreach (JProperty field in ((JObject)b).Properties().Where(f => f.Value.Type != JTokenType.Null && f.Name != "userNum"))
                {
                    if (field.Name == "watchword")
                        a.watchword = (string)field.Value;
                    else if (field.Name == "lastword")
                        a.lastword = (string)field.Value;
                    else
                        a.settings[field.Name] = field.Value;
                }
                return Ok(new JObject { ["user"] = a.User() });
            });
        }
    }
}
