// Stand-in for the BlackSurvival game server: the account's routes (sign-in state, settings, the operator's tools, bans,
// broadcast rooms, the support and community pages) and the server's maintenance.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        // The play modes as the client numbers them (the ones a ready room is opened for).
        private enum PlayModes { NONE, AI, FRIEND, HIDDEN, MATCHING_ONCE, MATCHING_ONCE_TPP, MULTI_ONCE, MULTI_ONCE_TPP, NORMAL, RANK, SCENARIO, SIEGE, SIEGE_TPP, SOLO_RAID, SQUAD_RAID, TEAM, TEAM_PRIVATE }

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

        // The custom ready rooms streamers have opened.
        private readonly List<JObject> _openRooms = new List<JObject>();

        public JObject[] OpenRooms
        {
            get { lock (_openRooms) return _openRooms.ToArray(); }
        }

        // The battle server made the room a streamer opened: it is listed under the title and password its host gave it,
        // by the key its players join it with.
        public void ReadyRoomMade(JToken readyRoom, string roomKey)
        {
            lock (_openRooms)
            {
                JObject room = _openRooms.FirstOrDefault(r => (string)r["roomKey"] == (string)readyRoom?["roomKey"]);
                if (room == null)
                    return;
                room["roomKey"] = roomKey;
                room["title"] = readyRoom["title"];
                room["password"] = readyRoom["password"];
            }
        }

        // Coupons the operators have issued (none until a test's own call): code to the goods it gives, once an account.
        public Dictionary<string, JObject> coupons = new Dictionary<string, JObject>();

        // Device transfer codes the server handed out, to the account each one moves.
        private readonly Dictionary<string, Account> _transferCodes = new Dictionary<string, Account>();

        partial void AccountRoutes()
        {
            // The support page a player is sent to from the game (its 문의, with the nickname and number it asks for):
            // the standing of that account.
            Open("GET", "/support", (p, a, b) =>
            {
                Account asking = long.TryParse((string)b?["userNum"], out long userNum) ? Find(userNum) : null;
                if (asking == null || asking.nickname != (string)b["nickname"])
                    return Error(ErrorCodes.NO_USER_EXISTS, "no such player");
                return Ok(new JObject { ["nickname"] = asking.nickname, ["userNum"] = asking.userNum, ["userStatus"] = asking.Status(), ["userRestrictionEndDtm"] = asking.restrictionEnd });
            });
            // The community page the game opens as it closes (the maintenance box's 커뮤니티): the server's maintenance.
            Open("GET", "/community", (p, a, b) => Ok(new JObject { ["serverCheck"] = serverCheck, ["serverCheckStart"] = serverCheckStart, ["serverCheckEnd"] = serverCheckEnd }));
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
            // Broadcasts: a streamer's room is live until its end time; each account has at most one.
            On("GET", @"/broadcast/getInfo/(\d+)", (p, a, b) =>
            {
                Account streamer = Find(long.Parse(p.Groups[1].Value));
                return Ok(new JObject { ["broadcastInfo"] = streamer?.streamer == true ? new JObject() : null, ["broadcastRoom"] = streamer?.broadcastRoom });
            });
            On("GET", "/broadcast/getAllRoom", (p, a, b) =>
            {
                lock (_accounts)
                    return Ok(new JObject { ["broadcastRoomList"] = new JArray(_accounts.Select(x => x.broadcastRoom).Where(r => r != null && (DateTime)r["endDtm"] > DateTime.Now)) });
            });
            On("POST", @"/broadcast/addRoomInfo/(\d+)", (p, a, b) =>
            {
                if (!a.streamer)
                    return Error(ErrorCodes.NO_EXIST_BROADCAST_ROOM, "not a streamer");
                a.broadcastRoom = (JObject)b;
                a.broadcastRoom["userNum"] = a.userNum;
                a.broadcastRoom["nickname"] = a.nickname;
                return Ok(new JObject { ["broadcastRoom"] = a.broadcastRoom });
            });
            On("GET", @"/broadcast/removeRoomInfo/(\d+)", (p, a, b) =>
            {
                if (a.broadcastRoom == null)
                    return Error(ErrorCodes.NO_EXIST_BROADCAST_ROOM, "no room");
                a.broadcastRoom = null;
                return Ok(new JObject());
            });

            // Custom ready rooms: a streamer opens one on the battle server; others join it by its key and password.
            On("GET", "/broadcast/openRoomList", (p, a, b) =>
            {
                lock (_openRooms)
                    return Ok(new JObject { ["openRoomList"] = new JArray(_openRooms) });
            });
            On("POST", @"/ingame/createOpen/(\d+)", (p, a, b) =>
            {
                if (!a.streamer)
                    return Error(ErrorCodes.NO_EXIST_BROADCAST_ROOM, "not a streamer");
                JObject seat = Seat(SocketKind.Battle, a, Guid.NewGuid().ToString("N").Substring(0, 8));
                JToken server = seat["rst"]["ingameServerInfo"];
                _server.Sockets.SeatOptions[(string)server["battleSeatKey"]] = b;
                var playMode = (PlayModes)int.Parse(p.Groups[1].Value);
                lock (_openRooms)
                {
                    _openRooms.RemoveAll(r => (long)r["hostUserNum"] == a.userNum);
                    _openRooms.Add(new JObject
                    {
                        ["roomKey"] = server["roomKey"], ["address"] = server["address"], ["hostUserNum"] = a.userNum,
                        ["hostUserNick"] = a.nickname, ["hostObserver"] = (bool?)b?["useObserver"] ?? false, ["playMode"] = playMode.ToString(),
                        ["leaguePoint"] = a.leaguePoint, ["curCapacity"] = 1, ["maxCapacity"] = playMode == PlayModes.TEAM_PRIVATE ? 6 : 10,
                        ["createdAT"] = DateTimeOffset.Now.ToUnixTimeMilliseconds(), ["enablePrize"] = false
                    });
                }
                return seat;
            });
            On("POST", @"/ingame/joinOpen/(\d+)/(\w+)/(\w+)", (p, a, b) =>
            {
                JObject room;
                lock (_openRooms)
                    room = _openRooms.FirstOrDefault(r => (string)r["roomKey"] == p.Groups[2].Value);
                if (room == null)
                    return Error(ErrorCodes.CANNOT_FIND_GAME_ROOM, "no such room");
                string password = (string)room["password"];
                if (!string.IsNullOrEmpty(password) && password != p.Groups[3].Value)
                    return Error(ErrorCodes.INVALID_BATTLE_ROOM_PASSWORD, "wrong password");
                if ((int)room["curCapacity"] >= (int)room["maxCapacity"])
                    return Error(ErrorCodes.FULL_GAME_ROOM, "room full");
                room["curCapacity"] = (int)room["curCapacity"] + 1;
                return Seat(SocketKind.Battle, a, (string)room["roomKey"]);
            });
            // A coupon's goods come in the mail.
            On("GET", @"/products/coupon/(\w+)", (p, a, b) =>
            {
                string code = p.Groups[1].Value.ToUpperInvariant();
                if (!coupons.TryGetValue(code, out JObject goods))
                    return Error(ErrorCodes.COUPON_CODE_MISSMATCHED, "no such coupon");
                if (a.usedCoupons.Contains(code))
                    return Error(ErrorCodes.ALREADY_USED_COUPON, "coupon used");
                a.usedCoupons.Add(code);
                a.SendMail("쿠폰 보상", code, goods);
                return Ok(null);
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
                    JToken league = Table("league").FirstOrDefault(x => (int)x["minPoint"] <= point && point <= (int)x["p_rankPointUpperLimit"]);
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
                JObject answer = active == null ? Error(ErrorCodes.NO_CHARACTER_EXISTS, "no character") : EditCharacter(a, (int)active["characterClass"], c =>
                {
                    c["characterStatus"] = "DEAD";
                    c["reviveDtm"] = DateTimeOffset.Now.AddHours(1).ToUnixTimeMilliseconds();
                });
                // The operator's kill answers with the character's new status.
                return answer["rst"] == null ? answer : Ok((string)answer["rst"]["character"]["characterStatus"]);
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
