namespace BlackSurvival.Model
{
    // 특수한 조우 알림 (1: 바른생활, 2: 카미카제)
    public class EncounterEnemy
    {
        public int encounterType;
    }
}
