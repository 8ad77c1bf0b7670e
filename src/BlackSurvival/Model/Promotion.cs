/*
 * Holds a discount for one product and computes the discounted price, rounded down.
 */
using System;
using UnityEngine;

namespace BlackSurvival.Model
{
    // 상품 할인 행사
    public class Promotion
    {
        public int promotionId;
        public int promotionType;
        public string productId;
        public int discountPercent;
        public DateTime? beginDtm;
        public DateTime? endDtm;

        public int getSalePrice(Product product)
        {
            // For example, a price of 990 at 15 percent gives 841.5, which is floored to 841.
            return Mathf.FloorToInt(product.price * (100 - discountPercent) / 100f);
        }
    }
}
