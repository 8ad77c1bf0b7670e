/*
 * Holds averages for a radar chart, tagged by league and character class. GetValue maps each
 * ChartCategory to its field. GetMasteryRank turns the average mastery into a grade name.
 */
namespace BlackSurvival.Model
{
    // 방사형 차트 값: 리그(또는 실험체)별 평균 성적
    public class UserRadarInfo
    {
        public enum ChartCategory
        {
            Level,
            Mastery,
            AliveTime,
            Damage,
            KillMob,
        }

        public League league;
        public int characterClass;
        public float level;
        public float mastery;
        public float aliveTime;
        public float damage;
        public float killMob;
        public float avgPlaySec;

        public float GetValue(ChartCategory category)
        {
            switch (category)
            {
                case ChartCategory.Level:
                    return level;
                case ChartCategory.Mastery:
                    return mastery;
                case ChartCategory.AliveTime:
                    return aliveTime;
                case ChartCategory.Damage:
                    return damage;
                default:
                    // KillMob is the default branch, so any value outside the enum also reads
                    // killMob.
                    return killMob;
            }
        }

        // 평균 숙련도 등급 이름
        public string GetMasteryRank()
        {
            // FloorToInt rounds down, so a mastery of 3.7 casts to 3, which is C in VeteranGrade's
            // order.
            return ((VeteranGrade)UnityEngine.Mathf.FloorToInt(mastery)).GetName();
        }
    }
}
