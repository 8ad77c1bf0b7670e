namespace BlackSurvival.Model
{
    // 서버가 내 태세를 바꿈
    public class ChangeStanceNoti
    {
    }
}
