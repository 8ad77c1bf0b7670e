// Stand-in for the BlackSurvival game server's HTTP API: the routes the client calls, answered as the game's API does
// ({"cod", "msg", "eac", "rst"}) from the accounts it holds, the game data shipped in GameData/ and what clients sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        private delegate JObject Handler(Match path, Account account, JToken body);

        private class Route
        {
            public string method;
            public Regex path;
            public bool open;
            public Handler handler;
        }

        private readonly Server _server;
        private readonly List<Route> _routes = new List<Route>();
        private readonly List<Account> _accounts = new List<Account>();
        private readonly string _dataFolder = Path.Combine(AppContext.BaseDirectory, "GameData");
        private long _lastUserNum = 10000;

        public ApiRoutes(Server server)
        {
            _server = server;
            Open("GET", "/init", (p, a, b) => Ok(new JObject
            {
                ["assetDownloadUrlBase"] = _server.Url + "/cdn", ["assetDownloadUrlAws"] = _server.Url + "/cdn",
                ["assetDownloadUrlChn"] = _server.Url + "/cdn", ["latestAssetBundles"] = new JArray(),
                ["updateRecommended"] = false, ["serverCheck"] = false, ["hideContents"] = false
            }));
            Open("GET", "/gamedb", (p, a, b) => Ok(GameDB()));
            Open("GET", "/gametext", (p, a, b) => Ok(Table("text")));
            Open("POST", "/users/authenticate", (p, a, b) => Login(b));
            Open("GET", @"/users/(\d+)/identity", (p, a, b) =>
            {
                Account found = Find(long.Parse(p.Groups[1].Value));
                return found == null ? Error(ErrorCodes.NO_USER_EXISTS, "no user") : Ok(new JObject { ["userIdentity"] = found.Identity() });
            });
            Open("POST", "/dmm/session", (p, a, b) => Ok(null));

            On("POST", @"/users/(\d+)/identity", (p, a, b) => Ok(new JObject { ["userIdentity"] = a.Identity() }));
            On("GET", @"/notices/(\w+)/locale/(\w+)", (p, a, b) => Ok(new JObject { ["notices"] = Notices(p.Groups[1].Value) }));
            On("GET", "/battle/decisionStartGame", (p, a, b) => Ok(new JObject { ["timeRange"] = new JObject
            {
                ["stm"] = 0, ["etm"] = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds() * 1000, ["csm"] = true
            } }));
            On("GET", "/lobby", (p, a, b) => Ok(new JObject
            {
                ["activeCharacter"] = a.ActiveCharacter(), ["ownSkins"] = a.skins, ["invenGoodsList"] = a.inven,
                ["progressList"] = a.Quests(Table("quest")), ["isAdmin"] = a.isAdmin, ["activeAglaiaPass"] = a.ActivePass(), ["newPostArrived"] = a.NewPostArrived(),
                ["existBanCharacter"] = banCharacters.Count > 0, ["existBanMode"] = banModes.Count > 0,
                ["attendanceEventRecords"] = a.AttendanceEventRecords(),
                ["isDefaultPerk"] = JToken.DeepEquals(PerkPresets(a), new JArray(PerkPreset(a, 1, true))),
                ["rankPoint"] = a.leaguePoint, ["activatedPotentialSkillId"] = a.activatedPotentialSkillId, ["carnivorousTenPlay"] = a.carnivBattle, ["votePhase"] = a.votePhase,
                ["dailyQuestClear"] = a.QuestWaiting("DAILY"), ["weeklyQuestClear"] = a.QuestWaiting("WEEKLY"), ["tutorialQuestClear"] = a.QuestWaiting("TUTORIAL"),
                ["dailyEventQuestClear"] = a.QuestWaiting("DAILY_EVENT"), ["aPassQuestClear"] = a.QuestWaiting("AGLAIA_PASS"),
                ["labList"] = Labs(a), ["userAsset"] = a.UserAsset()
            }));
            On("GET", "/inven", (p, a, b) => Ok(new JObject { ["invenGoodsList"] = a.inven }));
            On("GET", @"/aglaiaPass/(\d+)/progress", (p, a, b) => Ok(new JObject { ["aglaiaPassProgressList"] = a.passes }));
            On("GET", "/miniLeague/current", (p, a, b) => Ok(new JObject { ["miniLeague"] = a.miniLeague }));
            On("DELETE", @"/users/(\d+)", (p, a, b) =>
            {
                lock (_accounts)
                    _accounts.Remove(a);
                return Ok(new JObject { ["user"] = a.User() });
            });
            On("POST", @"/users/(\d+)/usehack", (p, a, b) =>
            {
                a.hackReports.Add((string)b["process"]);
                return Ok(null);
            });
            On("POST", "/user/latency", (p, a, b) => Ok(null));
            On("GET", @"/users/nickname/exist/(.+)", (p, a, b) => NicknameTaken(Uri.UnescapeDataString(p.Groups[1].Value))
                ? Error(ErrorCodes.UNAVAILABLE_NICKNAME, "nickname exists") : Ok(null));
            On("POST", "/users/nickname", (p, a, b) =>
            {
                string nickname = (string)b["nickname"];
                if (NicknameTaken(nickname))
                    return Error(ErrorCodes.UNAVAILABLE_NICKNAME, "nickname exists");
                a.nickname = nickname;
                return Ok(new JObject { ["nickname"] = nickname });
            });
            On("GET", @"/users/(\d+)/histories", (p, a, b) => Ok(new JObject { ["battleHistories"] = new JArray((Find(long.Parse(p.Groups[1].Value))?.battleHistories ?? new List<JObject>()).AsEnumerable().Reverse()) }));   // the newest first
            On("GET", "/users/potentialSkills", (p, a, b) => Ok(new JObject { ["potentialSkills"] = PotentialSkills(a), ["perkPresets"] = PerkPresets(a) }));
            On("PUT", @"/users/potentialSkills/(\d+)", (p, a, b) =>
            {
                a.activatedPotentialSkillId = int.Parse(p.Groups[1].Value);
                return Ok(new JObject { ["potentialSkillId"] = a.activatedPotentialSkillId });
            });
            On("GET", "/characters", (p, a, b) => Ok(new JObject { ["characters"] = AllCharacters(a) }));
            // The skins the shop holds (a scripted enemy's skin is none of them).
            On("GET", "/characters/skins", (p, a, b) => Ok(new JObject { ["skins"] = new JArray(Table("characterSkin")
                .Where(x => Table("product").Any(g => (string)g["goods"]?["goodsType"] == "CHARACTER_SKIN" && (string)g["goods"]["subType"] == (string)x["p_skinCode"])).Select(x => new JObject
            {
                ["characterSkinType"] = x["p_skinCode"], ["characterClass"] = x["p_characterClass"],
                ["owned"] = a.skins.Any(s => (int)s["characterSkinType"] == (int)x["p_skinCode"])
            })) }));
            On("GET", "/characters/active", (p, a, b) => Ok(new JObject { ["activeCharacter"] = a.ActiveCharacter() }));
            On("POST", "/iap/token", (p, a, b) => Ok(new JObject { ["iapToken"] = Guid.NewGuid().ToString("N") }));
            On("POST", @"/iap/receipt(/\w+)?", (p, a, b) => Error(ErrorCodes.PAYMENT_INVALID_RECEIPT, "receipt not verified"));
            LobbyRoutes();
            CollectionRoutes();
            ProgressRoutes();
            AccountRoutes();
            MatchRoutes();
            StoryRoutes();
        }

        // The routes of each part of the game, in the files beside this one.
        partial void LobbyRoutes();
        partial void CollectionRoutes();
        partial void ProgressRoutes();
        partial void AccountRoutes();
        partial void MatchRoutes();
        partial void StoryRoutes();

        private void Open(string method, string path, Handler handler)
        {
            _routes.Add(new Route { method = method, path = new Regex("^" + path + "$"), open = true, handler = handler });
        }

        private void On(string method, string path, Handler handler)
        {
            _routes.Add(new Route { method = method, path = new Regex("^" + path + "$"), handler = handler });
        }

        public string Answer(string method, string path, string session, string body, out int status)
        {
            foreach (Route route in _routes)
            {
                Match match = route.path.Match(path);
                if (route.method != method || !match.Success)
                    continue;
                Account account = route.open ? null : SessionAccount(session);
                // The server answers with the characters whose revival time has passed alive again.
                account?.Revive();
                JObject answer = !route.open && account == null
                    ? Error(ErrorCodes.SESSION_EXPIRED, "session expired", ErrorCodes.ACTION_LOGIN)
                    : route.handler(match, account, string.IsNullOrEmpty(body) ? null : JToken.Parse(body));
                status = 200;
                return answer.ToString(Formatting.None);
            }
            status = 404;
            return "{}";
        }

        public Account Find(long userNum)
        {
            lock (_accounts)
                return _accounts.FirstOrDefault(x => x.userNum == userNum);
        }

        private JObject Login(JToken body)
        {
            string playerId = (string)body["playerId"];
            Account account = Find((long)body["userNum"]);
            lock (_accounts)
            {
                if (account == null && !string.IsNullOrEmpty(playerId))
                    account = _accounts.FirstOrDefault(x => x.playerId == playerId);
                if (account == null)
                {
                    account = new Account { userNum = ++_lastUserNum, playerId = playerId, authProvider = (int)body["authProvider"], characters = StartCharacters() };
                    account.activeCharacterNum = account.characters.Count > 0 ? (int)account.characters[0]["characterNum"] : 0;
                    account.skins = DefaultSkins(account.characters);
                    _accounts.Add(account);
                }
                account.sessionKey = Guid.NewGuid().ToString("N");
                account.lastLogin = DateTime.Now;
            }
            return Ok(new JObject
            {
                ["session"] = new JObject { ["shardNum"] = 1, ["sessionKey"] = account.sessionKey },
                ["user"] = account.User(), ["userIdentity"] = account.Identity(),
                ["encryptedUserNum"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(account.userNum.ToString())),
                ["userStatus"] = account.Status(), ["userRestrictionEndDtm"] = account.restrictionEnd,
                ["serverCheck"] = serverCheck && serverCheckStart <= DateTime.Now && DateTime.Now < serverCheckEnd, ["serverCheckStartDtm"] = serverCheckStart, ["serverCheckEndDtm"] = serverCheckEnd
            });
        }

        private Account SessionAccount(string session)
        {
            if (string.IsNullOrEmpty(session))
                return null;
            string key = (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(session)))["sessionKey"];
            lock (_accounts)
                return _accounts.FirstOrDefault(x => x.sessionKey != null && x.sessionKey == key);
        }

        // A new account starts with the table's first character (Nadja, the intro's supporter), free; the others are bought.
        private JArray StartCharacters()
        {
            JToken row = Table("character").First();
            return new JArray(Character(1, (int)(row["characterClass"] ?? row["characterNum"]), "FREE"));
        }

        private JObject Character(int characterNum, int characterClass, string purchaseType)
        {
            JToken row = Table("character").FirstOrDefault(x => (int)(x["characterClass"] ?? x["characterNum"]) == characterClass);
            return new JObject { ["characterNum"] = characterNum, ["characterClass"] = characterClass, ["characterGrade"] = 1, ["enhanceExp"] = 0, ["characterStatus"] = "NORMAL", ["characterPurchaseType"] = purchaseType, ["activeCharacterSkinType"] = row?["defaultSkinCode"] };
        }

        public JToken Field(int code)
        {
            return Table("fieldType").FirstOrDefault(x => (int)x["code"] == code);
        }

        private bool NicknameTaken(string nickname)
        {
            lock (_accounts)
                return _accounts.Any(x => x.nickname == nickname);
        }

        private IEnumerable<Account> Others(Account account)
        {
            lock (_accounts)
                return _accounts.Where(x => x != account).ToList();
        }

        private JObject Seat(SocketKind kind, Account account, string roomKey)
        {
            string seat = Guid.NewGuid().ToString("N");
            _server.Sockets.Seats[seat] = account;
            return Ok(new JObject
            {
                ["isChatRestricted"] = false,
                ["ingameServerInfo"] = new JObject
                {
                    ["address"] = _server.SocketUrl(kind), ["battleSeatKey"] = seat, ["roomKey"] = roomKey
                }
            });
        }

        private JObject GameDB()
        {
            var tables = new JObject();
            if (Directory.Exists(_dataFolder))
                foreach (string file in Directory.GetFiles(_dataFolder, "*.json"))
                    if (Path.GetFileNameWithoutExtension(file) != "text")
                        tables[Path.GetFileNameWithoutExtension(file)] = JToken.Parse(File.ReadAllText(file));
            return tables;
        }

        private JArray Table(string name)
        {
            string file = Path.Combine(_dataFolder, name + ".json");
            return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
        }

        private static JObject Ok(JToken result)
        {
            return new JObject { ["cod"] = ErrorCodes.OK, ["eac"] = ErrorCodes.ACTION_NONE, ["rst"] = result };
        }

        private static JObject Error(int code, string message, int action = ErrorCodes.ACTION_NONE)
        {
            return new JObject { ["cod"] = code, ["msg"] = message, ["eac"] = action };
        }
    }
}
