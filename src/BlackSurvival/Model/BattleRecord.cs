/*
 * Season totals as received; averageRank is a float, the rest are whole numbers.
 */
namespace BlackSurvival.Model
{
    // 시즌 전체 전적
    public class BattleRecord
    {
        public int totalBattle;
        public int rankWin;
        public int hackingSuccess;
        public int characterKill;
        public float averageRank;
        public int bestLeaguePoint;
        public int carnivBattle;
    }
}
