namespace BlackSurvival.Model.Spectator
{
    // 관전 로그의 행위자: 유저(userNum) 또는 야생동물(monsterClass)
    public class UnitInfo
    {
        public long userNum;
        public int monsterClass;
    }
}
