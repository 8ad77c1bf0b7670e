namespace BlackSurvival.Model
{
    // 시나리오 한 편의 진행 상태
    public class TaskSummary
    {
        public int taskNum;
        public bool cleared;
        public bool playable;
    }
}
