// Stand-in for the BlackSurvival game server: what an account holds of the lobby and the shop (the currencies beside gem
// and gold, the inventory, the potentials it bought, what it bought and when, the free bear point roulette).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        public long bearPoint;
        public long mileage;
        public long credit;
        public long experimentMemory;
        public JArray inven = new JArray();
        public JArray potentialSkills = new JArray();
        public List<(string productId, DateTime at)> purchases = new List<(string, DateTime)>();
        public DateTime lastFreeBpRoulette = DateTime.MinValue;
        // The first-purchase event (the game's event 3): open for a week from the account's making, rewarded by a first
        // purchase with real money, which is never granted here.
        public DateTime firstPurchaseEventEnd = DateTime.Now.AddDays(7);
        public bool firstPurchaseRewarded;

        // The currencies the game's products are paid in (real money, IAP, is not one of them).
        public static readonly string[] Currencies = { "GEM", "GOLD", "BEARPOINT", "MILEAGE", "CREDIT", "EXPERIMENT_MEMORY" };

        // What the account holds of a currency (GEM, GOLD, BEARPOINT, MILEAGE, CREDIT, EXPERIMENT_MEMORY) or of another
        // goods type a reward gives.
        public long Asset(string name)
        {
            switch (name)
            {
                case "GEM": return gem;
                case "GOLD": return gold;
                case "BEARPOINT": return bearPoint;
                case "MILEAGE": return mileage;
                case "CREDIT": return credit;
                case "EXPERIMENT_MEMORY": return experimentMemory;
            }
            return assets.TryGetValue(name, out long value) ? value : 0;
        }

        public void AddAsset(string name, long amount)
        {
            switch (name)
            {
                case "GEM": gem += amount; break;
                case "GOLD": gold += amount; break;
                case "BEARPOINT": bearPoint += amount; break;
                case "MILEAGE": mileage += amount; break;
                case "CREDIT": credit += amount; break;
                case "EXPERIMENT_MEMORY": experimentMemory += amount; break;
                default: assets[name] = Asset(name) + amount; break;
            }
        }

        public JObject UserAsset()
        {
            return new JObject
            {
                ["gem"] = gem, ["gold"] = gold, ["bearPoint"] = bearPoint, ["mileage"] = mileage, ["credit"] = credit,
                ["experimentMemory"] = experimentMemory, ["tournamentPoint"] = Asset("TOURNAMENT_POINT"), ["tournamentTicket"] = InvenGoods("TICKET", "TOURNAMENT")?["amount"] ?? 0
            };
        }

        public JToken InvenGoods(string goodsType, string subType)
        {
            return inven.FirstOrDefault(x => (string)x["goodsType"] == goodsType && (string)x["subType"] == subType);
        }

        public JArray AttendanceEventRecords()
        {
            return new JArray(new JObject
            {
                ["eventId"] = 3, ["rewarded"] = firstPurchaseRewarded, ["isActivatedNow"] = firstPurchaseEventEnd > DateTime.Now,
                ["showEventView"] = false, ["expireDtm"] = firstPurchaseEventEnd
            });
        }

        public JArray PurchaseHistories(bool today)
        {
            return new JArray(purchases.Where(x => !today || x.at.Date == DateTime.Now.Date).Select(x => new JObject { ["productId"] = x.productId }));
        }
    }
}
