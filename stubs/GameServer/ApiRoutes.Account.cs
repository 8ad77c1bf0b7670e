// Stand-in for the BlackSurvival game server: the account's routes (sign-in state, settings, the operator's tools, bans,
// broadcast rooms) and the server's maintenance.
using System;
using System.Collections.Generic;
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

        // This season's bans (none until a test's own call): play modes as the client names them, character classes.
        public List<string> banModes = new List<string>();
        public List<int> banCharacters = new List<int>();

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

        // Device transfer codes the server handed out, to the account each one moves.
        private readonly Dictionary<string, Account> _transferCodes = new Dictionary<string, Account>();

        partial void AccountRoutes()
        {
            // Device transfer: the old device is handed a code; the new device that gives it takes that account over
            // (its sign-in finds that account from then on) and leaves its own.
            On("GET", @"/users/(\d+)/sendValidationCode", (p, a, b) =>
            {
                string code = (a.userNum % 100000 * 10 + _transferCodes.Count % 10).ToString("D6");
                lock (_transferCodes)
                    _transferCodes[code] = a;
                return Ok(new JObject { ["validationCode"] = code });
            });
            On("GET", @"/users/(\d+)/receiveValidationCode/(\w+)", (p, a, b) =>
            {
                Account from;
                lock (_transferCodes)
                    if (!_transferCodes.Remove(p.Groups[2].Value, out from) || from == a)
                        return Ok(new JObject { ["success"] = false });
                from.playerId = a.playerId;
                from.authProvider = a.authProvider;
                a.playerId = null;
                return Ok(new JObject { ["success"] = true });
            });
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
            On("GET", "/characters/ban", (p, a, b) => Ok(new JObject { ["banModes"] = new JArray(banModes), ["banCharacters"] = new JArray(banCharacters) }));

            // The operator's tools, for an operator's account only: a currency top-up (point 0) or a league by its rank
            // points, placement again, the league's points back to its start.
            On("GET", @"/users/(\d+)/edit/(\w+)", (p, a, b) =>
            {
                if (!a.isAdmin)
                    return Error(ErrorCodes.USER_NOT_REGISTERED, "not an operator");
                string edit = p.Groups[2].Value;
                if (edit == "0")
                {
                    a.gem += 10000;
                    a.gold += 10000;
                }
                else if (edit == "hideLeague")
                    a.carnivBattle = 0;
                else if (edit == "cancelUpgradeLeague")
                    a.leaguePoint = (int)Table("league").First(x => (string)x["league"] == a.league)["minPoint"];
                else
                {
                    int point = int.Parse(edit);
                    JToken league = Table("league").FirstOrDefault(x => (int)x["minPoint"] < point && point <= (int)x["p_rankPointUpperLimit"]);
                    if (league == null)
                        return Error(ErrorCodes.USER_NOT_REGISTERED, "no league for " + point);
                    a.league = (string)league["league"];
                    a.leaguePoint = point;
                    a.carnivBattle = 10;
                }
                return Ok(new JObject { ["user"] = a.User(), ["battleRecord"] = a.BattleRecord() });
            });
            On("PUT", @"/characters/(\d+)/grade/(\d+)", (p, a, b) => EditCharacter(a, int.Parse(p.Groups[1].Value), c => c["characterGrade"] = int.Parse(p.Groups[2].Value)));
            On("PUT", @"/characters/(\d+)/recover", (p, a, b) => EditCharacter(a, int.Parse(p.Groups[1].Value), c =>
            {
                c["characterStatus"] = "NORMAL";
                c["reviveDtm"] = 0;
            }));
            On("PUT", @"/characters/(\d+)/dead", (p, a, b) =>
            {
                JToken active = a.ActiveCharacter();
                return active == null ? Error(ErrorCodes.NO_CHARACTER_EXISTS, "no character") : EditCharacter(a, (int)active["characterClass"], c =>
                {
                    c["characterStatus"] = "DEAD";
                    c["reviveDtm"] = DateTimeOffset.Now.AddHours(1).ToUnixTimeMilliseconds();
                });
            });
        }

        // An operator's change to one of the player's characters.
        private JObject EditCharacter(Account a, int characterClass, Action<JToken> edit)
        {
            JToken character = a.Character(characterClass);
            if (!a.isAdmin)
                return Error(ErrorCodes.USER_NOT_REGISTERED, "not an operator");
            if (character == null)
                return Error(ErrorCodes.NO_CHARACTER_EXISTS, "no character " + characterClass);
            edit(character);
            return Ok(new JObject { ["character"] = character });
        }
    }
}
