/*
 * Extends Goods with an inventory number, an activation flag and an expiry time, and sorts the
 * entry into display categories. Period and item checks go through GoodsType.GetAmountType, while
 * the other checks use fixed type lists. Visibility combines amount and expiry.
 */
using System;

namespace BlackSurvival.Model
{
    // 유저 인벤토리에 있는 재화
    public class InvenGoods : Goods
    {
        public long num;
        public bool isActivated;
        public DateTime expireDtm;

        public InvenGoods()
        {
        }

        public InvenGoods(GoodsType goodsType, string subType, int amount) : base(goodsType, subType, amount)
        {
        }

        public bool IsHaveGoods(string goodsSubType)
        {
            // Matches on subType only, not goodsType, so the same subtype under a different type
            // also matches.
            return subType == goodsSubType && amount > 0;
        }

        public bool IsPeriodCategory()
        {
            return goodsType.GetAmountType() == AmountType.PERIOD_DAYS;
        }

        public bool IsItemCategory()
        {
            return goodsType.GetAmountType() == AmountType.COUNT;
        }

        // 탭이 따로 없는 영구 재화: 안내 음성, 독백, 연구원 칭호
        public bool IsSpecialEffectCategory()
        {
            return goodsType == GoodsType.ANNOUNCE || goodsType == GoodsType.MONOLOGUE || goodsType == GoodsType.RESEARCHER_TITLE;
        }

        // 장착/적용을 바꿀 수 있는 재화
        public bool isAvailableChange()
        {
            // Any type not listed falls through to false.
            switch (goodsType)
            {
                case GoodsType.ANNOUNCE:
                case GoodsType.LANTERN:
                case GoodsType.BACKGROUND:
                case GoodsType.CHARACTER_VOICE:
                case GoodsType.BGM:
                case GoodsType.RESEARCHER_TITLE:
                    return true;
            }
            return false;
        }

        public bool isShowedInInven()
        {
            // A default expireDtm means there is no expiry; otherwise it is compared with local
            // DateTime.Now, so expireDtm must be local time. An amount of 0 hides the entry either
            // way.
            return amount > 0 && (expireDtm == default(DateTime) || DateTime.Now < expireDtm);
        }
    }
}
