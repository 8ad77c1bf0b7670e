/*
 * Body that the IngameApi matching and room calls post. It is built from products, supply boxes
 * and perks, then adjusted by setters; SetLocationList and SetHost return the object so they can
 * be chained.
 */
using System.Collections.Generic;
using BlackSurvival.Model.Models;

namespace BlackSurvival.Model
{
    // 게임 입장 옵션: 가져갈 상품(부스터 등), 보급 상자, 연구(특성), 서버 위치, 관전
    public class BattleOptionParam
    {
        public List<string> productIds = new List<string>();
        public List<Goods> supplyBoxes = new List<Goods>();
        public List<int> perks = new List<int>();
        public List<string> locationList = new List<string>();
        public string location;
        public bool useObserver;
        public bool host;

        public static BattleOptionParam createFromProductIds(List<Product> products, List<Goods> supplyBoxes, List<int> perks)
        {
            BattleOptionParam param = new BattleOptionParam();
            foreach (Product product in products)
            {
                // Null products are skipped, but a null products list throws in foreach.
                if (product != null)
                    param.productIds.Add(product.productId);
            }
            // Null lists become empty ones, so these fields go out as empty lists and not as null.
            param.supplyBoxes = supplyBoxes ?? new List<Goods>();
            param.perks = perks ?? new List<int>();
            return param;
        }

        // 핑이 낮은 순으로 서버 위치
        public BattleOptionParam SetLocationList(List<PingServerData> servers)
        {
            // Works on a copy, so the caller's list keeps its order; null gives an empty list.
            List<PingServerData> sorted = new List<PingServerData>(servers ?? new List<PingServerData>());
            // For pings 80, 20, 50, the hosts come out in 20, 50, 80 order; List.Sort may reorder
            // equal pings.
            sorted.Sort((a, b) => a.ping.CompareTo(b.ping));
            locationList = sorted.ConvertAll(x => x.pingHost);
            return this;
        }

        /// <summary>
        /// Returns this so it can follow SetLocationList; SetLocation and SetUseObserver return
        /// void and end a chain.
        /// </summary>
        public BattleOptionParam SetHost(bool host)
        {
            this.host = host;
            return this;
        }

        public void SetLocation(string location)
        {
            this.location = location;
        }

        public void SetUseObserver(bool useObserver)
        {
            this.useObserver = useObserver;
        }
    }
}
