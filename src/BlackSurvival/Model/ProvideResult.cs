using System.Collections.Generic;

namespace BlackSurvival.Model
{
    // 구매/보상으로 지급된 것 (묶음 상품은 results 에 하나씩)
    public class ProvideResult
    {
        public Character character;
        public CharacterSkin characterSkin;
        public InvenGoods invenGoods;
        public RouletteGoods rouletteGoods;
        public bool isDuplication;
        public float creditBonusRate;
        public List<ProvideResult> results;
    }
}
