// Stand-in for the BlackSurvival game server: the scenario routes. Each scenario row of the game data with a goal is a
// task (the story's rows have none); a task whose row names "needClear" opens once that one is cleared; the first clear
// pays the row's reward (gold, gems and rank points).
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        // The client's ErrorType: a battle the player may not start yet, an unknown scenario.
        private const int BATTLE_RESTRICTED = 12;
        private const int UNKNOWN_ERROR = 97;

        partial void StoryRoutes()
        {
            // The tasks a player's start asks for: one whose match still runs is sent back into it.
            On("GET", "/scenario/clearedScenario", (p, a, b) => a.RunningPlayer() != null
                ? Error(ErrorCodes.CANNOT_SEND_SAME_REQUEST, "a match is running", ErrorCodes.ACTION_BATTLE_RESUME) : Ok(new JObject { ["tasks"] = new JArray(Tasks().Select(x => new JObject
            {
                ["taskNum"] = (int)x["id"], ["cleared"] = a.clearedScenarios.Contains((int)x["id"]),
                ["playable"] = x["needClear"] == null || a.clearedScenarios.Contains((int)x["needClear"])
            })) }));
            On("GET", "/scenario/clearedTask", (p, a, b) => Ok(new JObject { ["clearedTask"] = new JArray(a.clearedScenarios) }));
            On("GET", @"/scenario/(\d+)/rewardAndClearedCount", (p, a, b) =>
            {
                JToken task = Task(p);
                return task == null ? Error(UNKNOWN_ERROR, "no scenario") : Ok(new JObject { ["clearedTask"] = Reward(task, (int)task["id"]) });
            });
            On("GET", @"/scenario/(\d+)/start", (p, a, b) =>
            {
                JToken task = Task(p);
                if (task == null || (task["needClear"] != null && !a.clearedScenarios.Contains((int)task["needClear"])))
                    return Error(task == null ? UNKNOWN_ERROR : BATTLE_RESTRICTED, "scenario not playable");
                a.startedScenarios.Add((int)task["id"]);
                return Seat(SocketKind.Battle, a, null);
            });
            On("GET", @"/scenario/(\d+)/clear", (p, a, b) =>
            {
                JToken task = Task(p);
                if (task == null)
                    return Error(UNKNOWN_ERROR, "no scenario");
                int taskNum = (int)task["id"];
                bool first = !a.clearedScenarios.Contains(taskNum);
                JObject reward = Reward(first ? task : null, taskNum);
                if (first)
                {
                    a.clearedScenarios.Add(taskNum);
                    a.gold += (long)reward["gold"];
                    a.gem += (long)reward["gem"];
                    AddRankPoint(a, (int)reward["rankPoint"]);
                }
                return Ok(new JObject { ["taskReward"] = reward, ["serverCheck"] = false });
            });
        }

        private JArray Tasks()
        {
            return new JArray(Table("scenario").Where(x => !string.IsNullOrEmpty((string)x["goal"])));
        }

        private JToken Task(Match path)
        {
            return Tasks().FirstOrDefault(x => (int)x["id"] == int.Parse(path.Groups[1].Value));
        }

        private static JObject Reward(JToken task, int taskNum)
        {
            return new JObject
            {
                ["taskNum"] = taskNum, ["rankPoint"] = (int?)task?["rankPoint"] ?? 0, ["gold"] = (long?)task?["gold"] ?? 0, ["gem"] = (long?)task?["gem"] ?? 0
            };
        }
    }
}
