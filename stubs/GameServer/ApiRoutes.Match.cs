// Stand-in for the BlackSurvival game server's HTTP API: the way into a match and out again. The servers to ping,
// the seats on the matching and battle sockets (with the boosters and supply boxes bought or held for the match), the
// running match a player comes back to, and the result of a finished match with its rewards, rank points, league and record.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        partial void MatchRoutes()
        {
            On("GET", "/pingServerList", (p, a, b) => Ok(new JObject { ["serverList"] = new JArray(new JObject { ["pingHost"] = new Uri(_server.Url).Host }) }));
            On("GET", "/checkRunningBattle", (p, a, b) => a.RunningPlayer() != null
                ? Error(ErrorCodes.CANNOT_SEND_SAME_REQUEST, "a match is running", ErrorCodes.ACTION_BATTLE_RESUME) : Ok(null));
            On("GET", "/battle/running/request", (p, a, b) =>
            {
                MatchPlayer player = a.RunningPlayer();
                if (player == null)
                    return Error(ErrorCodes.NO_RUNNING_BATTLE_EXISTS, "no running battle");
                JObject seat = SeatInfo(SocketKind.Battle, a, a.match.RoomKey, null);
                return Ok(new JObject
                {
                    ["isChatRestricted"] = false, ["battleHost"] = seat["address"], ["isStarted"] = a.match.Started,
                    ["battleSeatKey"] = seat["battleSeatKey"], ["roomKey"] = a.match.RoomKey
                });
            });
            On("POST", @"/ingame/matching/(\w+)(/(\w+))?", (p, a, b) => EnterBattle(SocketKind.Matching, a, b, p.Groups[3].Success ? p.Groups[3].Value : null));
            On("POST", @"/ingame/private/(\w+)(/(\w+))?", (p, a, b) => EnterBattle(SocketKind.Battle, a, b, p.Groups[3].Success ? p.Groups[3].Value : null));
            On("POST", "/battle/result", (p, a, b) => BattleResult(a));
            // An invite of a friend into the room the player is in: it waits among the friend's received requests.
            On("POST", @"/community/(\d+)/invites/(\d+)", (p, a, b) =>
            {
                Account friend = Find(long.Parse(p.Groups[2].Value));
                if (friend == null || !a.friends.Contains(friend.userNum))
                    return Error(ErrorCodes.FAILED_FIND_USER, "not a friend");
                string roomKey = (string)b?["requestMatchingkey"];
                if (friend.invites.Any(x => (string)x["requestMatchingkey"] == roomKey))
                    return Error(ErrorCodes.CANNOT_SEND_SAME_REQUEST, "already invited");
                friend.invites.Add(new JObject
                {
                    ["index"] = Interlocked.Increment(ref _lastInvite), ["requestType"] = "GAME_INVITE", ["sendUserNum"] = a.userNum, ["recieveUserNum"] = friend.userNum,
                    ["senderNickname"] = a.nickname, ["nickname"] = a.nickname, ["league"] = a.User()["league"], ["mode"] = b?["mode"],
                    ["requestMatchingkey"] = roomKey, ["addDtm"] = DateTime.Now
                });
                return Ok(new JObject { ["userRequestList"] = new JArray() });
            });
        }

        private long _lastInvite;

        // A seat on a socket for the match to come: the boosters and supply boxes the player did not hold are bought
        // with gem first (supply boxes are free in the herbivore leagues), and go with it into the match.
        private JObject EnterBattle(SocketKind kind, Account account, JToken option, string roomKey)
        {
            if (account.RunningPlayer() != null)
                return Error(ErrorCodes.CANNOT_SEND_SAME_REQUEST, "a match is running", ErrorCodes.ACTION_BATTLE_RESUME);
            // A private room's key names a room that waits for its players, with a seat free.
            MatchState room = kind == SocketKind.Battle ? _server.Sockets.FindMatch(roomKey) : null;
            if (kind == SocketKind.Battle && roomKey != null && (room == null || room.Queue || room.Started))
                return Error(ErrorCodes.INVALID_BATTLE_ROOM_KEY, "no such room");
            if (room != null && room.Players.Count >= SocketHub.ROOM_SIZE)
                return Error(ErrorCodes.NO_BATTLE_WAITING_ROOM_EXISTS, "the room is full");
            List<JToken> products = (option?["productIds"]?.Values<string>() ?? Enumerable.Empty<string>())
                .Select(id => Table("product").FirstOrDefault(x => (string)x["productId"] == id)).Where(x => x != null && (string)x["purchaseMethod"] == "GEM").ToList();
            long price = products.Where(x => !(Herbivore(account) && (string)x["goods"]["goodsType"] == "SUPPLY_BOX")).Sum(x => (long)x["price"]);
            if (account.gem < price)
                return Error(ErrorCodes.RACK_OF_GEM, "not enough GEM");
            account.gem -= price;
            account.battleGoods = products.Select(x => x["goods"]).ToList();
            // A booster or supply box the player holds goes into the match out of its inventory, one each.
            foreach (JToken sent in option?["supplyBoxes"] ?? new JArray())
            {
                JToken held = account.inven.FirstOrDefault(x => ((string)x["goodsType"] == "BOOSTER" || (string)x["goodsType"] == "SUPPLY_BOX")
                    && (string)x["subType"] == (string)sent["subType"] && (int)x["amount"] > 0);
                if (held == null)
                    continue;
                held["amount"] = (int)held["amount"] - 1;
                account.battleGoods.Add(new JObject { ["goodsType"] = held["goodsType"], ["subType"] = held["subType"], ["amount"] = 1 });
            }
            account.battlePerks = option?["perks"]?.Values<int>().ToList() ?? new List<int>();
            JObject seat = SeatInfo(kind, account, roomKey, option);
            return Ok(new JObject { ["isChatRestricted"] = false, ["ingameServerInfo"] = seat });
        }

        // The herbivore leagues (mouse, rabbit, horse, buffalo and elephant, with their levels named by their bounds, League_N),
        // all but the carnivore ones, take their supply boxes free.
        private static bool Herbivore(Account account)
        {
            string league = (string)account.User()["league"];
            return !new[] { "FOX", "WOLF", "LION", "BEAR", "DRAGON" }.Any(league.StartsWith);
        }

        private JObject SeatInfo(SocketKind kind, Account account, string roomKey, JToken option)
        {
            string seat = Guid.NewGuid().ToString("N");
            _server.Sockets.Seats[seat] = account;
            if (option != null)
                _server.Sockets.SeatOptions[seat] = option;
            return new JObject { ["address"] = _server.SocketUrl(kind), ["battleSeatKey"] = seat, ["roomKey"] = roomKey };
        }

        // The result of the account's finished match, once: its place, kills and rewards (gold, bear points, character exp,
        // the boosters' share), the researcher's exp (the match's exp added) and its rank points with the league they reach
        // (a tournament match's: its entry's place, points and gems instead), kept on the account with the match's record: its
        // killer, its counts, what the player wore and carried at the end, its main perk and its masteries (a tournament
        // match's names its entry's stage).
        private JObject BattleResult(Account account)
        {
            MatchState match = account.match;
            MatchPlayer player = match?.Player(account.userNum);
            if (player == null || !(player.Dead || match.Ended) || player.RewardTaken)
                return Error(ErrorCodes.NO_RUNNING_BATTLE_EXISTS, "no finished battle");
            player.RewardTaken = true;
            int rank = player.Rank > 0 ? player.Rank : 1;   // a player standing at the end: first, or after the team that reached the goal
            int players = match.Players.Count;
            int gold = (players - rank + 1) * 10 + player.Kills * 5;
            int boostGold = player.Boosters.Contains("GOLD") ? gold / 2 : 0;
            int exp = 20 + player.Kills * 10;
            int boostExp = player.Boosters.Contains("CHARACTER_EXP") ? exp / 2 : 0;
            int bearpoint = (players - rank + 1) * 2;
            int boostBear = player.Boosters.Contains("BEARPOINT") ? bearpoint / 2 : 0;
            JToken character = account.characters.FirstOrDefault(x => (int)x["characterClass"] == player.CharacterClass);
            int beforeExp = (int?)character?["enhanceExp"] ?? 0;
            int grade = (int?)character?["characterGrade"] ?? 1;
            account.gold += gold + boostGold;
            account.researcherExp += exp;
            account.AddAsset("BEARPOINT", bearpoint + boostBear);
            JToken beforeLeague = account.league;
            if (match.PlayMode == MatchState.RANK && !Herbivore(account))
                account.carnivBattle++;   // a carnivore league's rank games, the first ten of which place it
            int rankPoint = RankPoint(account, match, rank, player.Kills);
            if (character != null)
                character["enhanceExp"] = beforeExp + exp + boostExp;
            account.battleHistories.Add(new JObject
            {
                ["characterClass"] = player.CharacterClass, ["gameMode"] = match.PlayMode, ["battleDtm"] = DateTime.UtcNow, ["rank"] = rank, ["isWin"] = rank == 1, ["teamNumber"] = player.TeamNumber,
                ["players"] = players, ["playerKill"] = player.Kills, ["monsterKill"] = player.MonsterKills,
                ["characterSkinType"] = player.Character["activeCharacterSkinType"], ["characterLevel"] = player.Level,
                ["offence"] = player.OffenceNow, ["defence"] = player.DefenceNow, ["potentialSkill"] = player.PotentialSkillId, ["gainRankPoint"] = rankPoint,
                ["playerHitDamage"] = player.DamageToPlayer, ["leaguePoint"] = account.leaguePoint, ["playTimeSeconds"] = Math.Max(0, (int)(player.OutAt - match.PlayingSince).TotalSeconds),
                ["attackEnemyCount"] = player.PlayerAttacks, ["findEnemyCount"] = player.PlayersMet, ["searchCount"] = player.Searches, ["shiftFieldCount"] = player.Moves,
                ["activeSkillCombat"] = player.CombatSkills, ["activeSkillField"] = player.FieldSkills,
                ["redTeamScore"] = match.Score(1), ["blueTeamScore"] = match.Score(2),
                ["killerNickname"] = player.Killer is MatchMonster monster ? $"Monster/{monster.Class}/Name" : (player.Killer as MatchPlayer)?.Nickname,
                ["killerUnitType"] = player.Killer is MatchPlayer ? "PLAYER" : "MONSTER", ["monsterHitDamage"] = player.DamageToMonster,
                ["assistCount"] = player.Assists, ["deadCount"] = player.Deaths, ["perkId"] = player.PerkIds.FirstOrDefault(),
                ["weapon"] = EquippedCode(player, MatchState.WEAPON), ["head"] = EquippedCode(player, 3), ["arm"] = EquippedCode(player, 1),
                ["chest"] = EquippedCode(player, 2), ["leg"] = EquippedCode(player, 4), ["trinket"] = EquippedCode(player, 5),
                ["inventoryItems"] = new JArray(player.Inventory.Select(x => x.Item)), ["familiarities"] = _server.Sockets.Masteries(player),
                ["tournamentStage"] = match.PlayMode == MatchState.TOURNAMENT ? account.tournamentEntries.LastOrDefault()?["stage"] ?? 0 : 0
            });
            account.match = null;
            var result = new JObject
            {
                ["rank"] = rank, ["showRank"] = rank, ["playerCount"] = players, ["playerKillCount"] = player.Kills, ["monsterKillCount"] = player.MonsterKills, ["assistKillCount"] = player.Assists,
                ["beforeLeague"] = beforeLeague, ["afterLeague"] = account.league, ["gainedRankPoint"] = rankPoint,
                ["gainedGold"] = gold + boostGold, ["boostBonusGold"] = boostGold,
                ["bearpoint"] = bearpoint + boostBear, ["boostBonusBearpoint"] = boostBear,
                ["beforeExp"] = beforeExp, ["gainedExp"] = exp + boostExp, ["boostExp"] = boostExp,
                ["maxExp"] = (int?)Table("characterGrade").ElementAtOrDefault(grade)?["p_maxExp"] ?? 0,
                ["beforeResearcherExp"] = account.researcherExp - exp, ["researcherExp"] = account.researcherExp,
                ["carnivBattleTenCount"] = account.carnivBattle, ["cleardDiaries"] = new JArray()
            };
            if (match.PlayMode == MatchState.TOURNAMENT)
                result.Merge(TournamentResult(account, rank, players, player.Kills));
            return Ok(new JObject { ["battleResult"] = result });
        }

        // The item table code of what the player wears in the slot of the client's ItemType number (none: 0).
        private static int EquippedCode(MatchPlayer player, int slot)
        {
            return player.Equipment.TryGetValue(slot, out MatchItem item) ? item.Item : 0;
        }

        // The rank points a match gives the account, which it keeps with the league of the league table they reach (a league
        // named for its animal and its level, MOUSE1 to DRAGON1; the unplaced league and the bounds League_N are the operator's
        // alone): a queue's match (not a private room's) gives five a place above the middle of its places and five a kill,
        // and takes five a place below it, twice so in a rank game; the points do not go under zero. A tournament's match
        // moves none.
        private static readonly Regex Ladder = new Regex("^[A-Z]+[0-9]$");

        private int RankPoint(Account account, MatchState match, int rank, int kills)
        {
            if (match.PlayMode == MatchState.TOURNAMENT)
                return 0;
            return AddRankPoint(account, !match.Queue ? 0 : ((match.Players.Count + 1 - 2 * rank) * 5 + kills * 5) * (match.PlayMode == MatchState.RANK ? 2 : 1));
        }

        // Rank points given (a match's or a cleared scenario's), kept with the league they reach.
        private int AddRankPoint(Account account, int change)
        {
            int before = account.leaguePoint;
            account.leaguePoint = Math.Max(0, before + change);
            account.league = LeagueAt(Table("league"), account.leaguePoint) ?? account.league;
            return account.leaguePoint - before;
        }

        // The league points reach (of the league table): the highest of the leagues points move through whose least points they hold.
        private static string LeagueAt(JArray leagues, int point)
        {
            return (string)leagues.Where(x => Ladder.IsMatch((string)x["league"]) && (int)x["minPoint"] <= point).OrderBy(x => (int)x["minPoint"]).LastOrDefault()?["league"];
        }

        // What a player carries into the match: two rations, and in hand the first weapon of its character's mastery.
        public void StartKit(MatchState match, MatchPlayer player)
        {
            JToken food = Table("item").FirstOrDefault(x => (string)x["itemType"] == "HEALTH_FOOD");
            if (food != null)
                player.Inventory.Add(match.NewItem((int)food["code"], 2));
            JToken weapon = Table("item").FirstOrDefault(x => (string)x["itemType"] == "WEAPON" && (string)x["weaponType"] == player.MasteryTypes.FirstOrDefault());
            if (weapon != null)
                player.Equipment[MatchState.WEAPON] = match.NewItem((int)weapon["code"], 1);
        }

        public JToken CharacterRow(int characterClass, int nth = 0)
        {
            JArray rows = Table("character");
            return characterClass != 0 ? rows.FirstOrDefault(x => (int)(x["characterClass"] ?? x["characterNum"]) == characterClass)
                : rows.Count == 0 ? null : rows[(nth - 1 + rows.Count) % rows.Count];
        }

        public List<int> FieldCodes()
        {
            return Table("fieldType").Select(x => (int)x["code"]).ToList();
        }

        public JToken Restriction()
        {
            return Table("fieldRestriction").FirstOrDefault();
        }
    }
}
