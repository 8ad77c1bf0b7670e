namespace BlackSurvival.Model
{
    // 서버가 바꾼 내 태세
    public class ChangeStanceNoti
    {
        public CharacterStance characterStance;
    }
}
