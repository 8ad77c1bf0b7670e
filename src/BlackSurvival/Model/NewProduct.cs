/*
 * Holds a product's label type, league filter and display period, and tells whether that period
 * contains the present moment.
 */
using System;

namespace BlackSurvival.Model
{
    // 신규/추천 표시가 붙는 상품
    public class NewProduct
    {
        public string productId;
        public NewProductType type;
        public NewProductLeagueType leagueType;
        public DateTime beginDtm;
        public DateTime endDtm;

        public bool IsWithinPeriod()
        {
            DateTime now = DateTime.Now;
            // The start is inclusive and the end is exclusive, and both are compared with local
            // DateTime.Now.
            return beginDtm <= now && now < endDtm;
        }
    }
}
