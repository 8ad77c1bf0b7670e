namespace BlackSurvival.Model
{
    // 우편함의 우편 (목록만 받는다)
    public class Mail
    {
    }
}
