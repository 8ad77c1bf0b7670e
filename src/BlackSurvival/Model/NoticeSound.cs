namespace BlackSurvival.Model
{
    // 어느 구역에서 소리가 남
    public class NoticeSound
    {
        public int fieldType;
    }
}
