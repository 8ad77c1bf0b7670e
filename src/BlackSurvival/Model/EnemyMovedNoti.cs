/*
 * Tells why a chased target vanished: it moved, died or disappeared.
 */
namespace BlackSurvival.Model
{
    // 쫓던 적이 사라짐
    public class EnemyMovedNoti
    {
        public enum TargetDiappearType
        {
            MOVED,
            DEAD,
            DISAPPEAR,
        }

        public TargetDiappearType targetDisappearType;
    }
}
