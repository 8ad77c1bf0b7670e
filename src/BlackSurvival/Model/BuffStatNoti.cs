/*
 * Carries the four stat values a buff notice reports, all as integers.
 */
namespace BlackSurvival.Model
{
    // 버프로 오른 능력치
    public class BuffStatNoti
    {
        public int totalAttackPoint;
        public int totalDefencePoint;
        public int maxHealth;
        public int maxStamina;
    }
}
