namespace BlackSurvival.Model
{
    // 휴식 중 초당 회복량과 치료 시간
    public class RestResult
    {
        public float healthTic;
        public float staminaTic;
        public float cureTime;
    }
}
