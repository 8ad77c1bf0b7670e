namespace BlackSurvival.Model
{
    // 공용 스킬이 걸린 구역
    public class FieldTypeStatus
    {
        public int fieldType;
        public int skillId;
    }
}
