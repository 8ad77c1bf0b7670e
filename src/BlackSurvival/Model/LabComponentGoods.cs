namespace BlackSurvival.Model
{
    // 연구실에 놓인 재화 (가구, 아바타 ...)
    public class LabComponentGoods : Goods
    {
        public long labNum;
    }
}
