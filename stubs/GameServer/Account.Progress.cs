// Stand-in for the BlackSurvival game server: what one account holds of quests, the Aglaia pass, the tournament, the
// mail box and the avatar room.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        public JArray quests;
        public JArray mails;
        public readonly JArray passes = new JArray();
        public readonly JArray passRewards = new JArray();
        public readonly List<string> stories = new List<string>();
        public readonly JArray tournamentEntries = new JArray();
        // The mini league: the group the player joined (none until joined) and whether its reward waits.
        public readonly JObject miniLeague = new JObject
        {
            ["leagueUser"] = new JObject { ["groupId"] = null }, ["group"] = new JObject { ["rewardable"] = false }
        };

        // The character vote's phase as this player sees it (the votes left): none by default.
        public JObject votePhase;
        // The goods beside the lobby's currencies that rewards give, by type.
        public readonly Dictionary<string, long> assets = new Dictionary<string, long>();

        // The quests the player holds now: each row of the quest table once, renewed when its period is over; a
        // quest to log in is done as soon as it is handed out.
        public JArray Quests(JArray table)
        {
            quests = quests ?? new JArray();
            foreach (JToken row in table)
            {
                JToken held = quests.FirstOrDefault(q => (int)q["questId"] == (int)row["id"]);
                if (held != null && (DateTime)held["expireDtm"] > DateTime.Now)
                    continue;
                if (held != null)
                    held.Remove();
                if ((string)row["renewalType"] == "AGLAIA_PASS" && ActivePass() == null)
                    continue;
                if ((string)row["renewalType"] == "AGLAIA_PASS" && quests.Any(q => (int?)Quest(table, q)?["groupId"] == (int)row["groupId"]))
                    continue;
                quests.Add(NewQuest(row));
            }
            return quests;
        }

        // A quest of this renewal the player cleared and has not been rewarded for (the lobby's quest red dot).
        public bool QuestWaiting(string renewal)
        {
            return quests != null && quests.Any(q => (string)q["renewalType"] == renewal && (bool)q["cleared"] && !(bool)q["rewarded"]);
        }

        // A mail not read yet lies in the mail box (the lobby's mail red dot).
        public bool NewPostArrived()
        {
            return Mails().Any(m => !(bool)m["read"]);
        }

        // The mail box: a new account finds the operators' welcome mails in it.
        public JArray Mails()
        {
            if (mails == null)
            {
                mails = new JArray();
                SendMail("루미아 섬에 오신 것을 환영합니다", "첫 접속 선물을 받으세요.", new JObject { ["goodsType"] = "ASSET", ["subType"] = "GEM", ["amount"] = 100 });
                SendMail("점검 안내", "매주 목요일 오전에 정기 점검이 있습니다.", null);
            }
            return mails;
        }

        public JObject SendMail(string title, string message, JObject goods)
        {
            var mail = new JObject
            {
                ["mailNum"] = userNum * 100 + (mails ?? Mails()).Count + 1, ["title"] = title, ["message"] = message, ["goods"] = goods,
                ["read"] = false, ["received"] = false, ["expireDtm"] = DateTime.Today.AddDays(30)
            };
            mails.Add(mail);
            return mail;
        }

        // The pass episode the player is running now, if any.
        public JObject ActivePass()
        {
            return (JObject)passes.FirstOrDefault(x => (int)x["status"] == 1 && (DateTime)x["expireDtm"] > DateTime.Now);
        }

        public JObject Pass(int episode)
        {
            return (JObject)passes.FirstOrDefault(x => (int)x["episode"] == episode);
        }

        public JObject NewQuest(JToken row)
        {
            string renewal = (string)row["renewalType"];
            DateTime expire = renewal == "DAILY" || renewal == "DAILY_EVENT" || renewal == "GEM_EVENT" ? DateTime.Today.AddDays(1)
                : renewal == "WEEKLY" ? DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7) : DateTime.Today.AddDays(30);
            bool login = (string)row["questTarget"] == "LOGIN";
            return new JObject
            {
                ["questProgressId"] = userNum * 1000 + (int)row["id"], ["questId"] = row["id"], ["renewalType"] = renewal,
                ["progress"] = login ? (int)row["count"] : 0, ["cleared"] = login, ["rewarded"] = false, ["expireDtm"] = expire
            };
        }

        public static JToken Quest(JArray table, JToken progress)
        {
            return table.FirstOrDefault(r => (int)r["id"] == (int)progress["questId"]);
        }

        // A step toward each held quest with this target, as the game counts what the player did.
        public bool Count(JArray table, string target, int amount = 1)
        {
            bool cleared = false;
            foreach (JToken quest in Quests(table).Where(q => (string)Quest(table, q)["questTarget"] == target && !(bool)q["cleared"]))
            {
                int count = (int)Quest(table, quest)["count"];
                quest["progress"] = Math.Min(count, (int)quest["progress"] + amount);
                quest["cleared"] = (int)quest["progress"] >= count;
                cleared |= (bool)quest["cleared"];
            }
            return cleared;
        }
    }
}
