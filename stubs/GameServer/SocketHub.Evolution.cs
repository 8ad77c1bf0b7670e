// Stand-in for the BlackSurvival game server: the Call of Cadmus and the reconnaissance. An item of the bag whose row
// names child items evolves into one of them by the player's ready field skill, which then cools down (the player is
// told the skill's new status); the check tells whether it may. A player reconnoiters a few times a match: each time
// it learns where the living rivals are and how they stand.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class MatchPlayer
    {
        public const int RECON_TIMES = 2;  // the client's MAX_RECON_COUNT
        public int ReconCount = RECON_TIMES;
    }

    public partial class SocketHub
    {
        private const int CANNOT_EVOLUTION = BATTLE_ERROR + 9, LACK_OF_QUANTITY = BATTLE_ERROR + 19;

        partial void EvolutionHandlers()
        {
            OnBattle("checkEvolutionCondition", (s, p) => Reply(new JObject { ["isEvolution"] = Mother(s, p) != null }));
            OnBattle("evolutionFieldItem", (s, p) =>
            {
                MatchItem mother = Mother(s, p);
                MatchSkill skill = mother == null ? null : s.Player.SkillIds.Select(x => ReadySkill(s.Player, x, "Field")).FirstOrDefault(x => x != null);
                if (skill == null)
                    return Refuse(CANNOT_EVOLUTION, "no such item to evolve or no skill ready");
                s.Player.Inventory[s.Player.Inventory.IndexOf(mother)] = s.Match.NewItem((int)p["childItemCode"], 1);
                StartSkill(s, skill);
                s.NotifyAfterReply("specialtyUpdated", new JObject { ["skillStatus"] = skill.Status() });
                return Reply(new JObject { ["me"] = Me(s) });
            });
            OnBattle("reconnoiter", (s, p) =>
            {
                MatchPlayer me = Searcher(s);
                if (me == null || me.ReconCount <= 0)
                    return Refuse(LACK_OF_QUANTITY, "no reconnaissance left");
                me.ReconCount--;
                return Reply(new JObject
                {
                    ["reconCount"] = me.ReconCount,
                    ["enemyInformations"] = new JArray(s.Match.Alive.Where(x => x != me).Select(x =>
                    {
                        JObject info = x.Information(me);
                        info["mute"] = me.Muted.Contains(x.Nickname);
                        return info;
                    })),
                    ["silenceSet"] = new JArray(me.Muted.Select(x => new JObject { ["userName"] = x, ["mute"] = true }))
                });
            });
        }

        // The bag's item of the mother code, if the child code is one its row names and the player may act.
        private MatchItem Mother(SocketSession session, JToken param)
        {
            int child = (int?)param["childItemCode"] ?? 0;
            MatchItem mother = Searcher(session)?.Inventory.FirstOrDefault(x => x.Item == ((int?)param["motherItemCode"] ?? 0));
            return mother != null && (GameRow("item", "code", mother.Item)?["childItemList"]?.Values<int>().Contains(child) ?? false)
                && GameRow("item", "code", child) != null ? mother : null;
        }
    }
}
