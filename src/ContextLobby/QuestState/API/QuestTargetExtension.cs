using System;
using BlackSurvival.Model;

namespace ContextLobby.QuestState.API
{
    public static class QuestTargetExtension
    {
        // 리그 성장 퀘스트의 대상 리그 (대상 이름에 리그 이름이 들어 있다). 리그 퀘스트가 아니면 null.
        public static LeagueTypeDetail? getLeagueType(this QuestTarget target)
        {
            string name = target.ToString();
            foreach (LeagueTypeDetail league in Enum.GetValues(typeof(LeagueTypeDetail)))
            {
                if (name.Contains(league.ToString()))
                {
                    return league;
                }
            }
            return null;
        }
    }
}
