/*
 * Holds promotion progress. getTotalGainPoint sums the per-game points.
 */
using System.Collections.Generic;
using System.Linq;

namespace BlackSurvival.Model
{
    // 승급전 진행 정보 (판마다 얻은 포인트)
    public class UpgradeLeagueInfo
    {
        public int playCount;
        public bool isSuccessUpgrade;
        public List<int> gainPoints = new List<int>();

        public int getTotalGainPoint
        {
            // A null list gives 0, and so does an empty one. For example, points 10, -5 and 20
            // give 25.
            get { return gainPoints == null ? 0 : gainPoints.Sum(); }
        }
    }
}
