namespace BlackSurvival.Model
{
    // 무기 숙련 등급 상승
    public class VeteranNoti
    {
        public int weaponType;
        public int veteranGrade;
    }
}
