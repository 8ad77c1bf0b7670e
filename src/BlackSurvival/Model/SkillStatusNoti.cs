namespace BlackSurvival.Model
{
    // 스킬 상태 변화 (발동/갱신), 대상과 결과 아이템
    public class SkillStatusNoti
    {
        public SkillStatus skillStatus;
        public EnemyInfomation enemyInformation;
        public int? item;
        public FieldItem resultItem;
        public int resultItemAddCount;
    }
}
