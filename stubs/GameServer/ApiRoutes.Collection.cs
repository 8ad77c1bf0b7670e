// Stand-in for the BlackSurvival game server: the routes of the player's own collection (characters and their
// grades, the lab's perks and presets, friends, records, rankings, the research room's goods).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        private const int ExpPerTicket = 25;

        partial void CollectionRoutes()
        {
            On("GET", @"/characters/(\d+)/record", (p, a, b) => Ok(CharacterRecord(a, int.Parse(p.Groups[1].Value))));
            On("PUT", @"/characters/(\d+)/enhance/(\d+)", (p, a, b) => Enhance(a, int.Parse(p.Groups[1].Value), int.Parse(p.Groups[2].Value)));
            On("PUT", @"/characters/(\d+)/enhance", (p, a, b) => Promote(a, int.Parse(p.Groups[1].Value)));

            On("GET", @"/perk/all/(\d+)", (p, a, b) => Ok(new JObject { ["perkList"] = PerkPresets(a) }));
            On("GET", @"/perk/new/(\d+)", (p, a, b) => Buy(a, "PPE" + PerkPresets(a).Count.ToString("000"), () =>
            {
                JArray presets = PerkPresets(a);
                presets.Add(PerkPreset(a, presets.Max(x => (long)x["pnm"]) + 1, false));
                return new JObject { ["perkList"] = presets };
            }));
            On("POST", @"/perk/set/(\d+)", (p, a, b) =>
            {
                JToken preset = PerkPresets(a).FirstOrDefault(x => (long)x["pnm"] == (long)b["pnm"]);
                JToken main = Perk((int)b["cat"]), first = Perk((int)b["fst"]), second = Perk((int)b["snd"]);
                if (preset == null || main == null || (int)main["level"] != 1 || first == null || (int)first["level"] != 2 || second == null || (int)second["level"] != 3
                    || (int)first["category"] != (int)b["cat"] || (int)second["category"] != (int)b["cat"])
                    return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not a perk set");
                foreach (string field in new[] { "pnn", "cat", "fst", "snd" })
                    preset[field] = b[field];
                return Ok(new JObject { ["perkList"] = PerkPresets(a) });
            });

            On("POST", "/inven/updateActive", (p, a, b) =>
            {
                foreach (JToken changed in b)
                    if (a.inven.FirstOrDefault(x => (long?)x["num"] == (long)changed["num"]) is JToken held)
                    {
                        held["isActivated"] = changed["isActivated"];
                        // A background put on is the lobby's lab's background.
                        if ((string)held["goodsType"] == "BACKGROUND" && (bool?)changed["isActivated"] == true)
                            Labs(a).First(x => (string)x["labType"] == "NORMAL")["bgSubType"] = held["subType"];
                    }
                return Ok(new JObject { ["invenGoodsList"] = a.inven });
            });
            On("GET", @"/inven/(use|sell)/(\w+)/(\w+)", (p, a, b) =>
            {
                JToken ticket = a.InvenGoods(p.Groups[2].Value, p.Groups[3].Value);
                if (ticket == null || (int)ticket["amount"] <= 0)
                    return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not held");
                ticket["amount"] = (int)ticket["amount"] - 1;
                if (p.Groups[1].Value == "use")
                    a.inven.Add(new JObject { ["num"] = a.inven.Count + 1, ["goodsType"] = "EXPERIENCE_SKIN", ["subType"] = p.Groups[3].Value, ["amount"] = 1, ["expireDtm"] = DateTime.Now.AddDays(1) });
                return Ok(new JObject { ["invenGoodsList"] = a.inven });
            });
            On("GET", @"/inven/(\w+)", (p, a, b) => Ok(new JObject { ["invenGoodsList"] = new JArray(a.inven.Where(x => (string)x["goodsType"] == p.Groups[1].Value)) }));

            On("GET", @"/community/(\d+)/friends", (p, a, b) => Ok(new JObject { ["userFriendList"] = Friends(a) }));
            On("GET", @"/community/(\d+)/find/(.+)", (p, a, b) =>
            {
                string nickname = Uri.UnescapeDataString(p.Groups[2].Value);
                Account found;
                lock (_accounts)
                    found = _accounts.FirstOrDefault(x => x.nickname == nickname);
                return found == null ? Error(ErrorCodes.FAILED_FIND_USER, "no user") : Ok(new JObject { ["userFriend"] = FriendInfo(a, found) });
            });
            On("GET", @"/community/(\d+)/requests/send", (p, a, b) => Ok(new JObject
            {
                ["userRequestList"] = SentRequests(a), ["userFriendList"] = new JArray(Others(a).Where(x => !a.friends.Contains(x.userNum)).Select(x => FriendInfo(a, x)))
            }));
            On("GET", @"/community/(\d+)/requests/receive", (p, a, b) => Ok(new JObject { ["userRequestList"] = ReceivedRequests(a) }));
            On("POST", @"/community/(\d+)/requests/(\d+)", (p, a, b) =>
            {
                long friend = long.Parse(p.Groups[2].Value);
                if (friend == a.userNum)
                    return Error(ErrorCodes.CANNOT_ADD_MYSELF, "oneself");
                if (Find(friend) == null)
                    return Error(ErrorCodes.FAILED_FIND_USER, "no user");
                if (a.friends.Contains(friend))
                    return Error(ErrorCodes.ALREADY_REGISTED_FRIEND, "already a friend");
                if (a.sentRequests.Contains(friend))
                    return Error(ErrorCodes.CANNOT_SEND_SAME_REQUEST, "already requested");
                a.sentRequests.Add(friend);
                a.requestedAt[friend] = DateTime.Now;
                return Ok(new JObject { ["userRequestList"] = SentRequests(a) });
            });
            On("DELETE", @"/community/(\d+)/requests/(\d+)", (p, a, b) =>
            {
                a.sentRequests.Remove(long.Parse(p.Groups[2].Value));
                return Ok(new JObject { ["userRequestList"] = SentRequests(a) });
            });
            On("PUT", @"/community/(\d+)/requests/(\d+)/(accept|reject)", (p, a, b) =>
            {
                Account sender = Find(long.Parse(p.Groups[2].Value));
                if (sender == null || !sender.sentRequests.Remove(a.userNum))
                    return Error(ErrorCodes.ALREADY_CANCELED_REQUE, "no such request");
                if (p.Groups[3].Value == "accept")
                {
                    if (a.friends.Contains(sender.userNum))
                        return Error(ErrorCodes.ALREADY_REGISTED_FRIEND, "already a friend");
                    a.friends.Add(sender.userNum);
                    sender.friends.Add(a.userNum);
                    a.friendSince[sender.userNum] = sender.friendSince[a.userNum] = DateTime.Now;
                }
                return Ok(new JObject { ["userRequestList"] = ReceivedRequests(a) });
            });
            On("PUT", @"/community/(\d+)/requests/reject", (p, a, b) =>
            {
                foreach (Account sender in Others(a))
                    sender.sentRequests.Remove(a.userNum);
                return Ok(new JObject { ["userRequestList"] = ReceivedRequests(a) });
            });
            On("POST", @"/community/(\d+)/friends/delete", (p, a, b) =>
            {
                foreach (long friend in b.Select(x => (long)x))
                {
                    a.friends.Remove(friend);
                    Find(friend)?.friends.Remove(a.userNum);
                }
                return Ok(new JObject { ["userFriendList"] = Friends(a) });
            });
            On("PUT", @"/community/(\d+)/invites/([^/]+)/(accept|reject)", (p, a, b) =>
            {
                JToken invite = a.invites.FirstOrDefault(x => (string)x["requestMatchingkey"] == p.Groups[2].Value);
                if (invite == null)
                    return Error(ErrorCodes.CANNOT_FIND_GAME_ROOM, "no such room");
                invite.Remove();
                return Ok(new JObject { ["userRequestList"] = ReceivedRequests(a) });
            });

            On("GET", @"/battle/record/detailAll/(\d+)/(\d+)", (p, a, b) => Ok(SeasonRecord(int.Parse(p.Groups[1].Value), Find(long.Parse(p.Groups[2].Value)), null)));
            On("GET", @"/battle/record/all/(\d+)/(\d+)/(\d+)", (p, a, b) => Ok(SeasonRecord(int.Parse(p.Groups[1].Value), Find(long.Parse(p.Groups[2].Value)), int.Parse(p.Groups[3].Value))));
            On("GET", @"/battle/record/character/(\d+)/(\d+)/(\d+)/(\d+)", (p, a, b) => Ok(new JObject
            {
                ["recordDetail"] = SeasonRecord(int.Parse(p.Groups[1].Value), Find(long.Parse(p.Groups[2].Value)), int.Parse(p.Groups[3].Value))["recordDetailList"]
                    .FirstOrDefault(x => (int)x["characterClass"] == int.Parse(p.Groups[4].Value))
            }));

            On("GET", "/rankings/league", (p, a, b) => Ok(Rankings(a, x => x.league == a.league)));
            On("GET", "/rankings/top", (p, a, b) => Ok(Rankings(a, x => true)));

            On("GET", @"/lab/all/(\d+)", (p, a, b) => Ok(new JObject { ["labList"] = Labs(a) }));
            On("GET", @"/lab/main/(\d+)", (p, a, b) =>
            {
                JToken lab = Labs(a).FirstOrDefault(x => (long)x["labNum"] == long.Parse(p.Groups[1].Value));
                if (lab == null)
                    return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "no such lab");
                lab.Remove();
                a.labs.Insert(0, lab);
                return Ok(new JObject { ["labList"] = a.labs });
            });
            On("GET", @"/lab/new/(\d+)", (p, a, b) => Buy(a, "ALE001", () =>
            {
                var lab = new JObject { ["labNum"] = Labs(a).Max(x => (long)x["labNum"]) + 1, ["labType"] = "AVATAR", ["bgSubType"] = "BASIC", ["labComponentList"] = new JArray() };
                a.labs.Add(lab);
                return new JObject { ["labInfo"] = lab };
            }));
            // A lab keeps the background and the furniture and avatars the player holds.
            On("POST", @"/lab/set/(\d+)", (p, a, b) =>
            {
                JToken lab = Labs(a).FirstOrDefault(x => (long)x["labNum"] == long.Parse(p.Groups[1].Value));
                string background = (string)b["bgSubType"];
                if (lab == null || background != "BASIC" && a.InvenGoods("BACKGROUND", background) == null)
                    return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not held");
                // The client numbers a component's goods type; what it names is held when the inventory holds its kind.
                var components = new JArray(((JArray)b["labComponentList"] ?? new JArray()).Where(x => a.inven.Any(held => (string)held["subType"] == (string)x["subType"])));
                lab["bgSubType"] = background;
                lab["labComponentList"] = components;
                return Ok(new JObject { ["labList"] = a.labs });
            });

            On("GET", "/navpreset", (p, a, b) => Ok(new JObject { ["navPresetGroups"] = NavPresetGroups(a) }));
            On("POST", "/navpreset/preset", (p, a, b) =>
            {
                JObject group = NavPresetGroups(a).Cast<JObject>().FirstOrDefault(x => (long)x["groupId"] == (long)b["groupId"]);
                if (group == null || Table("item").All(x => (int)x["code"] != (int)b["item"]) && (int)b["item"] != 0)
                    return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "no such preset");
                JArray presets = (JArray)group["presets"];
                presets.Where(x => (int)x["slotNum"] == (int)b["slotNum"]).ToList().ForEach(x => x.Remove());
                presets.Add(new JObject { ["presetId"] = (long)group["groupId"] * 100 + (int)b["slotNum"], ["groupId"] = group["groupId"], ["slotNum"] = b["slotNum"], ["item"] = b["item"] });
                return Ok(new JObject { ["navPresetGroups"] = NavPresetGroups(a) });
            });
            On("GET", @"/navpreset/group/add/(.*)", (p, a, b) => Buy(a, "NPE00" + NavPresetGroups(a).Count, () =>
            {
                JObject group = NavPresetGroup(NavPresetGroups(a).Count, Uri.UnescapeDataString(p.Groups[1].Value));
                NavPresetGroups(a).Add(group);
                return new JObject { ["navPresetGroup"] = group };
            }));
            On("GET", @"/navpreset/group/reset/(\d+)", (p, a, b) => WithNavPresetGroup(a, long.Parse(p.Groups[1].Value), g => g["presets"] = new JArray()));
            On("POST", "/navpreset/group", (p, a, b) => WithNavPresetGroup(a, (long)b["groupId"], g => g["groupName"] = b["groupName"]));
        }

        // The season the server runs: every match it ran belongs to it, a history that names another season to that one
        // (the client counts seasons from its version's major and reviews the one before).
        public const int Season = 2;

        // The server's battle mode of a match's play mode (a history's gameMode is the client's PlayMode number): normal 20,
        // rank 30, team 40 and 41.
        private static int BattleMode(JToken history)
        {
            int mode = (int?)history["gameMode"] ?? 0;
            switch (mode)
            {
                case MatchState.RANK: return 30;
                case MatchState.TEAM: return 40;
                case MatchState.TEAM_PRIVATE: return 41;
                default: return mode >= 20 ? mode : 20;
            }
        }

        // The mastery grades in the client's order (VeteranGrade): a grade counts as its place.
        public static readonly string[] Grades = { "NONE", "E_PLUS", "D_PLUS", "C", "C_PLUS", "B_PLUS", "A_PLUS", "SS", "SEVEN", "NINE", "ELEVEN" };

        // A game's mastery grade: the grade of the rank (a masteryRank row) its top mastery (the first of the highest familiarity) had.
        private static int MasteryGrade(JObject history, JArray ranks)
        {
            Func<JToken, double> familiarity = x => ((double?)x["baseFamiliarity"] ?? 0) + ((double?)x["addFamiliarity"] ?? 0);
            JToken top = ((JArray)history["familiarities"] ?? new JArray()).Where(x => familiarity(x) > 0).OrderByDescending(familiarity).FirstOrDefault();
            JToken rank = top == null ? null : ranks.FirstOrDefault(x => (int?)x["masteryId"] == (int?)top["masteryRank"]);
            return rank == null ? 0 : Array.IndexOf(Grades, (string)rank["grade"]);
        }

        private static JObject RadarInfo(IEnumerable<JObject> played, string league, int characterClass, Func<JObject, int> masteryGrade)
        {
            List<JObject> list = played.ToList();
            Func<Func<JObject, double>, double> mean = value => list.Count == 0 ? 0 : list.Average(value);
            Func<string, double> average = field => mean(x => (double?)x[field] ?? 0);
            return new JObject
            {
                ["league"] = league, ["characterClass"] = characterClass, ["level"] = average("characterLevel"), ["mastery"] = mean(x => masteryGrade(x)),
                ["aliveTime"] = average("playTimeSeconds"),
                ["damage"] = average("playerHitDamage"), ["killMob"] = average("monsterKill"), ["avgPlaySec"] = average("playTimeSeconds")
            };
        }

        // A season's records of a player (all battle modes, or one): per mode and character, the whole, and the radar averages
        // of the player and of each league's players (by the league their best of the season reached).
        private JObject SeasonRecord(int season, Account account, int? battleMode)
        {
            Func<JObject, bool> inSeason = x => ((int?)x["season"] ?? Season) == season;
            JArray ranks = Table("masteryRank");
            Func<JObject, int> masteryGrade = x => MasteryGrade(x, ranks);
            List<JObject> played = account != null ? account.battleHistories.Where(x => inSeason(x) && (battleMode == null || BattleMode(x) == battleMode)).ToList() : new List<JObject>();
            var details = new JArray(played.GroupBy(x => (BattleMode(x), (int?)x["characterClass"] ?? 0)).Select(g => new JObject
            {
                ["battleMode"] = g.Key.Item1, ["characterClass"] = g.Key.Item2, ["characterSkinType"] = g.Last()["characterSkinType"],
                ["playCount"] = g.Count(), ["winCount"] = g.Count(x => (bool?)x["isWin"] == true), ["playerKillCount"] = g.Sum(x => (int?)x["playerKill"] ?? 0),
                ["assistCount"] = g.Sum(x => (int?)x["assistCount"] ?? 0), ["deadCount"] = g.Sum(x => (int?)x["deadCount"] ?? 0),
                ["monsterKillCount"] = g.Sum(x => (int?)x["monsterKill"] ?? 0), ["totalPlayTime"] = g.Sum(x => (int?)x["playTimeSeconds"] ?? 0),
                ["gainRankPoint"] = g.Sum(x => (int?)x["gainRankPoint"] ?? 0), ["playerHitDamage"] = g.Sum(x => (int?)x["playerHitDamage"] ?? 0),
                ["topPlayerKillCount"] = g.Max(x => (int?)x["playerKill"] ?? 0), ["topMonsterKillCount"] = g.Max(x => (int?)x["monsterKill"] ?? 0),
                ["topPlayerHitDamage"] = g.Max(x => (int?)x["playerHitDamage"] ?? 0),
                ["attackEnemyCount"] = g.Sum(x => (int?)x["attackEnemyCount"] ?? 0), ["findEnemyCount"] = g.Sum(x => (int?)x["findEnemyCount"] ?? 0),
                ["searchCount"] = g.Sum(x => (int?)x["searchCount"] ?? 0), ["shiftFieldCount"] = g.Sum(x => (int?)x["shiftFieldCount"] ?? 0),
                ["topActiveSkillCombat"] = g.Max(x => (int?)x["activeSkillCombat"] ?? 0), ["topActiveSkillField"] = g.Max(x => (int?)x["activeSkillField"] ?? 0),
                ["averageMastery"] = g.Average(masteryGrade)
            }));
            List<Account> everyone;
            lock (_accounts)
                everyone = _accounts.ToList();
            // A player's best of the season: the points its games left (and this season's, the points held now).
            Func<Account, int> best = x => Math.Max(season == Season ? x.leaguePoint : 0, x.battleHistories.Where(inSeason).Select(y => (int?)y["leaguePoint"] ?? 0).DefaultIfEmpty().Max());
            int bestLeaguePoint = account == null ? 0 : best(account);
            JArray leagues = Table("league");
            return new JObject
            {
                ["recordDetailList"] = details,
                ["battleRecord"] = new JObject
                {
                    ["totalBattle"] = played.Count, ["rankWin"] = played.Count(x => BattleMode(x) == 30 && (bool?)x["isWin"] == true),
                    ["characterKill"] = played.Sum(x => (int?)x["playerKill"] ?? 0), ["averageRank"] = played.Where(x => BattleMode(x) == 30).Select(x => (int?)x["rank"] ?? 0).DefaultIfEmpty().Average(),
                    ["bestLeaguePoint"] = bestLeaguePoint, ["carnivBattle"] = account?.carnivBattle ?? 0
                },
                ["myRadarInfoList"] = played.Count == 0 ? null : new JArray(RadarInfo(played, "NONE", 0, masteryGrade)),
                ["userRadarInfoList"] = played.Count == 0 ? null : new JArray(everyone.GroupBy(x => LeagueAt(leagues, best(x)))
                    .Select(g => RadarInfo(g.SelectMany(x => x.battleHistories.Where(inSeason)), g.Key, 0, masteryGrade)))
            };
        }

        private static JArray Labs(Account account)
        {
            return account.labs ?? (account.labs = new JArray(new JObject
            {
                ["labNum"] = account.userNum, ["labType"] = "NORMAL", ["bgSubType"] = "BASIC", ["labComponentList"] = new JArray()
            }, new JObject
            {
                ["labNum"] = account.userNum + 1, ["labType"] = "AVATAR", ["bgSubType"] = "BASIC", ["labComponentList"] = new JArray()
            }));
        }

        // The players of the rankings (of one league, or the first hundred of all) by their league points, and where the
        // player stands among them.
        private JObject Rankings(Account account, Func<Account, bool> ranked)
        {
            List<Account> order;
            lock (_accounts)
                order = _accounts.Where(ranked).OrderByDescending(x => x.leaguePoint).ThenBy(x => x.userNum).ToList();
            Func<Account, JObject> ranking = x => new JObject { ["rank"] = order.IndexOf(x) + 1, ["league"] = x.league, ["nickname"] = x.nickname, ["rankPoint"] = x.leaguePoint };
            return new JObject
            {
                ["rankings"] = new JArray(order.Take(100).Select(ranking)),
                ["myRanking"] = order.Contains(account) ? ranking(account) : new JObject { ["rank"] = 0, ["league"] = account.league, ["nickname"] = account.nickname, ["rankPoint"] = account.leaguePoint }
            };
        }

        // A player as another one sees it in the community (FriendInformation).
        private static JObject FriendInfo(Account viewer, Account x)
        {
            JObject user = x.User();
            return new JObject
            {
                ["friendUserNum"] = x.userNum, ["nickname"] = x.nickname, ["league"] = user["league"], ["rankPoint"] = user["leaguePoint"] ?? 0,
                ["lastLoginDtm"] = x.lastLogin, ["addDtm"] = viewer.friendSince.TryGetValue(x.userNum, out DateTime since) ? since : x.lastLogin
            };
        }

        private JArray Friends(Account account)
        {
            return new JArray(account.friends.Select(Find).Where(x => x != null).Select(x => FriendInfo(account, x)));
        }

        private static JObject FriendRequest(Account sender, Account receiver, Account shown)
        {
            return new JObject
            {
                ["index"] = sender.userNum, ["requestType"] = "FRIEND_ADD", ["sendUserNum"] = sender.userNum, ["recieveUserNum"] = receiver.userNum,
                ["senderNickname"] = sender.nickname, ["nickname"] = shown.nickname, ["league"] = shown.User()["league"],
                ["addDtm"] = sender.requestedAt.TryGetValue(receiver.userNum, out DateTime at) ? at : DateTime.Now
            };
        }

        private JArray SentRequests(Account account)
        {
            return new JArray(account.sentRequests.Select(Find).Where(x => x != null).Select(x => FriendRequest(account, x, x)));
        }

        private JArray ReceivedRequests(Account account)
        {
            var received = new JArray(Others(account).Where(x => x.sentRequests.Contains(account.userNum)).Select(x => FriendRequest(x, account, x)));
            foreach (JToken invite in account.invites)
                received.Add(invite.DeepClone());
            return received;
        }

        // Buys a product with the account's gold or gem and then hands over what it gives.
        private JObject Buy(Account account, string productId, Func<JObject> give)
        {
            JToken product = Table("product").FirstOrDefault(x => (string)x["productId"] == productId);
            string method = (string)product?["purchaseMethod"];
            if (method != "GEM" && method != "GOLD")
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not purchasable");
            long price = (long)product["price"];
            if ((method == "GEM" ? account.gem : account.gold) < price)
                return Error(method == "GEM" ? ErrorCodes.RACK_OF_GEM : ErrorCodes.RACK_OF_GOLD, "not enough " + method);
            if (method == "GEM")
                account.gem -= price;
            else
                account.gold -= price;
            JObject given = give();
            given["userAsset"] = account.UserAsset();
            return Ok(given);
        }

        private JToken Perk(int id)
        {
            return Table("perk").FirstOrDefault(x => (int)x["id"] == id);
        }

        // A new preset holds the first perk set of the table: its first main perk and that one's base perks.
        private JObject PerkPreset(Account account, long num, bool active)
        {
            JToken main = Table("perk").First(x => (int)x["level"] == 1);
            Func<int, JToken> base_ = level => Table("perk").First(x => (int)x["category"] == (int)main["category"] && (int)x["level"] == level);
            return new JObject { ["pnm"] = num, ["unm"] = account.userNum, ["pnn"] = "DEFAULT", ["cat"] = main["id"], ["fst"] = base_(2)["id"], ["snd"] = base_(3)["id"], ["act"] = active };
        }

        private JArray PerkPresets(Account account)
        {
            return account.perkPresets ?? (account.perkPresets = new JArray(PerkPreset(account, 1, true)));
        }

        private static JObject NavPresetGroup(int groupNum, string name)
        {
            return new JObject { ["groupId"] = groupNum + 1, ["groupNum"] = groupNum, ["groupName"] = name, ["presets"] = new JArray() };
        }

        private JArray NavPresetGroups(Account account)
        {
            return account.navPresetGroups ?? (account.navPresetGroups = new JArray(NavPresetGroup(0, string.Empty)));
        }

        private JObject WithNavPresetGroup(Account account, long groupId, Action<JObject> change)
        {
            JObject group = NavPresetGroups(account).Cast<JObject>().FirstOrDefault(x => (long)x["groupId"] == groupId);
            if (group == null)
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "no such group");
            change(group);
            return Ok(new JObject { ["navPresetGroup"] = group });
        }

        // Every character of the game as the player has it: those not owned with no purchase, the first grade and their
        // default skin.
        private JArray AllCharacters(Account account)
        {
            var all = new JArray();
            foreach (JToken row in Table("character"))
            {
                int characterClass = (int)(row["characterClass"] ?? row["characterNum"]);
                JObject character = (JObject)account.Character(characterClass)?.DeepClone() ?? new JObject
                {
                    ["characterNum"] = 0, ["characterClass"] = characterClass, ["characterGrade"] = 1, ["enhanceExp"] = 0,
                    ["characterStatus"] = "NORMAL", ["characterPurchaseType"] = "NONE"
                };
                if (character["activeCharacterSkinType"] == null)
                    character["activeCharacterSkinType"] = row["defaultSkinCode"];
                all.Add(character);
            }
            return all;
        }

        private int MaxExp(JToken character)
        {
            JToken grade = Table("characterGrade").ElementAtOrDefault((int)character["characterGrade"]);
            return grade == null ? 0 : (int)grade["p_maxExp"];
        }

        // Adaptation: the doses (exp tickets) the player holds are used first, each one beyond them is bought with gold at
        // the product's price; the answer brings the doses left.
        private JObject Enhance(Account account, int characterClass, int amount)
        {
            JToken character = account.Character(characterClass);
            JToken product = Table("product").FirstOrDefault(x => (string)x["goods"]?["goodsType"] == "INSTANT" && (string)x["goods"]["subType"] == "CHARACTER_EXP_25");
            if (character == null || product == null || amount <= 0)
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not enhanceable");
            JToken doses = account.InvenGoods("TICKET", "CHARACTER_EXP_25");
            int used = Math.Min((int?)doses?["amount"] ?? 0, amount);
            long price = (long)product["price"] * (amount - used);
            if (account.gold < price)
                return Error(ErrorCodes.RACK_OF_GOLD, "not enough GOLD");
            account.gold -= price;
            if (doses != null)
                doses["amount"] = (int)doses["amount"] - used;
            character["enhanceExp"] = Math.Min((int)character["enhanceExp"] + ExpPerTicket * amount, MaxExp(character));
            return Ok(new JObject { ["character"] = character, ["invenGoods"] = doses?.DeepClone(), ["userAsset"] = account.UserAsset() });
        }

        // Promotion: a character whose adaptation is full goes up a grade and starts the next one empty.
        private JObject Promote(Account account, int characterClass)
        {
            JToken character = account.Character(characterClass);
            if (character == null || (int)character["characterGrade"] >= 5 || (int)character["enhanceExp"] < MaxExp(character))
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not promotable");
            character["characterGrade"] = (int)character["characterGrade"] + 1;
            character["enhanceExp"] = 0;
            return Ok(new JObject { ["character"] = character });
        }

        // The experiment diary of a character: plays, kills, wins, top-three finishes and plays again (the interview),
        // counted from the matches played with it; a record is complete once its count reaches the diary's factor.
        private JObject CharacterRecord(Account account, int characterClass)
        {
            List<JObject> played = account.battleHistories.Where(x => (int?)x["characterClass"] == characterClass).ToList();
            long[] values =
            {
                played.Count, played.Sum(x => (int?)x["playerKill"] ?? 0), played.Count(x => (bool?)x["isWin"] == true),
                played.Count(x => ((int?)x["rank"] ?? 99) <= 3), played.Count
            };
            JToken diaries = Table("character").FirstOrDefault(x => (int)(x["characterClass"] ?? x["characterNum"]) == characterClass)?["diary"]?["characterDiaries"];
            var completed = new JArray();
            for (int i = 0; diaries != null && i < diaries.Count() && i < values.Length; i++)
                if (values[i] >= (long)diaries[i]["factor"])
                    completed.Add(i);
            return new JObject { ["values"] = new JArray(values), ["completedTypes"] = completed };
        }
    }
}
