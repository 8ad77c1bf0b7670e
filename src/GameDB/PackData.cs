using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// 패키지 상품의 구성 (GameDB pack 테이블의 한 행).
/// </summary>
public class PackData
{
    public List<Goods> goodsList = new List<Goods>();
}
