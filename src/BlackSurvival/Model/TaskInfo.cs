namespace BlackSurvival.Model
{
    // 시나리오 한 편의 정보와 보상
    public class TaskInfo
    {
        public int taskNum;
        public int rankPoint;
        public int gold;
        public int gem;
    }
}
