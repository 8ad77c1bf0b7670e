using BlackSurvival.Model;

// 룰렛에서 나온 보상
public class RouletteGoods : Goods
{
    public RouletteGoodsGradeData rouletteGoodsGrade;
}
