// Stand-in for the BlackSurvival game server: the routes of quests, the Aglaia pass, tournaments, mail, notices and
// the avatar room, answered from what each account holds and the game data.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        // The client's ErrorType numbers of the errors these routes answer with.
        private const int QUEST_ALREADY_REWARDED = 72;
        private const int NO_GOODS_EXIST = 53;
        private const int MINI_LEAGUE_NOT_FINISHED_YET = 39;
        private const int ALREADY_OWN_PERSIST_GOODS = 4;
        private const int RACK_OF_EXPERIMENT_MEMORY = 76;

        // AcE_AGLAIA_PASS_STATUS.ACTIVE
        private const int PASS_ACTIVE = 1;
        private const int QUEST_NOT_CLEARED = 71; // PURCHASE_CONDITION_NOT_SATISFIED

        // The client's QuestRenewalType in its order.
        private static readonly string[] QuestRenewalTypes = { "NONE", "AGLAIA_PASS", "DAILY", "DAILY_EVENT", "GEM_EVENT", "VOTE_SPEND_EVENT", "WEEKLY", "TUTORIAL" };

        // The tournament running now, started by the operators (a test's own call): none by default.
        public DateTime? TournamentStart;

        public void StartTournament(DateTime start)
        {
            TournamentStart = start;
        }

        // The day the server's calendar reads (the weekend, when the Tomas mode's preliminary is free, is its): the machine's
        // unless a test's own call sets one.
        public DateTime? Today;

        private DateTime ServerTime { get { return (Today?.Date + DateTime.Now.TimeOfDay) ?? DateTime.Now; } }

        private bool Weekend { get { return ServerTime.DayOfWeek == DayOfWeek.Saturday || ServerTime.DayOfWeek == DayOfWeek.Sunday; } }

        private const int TOURNAMENT_ALREADY_JOIN = 84;
        private const int TOURNAMENT_DO_NOT_PARTICIPATE = 85;
        private const int TOURNAMENT_INELIGIBLE_LEAGUE = 86;
        private const int TOURNAMENT_INELIGIBLE_NEXT_STAGE = 87;
        private const int TOURNAMENT_NOT_IN_PROGRESS = 89;
        private const int RACK_OF_TOURNAMENT_TICKET = 81;
        private const int RACK_OF_TOURNAMENT_POINT = 80;

        private static long Micros(DateTime time)
        {
            return new DateTimeOffset(time).ToUnixTimeMilliseconds() * 1000;
        }

        // The stage the running tournament is at: each lasts its matching and playing time; 0 when none runs.
        private int TournamentStage(JToken schedule)
        {
            if (TournamentStart == null || DateTime.Now < TournamentStart.Value)
                return 0;
            int stage = 1 + (int)((DateTime.Now - TournamentStart.Value).TotalMinutes / ((int)schedule["matchingDuration"] + (int)schedule["stageDuration"]));
            return stage > (int)schedule["maxStage"] ? 0 : stage;
        }

        private JObject TournamentSummary(Account account)
        {
            JToken schedule = Table("tournament").First();
            int stage = TournamentStage(schedule);
            // Between tournaments the summary names the next one, due tomorrow unless a start was set.
            DateTime start = TournamentStart ?? DateTime.Today.AddDays(1);
            List<Account> players;
            lock (_accounts)
                players = _accounts.Where(x => x.tournamentEntries.Count > 0).ToList();
            return new JObject
            {
                ["tournament"] = new JObject { ["md"] = schedule["mode"], ["sd"] = Micros(start) },
                ["leagueBorder"] = account.tournamentEntries.FirstOrDefault()?["leagueBorder"] ?? LeagueBorderOf(account.league), ["stage"] = stage, ["serverTime"] = Micros(ServerTime),
                ["modeSetting"] = new JObject { ["md"] = schedule["matchingDuration"], ["sd"] = schedule["stageDuration"], ["ms"] = schedule["maxStage"] },
                ["stateList"] = new JArray(schedule["leagueBorders"].Select(border => new JObject
                {
                    ["LeagueBorder"] = border, ["participantCount"] = players.Count(x => x.tournamentEntries.Any(e => (int)e["stage"] == stage && (string)e["leagueBorder"] == (string)border)),
                    ["totalReward"] = schedule["prize"]
                })),
                ["userEntryList"] = account.tournamentEntries, ["rank"] = 0, ["totalParticipant"] = players.Count, ["isFinished"] = false,
                ["typeTicketMap"] = new JObject { [((int)Enum.Parse(typeof(TournamentModes), (string)schedule["mode"])).ToString()] = schedule["ticketCost"] }
            };
        }

        // The entrants of the league the player entered in the running tournament and its prize, as the matching socket tells them.
        public JObject TournamentParticipants(Account account)
        {
            JToken state = TournamentSummary(account)["stateList"].FirstOrDefault(x => (string)x["LeagueBorder"] == (string)account.tournamentEntries.FirstOrDefault()?["leagueBorder"]);
            return new JObject { ["count"] = state?["participantCount"] ?? 0, ["reward"] = state?["totalReward"] ?? 0 };
        }

        // A tournament match's place, kept on its stage's entry, and what it gives, kept on the account: ten tournament points
        // for each place from the last up to its own (twice so in the final, the schedule's last stage), and five gems a kill.
        private JObject TournamentResult(Account account, int rank, int players, int kills)
        {
            JToken entry = account.tournamentEntries.LastOrDefault();
            if (entry != null)
                entry["ranking"] = rank;
            bool final = (int?)entry?["stage"] == (int)Table("tournament").First()["maxStage"];
            int points = (players - rank + 1) * 10 * (final ? 2 : 1);
            int gems = kills * 5;
            account.AddAsset("TOURNAMENT_POINT", points);
            account.gem += gems;
            return new JObject
            {
                ["tournamentleagueBorder"] = entry?["leagueBorder"] ?? "NONE", ["tournamentFinalStage"] = final, ["tournamentBonusTP"] = points, ["tournamentKillBonusGem"] = gems
            };
        }

        // The client's TournamentMode in its order.
        private enum TournamentModes { None, Nadja, Tomas, Angelica, Mage }

        // The tournament league a league plays in: its family (FOX1, FOX2 -> FOX), none for the herbivore leagues.
        private static string LeagueBorderOf(string league)
        {
            return Enum.GetNames(typeof(LeagueBorders)).Skip(1).FirstOrDefault(b => league.StartsWith(b)) ?? "NONE";
        }

        // The client's LeagueBorder in its order.
        private enum LeagueBorders { NONE, FOX, WOLF, LION, BEAR, DRAGON }

        // Its score: in the running tournament's ranking the prize won (the league's prize to the final's winner), in the
        // accrued one the player's tournament points.
        private JArray TournamentRanks(Func<Account, bool> which, bool accrued)
        {
            JToken schedule = Table("tournament").First();
            List<Account> players;
            lock (_accounts)
                players = _accounts.Where(x => x.tournamentEntries.Count > 0 && which(x)).ToList();
            // Ranked by the stage reached, then by the place taken at it (a place not yet decided last); the accrued ranking by
            // its score, the most points first.
            players = accrued ? players.OrderByDescending(x => x.Asset("TOURNAMENT_POINT")).ToList()
                : players.OrderByDescending(x => x.tournamentEntries.Count).ThenBy(x => (uint)((int)x.tournamentEntries.Last()["ranking"] - 1)).ToList();
            return new JArray(players.Select((x, i) => new JObject
            {
                ["un"] = x.userNum, ["nn"] = x.nickname, ["lg"] = x.tournamentEntries[0]["leagueBorder"], ["rk"] = i + 1,
                ["sc"] = accrued ? x.Asset("TOURNAMENT_POINT") : x.tournamentEntries.Any(e => (int)e["stage"] == (int)schedule["maxStage"] && (int)e["ranking"] == 1) ? (long)schedule["prize"] : 0, ["wc"] = x.tournamentEntries.Count(e => (int)e["ranking"] == 1), ["tel"] = x.tournamentEntries
            }));
        }

        // The character vote's tallies: each season's candidates (character classes) with their votes counted by the end
        // of each of its ten days.
        public readonly JArray VoteTallies = new JArray
        {
            new JObject { ["season"] = 1, ["characterClass"] = 1, ["daily"] = new JArray(20, 50, 80, 110, 150, 180, 210, 240, 270, 300) },
            new JObject { ["season"] = 1, ["characterClass"] = 2, ["daily"] = new JArray(30, 60, 70, 90, 100, 105, 110, 115, 118, 120) },
            new JObject { ["season"] = 1, ["characterClass"] = 3, ["daily"] = new JArray(10, 20, 30, 40, 50, 60, 65, 70, 75, 80) }
        };

        // The season's tallies as the client's VoteCharacterRank rows: one a candidate a day, ranked by that day's votes.
        private JArray VoteRanks(int season)
        {
            var tallies = VoteTallies.Where(t => (int)t["season"] == season).ToList();
            var rows = new JArray();
            for (int day = 1; day <= 10; day++)
                foreach (JToken tally in tallies)
                    rows.Add(new JObject
                    {
                        ["snm"] = season, ["chc"] = tally["characterClass"], ["pha"] = 200, ["phd"] = day, ["vcn"] = tally["daily"][day - 1],
                        ["rnk"] = 1 + tallies.Count(t => (int)t["daily"][day - 1] > (int)tally["daily"][day - 1])
                    });
            return rows;
        }

        // The promotions the game's operators post, shown in the notice popup; a test may post more or take them down.
        public readonly JArray PromotionNotices = new JArray
        {
            new JObject { ["id"] = 1, ["imageUrl"] = string.Empty }, new JObject { ["id"] = 2, ["imageUrl"] = string.Empty }
        };

        // The notices of a kind: the promotions, or one for each episode of the Aglaia pass, in order.
        private JArray Notices(string type)
        {
            if (type != "AGLAIA_PASS")
                return PromotionNotices;
            return new JArray(Table("aglaiaPass").Select(r => (int)r["episode"]).Distinct().OrderBy(e => e).Select(e => new JObject { ["id"] = e, ["imageUrl"] = string.Empty }));
        }

        partial void ProgressRoutes()
        {
            On("GET", "/quest/all", (p, a, b) => Ok(new JObject { ["isExistExpiredReward"] = false, ["progressList"] = a.Quests(Table("quest")) }));
            On("GET", @"/quest/clear/(\d+)", (p, a, b) => ClearQuest(a, long.Parse(p.Groups[1].Value)));
            On("GET", @"/quest/allClear/(\d+)", (p, a, b) =>
            {
                string renewal = QuestRenewalTypes[int.Parse(p.Groups[1].Value)];
                var cleared = new JArray();
                foreach (JToken quest in a.Quests(Table("quest")).Where(q => (string)q["renewalType"] == renewal && (bool)q["cleared"] && !(bool)q["rewarded"]).ToList())
                    cleared.Add(((JObject)ClearQuest(a, (long)quest["questProgressId"])["rst"])["progress"]);
                return Ok(new JObject { ["isExistExpiredReward"] = false, ["progressList"] = cleared, ["userAsset"] = a.UserAsset() });
            });
            On("GET", "/quest/clear/check", (p, a, b) =>
            {
                JArray quests = a.Quests(Table("quest"));
                Func<string, bool> waiting = renewal => quests.Any(q => (string)q["renewalType"] == renewal && (bool)q["cleared"] && !(bool)q["rewarded"]);
                return Ok(new JObject
                {
                    ["dailyQuestClear"] = waiting("DAILY"), ["weeklyQuestClear"] = waiting("WEEKLY"), ["tutorialQuestClear"] = waiting("TUTORIAL"),
                    ["dailyEventQuestClear"] = waiting("DAILY_EVENT"), ["aPassQuestClear"] = waiting("AGLAIA_PASS")
                });
            });
            On("GET", @"/quest/replaceProgress/(\d+)", (p, a, b) =>
            {
                JArray table = Table("quest");
                JToken quest = a.Quests(table).FirstOrDefault(q => (long)q["questProgressId"] == long.Parse(p.Groups[1].Value));
                if (quest == null)
                    return Error(QUEST_NOT_CLEARED, "no such quest");
                if (a.gem < 10)
                    return Error(ErrorCodes.RACK_OF_GEM, "not enough GEM");
                int group = (int)Account.Quest(table, quest)["groupId"];
                JToken next = table.FirstOrDefault(r => (int)r["groupId"] == group && !a.quests.Any(q => (int)q["questId"] == (int)r["id"]));
                if (next == null)
                    return Ok(new JObject { ["quest"] = false });
                a.gem -= 10;
                quest.Replace(a.NewQuest(next));
                return Ok(new JObject { ["quest"] = true, ["userAsset"] = a.UserAsset() });
            });
            On("GET", "/quest/gemEvent", (p, a, b) => Ok(new JObject { ["progressList"] = new JArray(a.Quests(Table("quest")).Where(q => (string)q["renewalType"] == "GEM_EVENT")) }));
            On("GET", "/quest/voteEvent", (p, a, b) => Ok(new JObject { ["progressList"] = new JArray(a.Quests(Table("quest")).Where(q => (string)q["renewalType"] == "VOTE_SPEND_EVENT")) }));
            On("GET", "/mails", (p, a, b) => Ok(new JObject { ["mails"] = a.Mails() }));
            On("PUT", @"/mails/(\d+)/read", (p, a, b) => Mail(a, p, mail =>
            {
                mail["read"] = true;
                return Ok(new JObject());
            }));
            On("PUT", @"/mails/(\d+)/received", (p, a, b) => Mail(a, p, mail =>
            {
                if ((bool)mail["received"] || mail["goods"].Type == JTokenType.Null)
                    return Error(NO_GOODS_EXIST, "nothing to receive");
                mail["read"] = mail["received"] = true;
                JToken goods = mail["goods"];
                JObject provided = Provide(a, (string)goods["goodsType"], (string)goods["subType"], (int)goods["amount"]);
                return Ok(new JObject { ["provideResult"] = provided, ["userAsset"] = a.UserAsset() });
            }));
            On("DELETE", @"/mails/(\d+)", (p, a, b) => Mail(a, p, mail =>
            {
                mail.Remove();
                return Ok(new JObject());
            }));
            On("GET", @"/aglaiaPass/(\d+)/progress/(\d+)", (p, a, b) =>
            {
                JObject pass = a.Pass(int.Parse(p.Groups[2].Value));
                return pass == null ? Error(NO_GOODS_EXIST, "episode not opened")
                    : Ok(new JObject { ["aglaiaPassProgress"] = pass, ["aglaiaPassRewardList"] = PassRewards(a, (int)pass["episode"]) });
            });
            On("POST", @"/aglaiaPass/(\d+)/progress/(\d+)", (p, a, b) =>
            {
                int episode = int.Parse(p.Groups[2].Value);
                if (a.ActivePass() != null || a.Pass(episode) != null || !Table("aglaiaPass").Any(r => (int)r["episode"] == episode))
                    return Error(ALREADY_OWN_PERSIST_GOODS, "episode already opened or another running");
                var pass = new JObject { ["episode"] = episode, ["point"] = 0, ["paid"] = false, ["status"] = PASS_ACTIVE, ["expireDtm"] = DateTime.Today.AddDays(30) };
                a.passes.Add(pass);
                a.Quests(Table("quest"));
                return Ok(new JObject { ["aglaiaPassProgress"] = pass });
            });
            On("PUT", @"/aglaiaPass/progress/(\d+)/status/(\d+)", (p, a, b) => PassChange(a, p, pass =>
            {
                int status = int.Parse(p.Groups[2].Value);
                if (status == PASS_ACTIVE && a.ActivePass() != null && a.ActivePass() != pass)
                    return Error(ALREADY_OWN_PERSIST_GOODS, "another episode is running");
                pass["status"] = status;
                return null;
            }));
            On("PUT", @"/aglaiaPass/progress/(\d+)/paid/(\w+)", (p, a, b) => PassChange(a, p, pass =>
            {
                JToken ticket = Table("product").FirstOrDefault(x => (string)x["goods"]["goodsType"] == "AGLAIA_PASS"
                    && (string)x["goods"]["subType"] == pass["episode"] + (p.Groups[2].Value == "true" ? "_PREMIUM" : ""));
                if (ticket == null || (bool)pass["paid"])
                    return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not purchasable");
                JObject refused = Charge(a, ticket, 1);
                if (refused != null)
                    return refused;
                pass["paid"] = true;
                a.Count(Table("quest"), "AGLAIA_PAID");
                return null;
            }));
            On("PUT", @"/aglaiaPass/progress/(\d+)/point/(\d+)/(\w+)", (p, a, b) => PassChange(a, p, pass =>
            {
                int max = Table("aglaiaPass").Where(r => (int)r["episode"] == (int)pass["episode"]).Max(r => (int)r["point"]);
                int levels = (Math.Min(max, (int)pass["point"] + int.Parse(p.Groups[2].Value)) - (int)pass["point"] + 99) / 100;
                JToken level = Table("product").FirstOrDefault(x => (string)x["goods"]["goodsType"] == "AGLAIA_PASS" && (string)x["goods"]["subType"] == "LEVEL");
                if (level == null || levels <= 0)
                    return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not purchasable");
                JObject refused = Charge(a, level, levels);
                if (refused != null)
                    return refused;
                pass["point"] = Math.Min(max, (int)pass["point"] + levels * 100);
                return null;
            }));
            On("POST", @"/aglaiaPass/reward/(\d+)/(\d+)/(\w+)", (p, a, b) =>
            {
                int episode = int.Parse(p.Groups[1].Value), step = int.Parse(p.Groups[2].Value);
                bool paid = p.Groups[3].Value == "true";
                JToken row = Table("aglaiaPass").FirstOrDefault(r => (int)r["episode"] == episode && (int)r["step"] == step && ((bool?)r["paid"] ?? false) == paid);
                if (row == null || !Reachable(a, row) || Received(a, row))
                    return Error(NO_GOODS_EXIST, "reward not available");
                return Ok(new JObject { ["aglaiaPassReward"] = Receive(a, row), ["userAsset"] = a.UserAsset() });
            });
            On("POST", @"/aglaiaPass/reward/(\d+)/available", (p, a, b) =>
            {
                int episode = int.Parse(p.Groups[1].Value);
                foreach (JToken row in Table("aglaiaPass").Where(r => (int)r["episode"] == episode && Reachable(a, r) && !Received(a, r)).ToList())
                    Receive(a, row);
                return Ok(new JObject { ["aglaiaPassProgress"] = a.Pass(episode), ["aglaiaPassRewardList"] = PassRewards(a, episode), ["userAsset"] = a.UserAsset() });
            });
            On("GET", "/tournament/summary", (p, a, b) => Ok(TournamentSummary(a)));
            On("GET", "/tournament/reset", (p, a, b) => Ok(TournamentSummary(a)));
            On("POST", "/tournament/enter", (p, a, b) =>
            {
                int stage = TournamentStage(Table("tournament").First());
                if (stage == 0 || (int)b["stage"] != stage)
                    return Error(TOURNAMENT_NOT_IN_PROGRESS, "no tournament stage now");
                if (a.tournamentEntries.Any(e => (int)e["stage"] == stage))
                    return Error(TOURNAMENT_ALREADY_JOIN, "already entered");
                string league = b["leagueBorder"].Type == JTokenType.Integer ? Enum.GetName(typeof(LeagueBorders), (int)b["leagueBorder"]) : (string)b["leagueBorder"];
                // The preliminary takes the player's league or a higher one; a later stage, the top three of the stage before, in its league.
                JToken before = a.tournamentEntries.FirstOrDefault(e => (int)e["stage"] == stage - 1);
                if (stage > 1 && before == null)
                    return Error(TOURNAMENT_DO_NOT_PARTICIPATE, "not in the tournament");
                LeagueBorders mine = Enum.Parse<LeagueBorders>(LeagueBorderOf(a.league));
                if (stage == 1 ? mine == LeagueBorders.NONE || Enum.Parse<LeagueBorders>(league) < mine : league != (string)before["leagueBorder"])
                    return Error(TOURNAMENT_INELIGIBLE_LEAGUE, "not a league the player may enter");
                if (stage > 1 && ((int)before["ranking"] < 1 || (int)before["ranking"] > 3))
                    return Error(TOURNAMENT_INELIGIBLE_NEXT_STAGE, "not in the top three");
                // The preliminary takes a ticket, but for the Tomas mode on the server's weekend.
                if (stage == 1 && !(Weekend && (int?)b["tournamentType"] == (int)TournamentModes.Tomas))
                {
                    JToken ticket = a.InvenGoods("TICKET", "TOURNAMENT");
                    if (ticket == null || (int)ticket["amount"] < 1)
                        return Error(RACK_OF_TOURNAMENT_TICKET, "no ticket");
                    ticket["amount"] = (int)ticket["amount"] - 1;
                }
                a.tournamentEntries.Add(new JObject { ["stage"] = stage, ["ranking"] = 0, ["leagueBorder"] = league, ["tournamentMode"] = b["tournamentType"] });
                return Seat(SocketKind.Matching, a, null);
            });
            On("POST", "/tournament/lastUpdate", (p, a, b) => Ok(a.tournamentEntries.LastOrDefault() ?? new JObject()));
            On("GET", @"/tournament/rank/summary(/accrue)?", (p, a, b) =>
            {
                JArray ranks = TournamentRanks(x => true, p.Groups[1].Success);
                // The rows of the league the player entered (the top league for one who has not).
                string league = (string)a.tournamentEntries.FirstOrDefault()?["leagueBorder"] ?? "DRAGON";
                JArray mine = TournamentRanks(x => (string)x.tournamentEntries[0]["leagueBorder"] == league, p.Groups[1].Success);
                return Ok(new JObject
                {
                    ["rankEntry"] = mine.FirstOrDefault(r => (long)r["un"] == a.userNum) ?? new JObject { ["un"] = a.userNum, ["nn"] = a.nickname, ["tel"] = new JArray() },
                    ["rankEntryCount"] = new JObject(Table("tournament").First()["leagueBorders"].Select(border => new JProperty((string)border, ranks.Count(r => (string)r["lg"] == (string)border)))),
                    ["rankEntryList"] = mine
                });
            });
            On("GET", @"/tournament/rank(/accrue)?/(\d+)/(\d+)/(\d+)", (p, a, b) =>
            {
                string border = Enum.GetName(typeof(LeagueBorders), int.Parse(p.Groups[2].Value));
                return Ok(new JObject { ["rankEntryList"] = new JArray(TournamentRanks(x => (string)x.tournamentEntries[0]["leagueBorder"] == border, p.Groups[1].Success)
                    .Skip(int.Parse(p.Groups[3].Value)).Take(int.Parse(p.Groups[4].Value))) });
            });
            On("GET", "/tournament/shop", (p, a, b) =>
            {
                var products = new JArray(Table("product").Where(x => (string)x["purchaseMethod"] == "TOURNAMENT_POINT"));
                return Ok(new JObject { ["productList"] = products, ["showList"] = new JArray(products.Select(x => x["productId"])) });
            });
            On("GET", @"/tournament/shop/purchase/(\w+)", (p, a, b) =>
            {
                JToken product = Table("product").FirstOrDefault(x => (string)x["productId"] == p.Groups[1].Value && (string)x["purchaseMethod"] == "TOURNAMENT_POINT");
                if (product == null)
                    return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not purchasable");
                if (a.Asset("TOURNAMENT_POINT") < (long)product["price"])
                    return Error(RACK_OF_TOURNAMENT_POINT, "not enough TOURNAMENT_POINT");
                a.AddAsset("TOURNAMENT_POINT", -(long)product["price"]);
                JToken goods = product["goods"];
                JObject provided = Provide(a, (string)goods["goodsType"], (string)goods["subType"], (int)goods["amount"]);
                return Ok(new JObject { ["userAsset"] = a.UserAsset(), ["provideResult"] = provided, ["titleCode"] = 0 });
            });
            On("GET", @"/vote/result/(\d+)", (p, a, b) => Ok(new JObject { ["voteRanks"] = VoteRanks(int.Parse(p.Groups[1].Value)) }));
            On("GET", "/miniLeague/join", (p, a, b) =>
            {
                if (a.miniLeague["leagueUser"]["groupId"].Type == JTokenType.Null)
                    a.miniLeague["leagueUser"]["groupId"] = a.userNum;
                return Ok(new JObject { ["miniLeague"] = a.miniLeague });
            });
            On("GET", "/miniLeague/reward", (p, a, b) =>
            {
                if (!(bool)a.miniLeague["group"]["rewardable"])
                    return Error(MINI_LEAGUE_NOT_FINISHED_YET, "no reward yet");
                a.miniLeague["group"]["rewardable"] = false;
                var reward = new JObject { ["goodsType"] = "ASSET", ["subType"] = "GOLD", ["amount"] = 500 };
                Give(a, reward);
                return Ok(new JObject { ["miniLeague"] = a.miniLeague, ["reward"] = reward });
            });
            On("GET", "/quest/shareGameResult", (p, a, b) => Ok(new JObject { ["quest"] = a.Count(Table("quest"), "SHARE_GAME_RESULT") }));
        }

        private JObject Mail(Account account, System.Text.RegularExpressions.Match path, Func<JToken, JObject> change)
        {
            JToken mail = account.Mails().FirstOrDefault(m => (long)m["mailNum"] == long.Parse(path.Groups[1].Value));
            return mail == null ? Error(NO_GOODS_EXIST, "no such mail") : change(mail);
        }

        private JArray PassRewards(Account account, int episode)
        {
            return new JArray(account.passRewards.Where(r => (int)r["episode"] == episode));
        }

        private JObject PassChange(Account account, System.Text.RegularExpressions.Match path, Func<JObject, JObject> change)
        {
            JObject pass = account.Pass(int.Parse(path.Groups[1].Value));
            if (pass == null)
                return Error(NO_GOODS_EXIST, "episode not opened");
            return change(pass) ?? Ok(new JObject { ["aglaiaPassProgress"] = pass, ["userAsset"] = account.UserAsset() });
        }

        // A step's reward is reached when the episode's points reach it; a paid one also needs the paid pass.
        private static bool Reachable(Account account, JToken row)
        {
            JObject pass = account.Pass((int)row["episode"]);
            return pass != null && (int)pass["point"] >= (int)row["point"] && (!((bool?)row["paid"] ?? false) || (bool)pass["paid"]);
        }

        private static bool Received(Account account, JToken row)
        {
            return account.passRewards.Any(r => (int)r["episode"] == (int)row["episode"] && (int)r["step"] == (int)row["step"] && (bool)r["paid"] == ((bool?)row["paid"] ?? false));
        }

        private JObject Receive(Account account, JToken row)
        {
            var reward = new JObject { ["episode"] = row["episode"], ["step"] = row["step"], ["paid"] = (bool?)row["paid"] ?? false };
            account.passRewards.Add(reward);
            Give(account, row["goods"]);
            return reward;
        }

        // Takes a product's price times count in its currency, or answers why not.
        private JObject Charge(Account account, JToken product, int count)
        {
            string method = (string)product["purchaseMethod"];
            long price = (long)product["price"] * count;
            if (method == "IAP" || method == "CASH")
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not purchasable");
            if (account.Asset(method) < price)
                return Error(method == "GEM" ? ErrorCodes.RACK_OF_GEM : method == "GOLD" ? ErrorCodes.RACK_OF_GOLD : RACK_OF_EXPERIMENT_MEMORY, "not enough " + method);
            account.AddAsset(method, -price);
            return null;
        }

        // The quest's reward goes to the account and the quest is done.
        private JObject ClearQuest(Account account, long questProgressId)
        {
            JArray table = Table("quest");
            JToken quest = account.Quests(table).FirstOrDefault(q => (long)q["questProgressId"] == questProgressId);
            if (quest == null || !(bool)quest["cleared"])
                return Error(QUEST_NOT_CLEARED, "quest not cleared");
            if ((bool)quest["rewarded"])
                return Error(QUEST_ALREADY_REWARDED, "quest already rewarded");
            quest["rewarded"] = true;
            JToken reward = Account.Quest(table, quest)["rewardGoods"];
            Give(account, reward);
            // A weekly quest's reward counts toward the week's awards.
            if ((string)quest["renewalType"] == "WEEKLY" && (string)Account.Quest(table, quest)["questTarget"] != "CLEAR_WEEKLY_QUEST")
                account.Count(table, "CLEAR_WEEKLY_QUEST");
            return Ok(new JObject { ["reward"] = reward, ["progress"] = quest, ["userAsset"] = account.UserAsset() });
        }

        private void Give(Account account, JToken goods)
        {
            string type = (string)goods["goodsType"];
            if (type == "ASSET")
                account.AddAsset((string)goods["subType"], (long)goods["amount"]);
            else if (type == "AGLAIA_PASS" && account.ActivePass() is JObject pass)
                pass["point"] = Math.Min(Table("aglaiaPass").Where(r => (int)r["episode"] == (int)pass["episode"]).Max(r => (int)r["point"]), (int)pass["point"] + (int)goods["amount"]);
            else if (type == "AGLAIA_PASS_STORY" && !account.stories.Contains((string)goods["subType"]))
                account.stories.Add((string)goods["subType"]);
        }
    }
}
