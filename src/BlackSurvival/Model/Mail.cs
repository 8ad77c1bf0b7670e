namespace BlackSurvival.Model
{
    // 우편함의 우편 한 통
    public class Mail
    {
        public long mailNum;
        public string title;
        public Goods goods;
    }
}
