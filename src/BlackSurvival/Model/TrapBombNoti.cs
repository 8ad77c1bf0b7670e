/*
 * Holds a trap explosion notice: the field, trap code, damage dealt and resulting health.
 */
namespace BlackSurvival.Model
{
    // 함정 폭발
    public class TrapBombNoti
    {
        public int fieldType;
        public int trap;
        public float damage;
        public HealthStatus healthStatus;
    }
}
