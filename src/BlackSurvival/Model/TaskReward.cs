/*
 * Holds the rank points, gold and gems granted for clearing a task.
 */
namespace BlackSurvival.Model
{
    // 시나리오 클리어 보상
    public class TaskReward
    {
        public int rankPoint;
        public int gold;
        public int gem;
    }
}
