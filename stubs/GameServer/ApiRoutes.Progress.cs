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
        private const int QUEST_NOT_CLEARED = 71; // PURCHASE_CONDITION_NOT_SATISFIED

        // The client's QuestRenewalType in its order.
        private static readonly string[] QuestRenewalTypes = { "NONE", "AGLAIA_PASS", "DAILY", "DAILY_EVENT", "GEM_EVENT", "VOTE_SPEND_EVENT", "WEEKLY", "TUTORIAL" };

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
                return Ok(new JObject { ["isExistExpiredReward"] = false, ["progressList"] = cleared });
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
                return Ok(new JObject { ["quest"] = true });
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
                Give(a, mail["goods"]);
                return Ok(new JObject { ["provideResult"] = new JObject() });
            }));
            On("DELETE", @"/mails/(\d+)", (p, a, b) => Mail(a, p, mail =>
            {
                mail.Remove();
                return Ok(new JObject());
            }));
            On("GET", "/quest/shareGameResult", (p, a, b) => Ok(new JObject { ["quest"] = a.Count(Table("quest"), "SHARE_GAME_RESULT") }));
        }

        private JObject Mail(Account account, System.Text.RegularExpressions.Match path, Func<JToken, JObject> change)
        {
            JToken mail = account.Mails().FirstOrDefault(m => (long)m["mailNum"] == long.Parse(path.Groups[1].Value));
            return mail == null ? Error(NO_GOODS_EXIST, "no such mail") : change(mail);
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
            return Ok(new JObject { ["reward"] = reward, ["progress"] = quest });
        }

        private void Give(Account account, JToken goods)
        {
            string type = (string)goods["goodsType"];
            if (type == "ASSET")
                account.AddAsset((string)goods["subType"], (long)goods["amount"]);
        }
    }
}
