// Stand-in for the BlackSurvival game server: what an account holds of the lobby and the shop (the inventory, the
// potentials it bought, what it bought and when, the free bear point roulette) and its currencies as the game reads them.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        public JArray inven = new JArray();
        public JArray potentialSkills = new JArray();
        public List<(string productId, DateTime at)> purchases = new List<(string, DateTime)>();
        public DateTime lastFreeBpRoulette = DateTime.MinValue;

        public JObject UserAsset()
        {
            return new JObject
            {
                ["gem"] = gem, ["gold"] = gold, ["bearPoint"] = Asset("BEARPOINT"), ["mileage"] = Asset("MILEAGE"), ["credit"] = Asset("CREDIT"),
                ["experimentMemory"] = Asset("EXPERIMENT_MEMORY")
            };
        }

        public JToken InvenGoods(string goodsType, string subType)
        {
            return inven.FirstOrDefault(x => (string)x["goodsType"] == goodsType && (string)x["subType"] == subType);
        }

        public JArray PurchaseHistories(bool today)
        {
            return new JArray(purchases.Where(x => !today || x.at.Date == DateTime.Now.Date).Select(x => new JObject { ["productId"] = x.productId }));
        }
    }
}
