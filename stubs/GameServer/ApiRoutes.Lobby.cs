// Stand-in for the BlackSurvival game server: the lobby's and the shop's routes (the catalogue, purchases with the game's
// currencies, sales and new products, the paid nickname change, the roulettes, the currencies).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        // The shop's sales ({promotionId, promotionType, productId, discountPercent, beginDtm, endDtm}) and its new
        // products ({productId, type, leagueType, beginDtm, endDtm}): none unless a test's own call adds them.
        public readonly JArray promotions = new JArray();
        public readonly JArray newProducts = new JArray();

        partial void LobbyRoutes()
        {
            On("GET", "/products/all", (p, a, b) => Ok(new JObject
            {
                ["productIds"] = new JArray(Table("product").Where(x => (string)x["goods"]["goodsType"] != "SEASON_VOTE" || VoteOpen(a)).Select(x => x["productId"])),
                ["ownCharacters"] = a.characters, ["ownSkins"] = a.skins, ["newProduct"] = newProducts, ["promotions"] = promotions,
                ["userPromotions"] = new JArray(), ["purchaseHistories"] = a.PurchaseHistories(false)
            }));
            On("GET", "/products/new", (p, a, b) => Ok(new JObject { ["newProduct"] = newProducts }));
            On("GET", "/products/promotions", (p, a, b) => Ok(new JObject { ["promotions"] = promotions, ["userPromotions"] = new JArray() }));
            On("GET", "/products/purchase/history", (p, a, b) => Ok(new JObject { ["purchaseHistories"] = a.PurchaseHistories(false) }));
            On("GET", @"/products/purchase/normal/(\w+)", (p, a, b) => Purchase(a, p.Groups[1].Value, a.isAdmin && (string)b?["ignoreFreeCheck"] == "true" ? 100 : (int?)null));
            On("POST", @"/products/purchase/promotion/(\w+)/(\d+)/(\d+)", (p, a, b) =>
            {
                JToken promotion = promotions.FirstOrDefault(x => (string)x["productId"] == p.Groups[1].Value
                    && (int)x["promotionType"] == int.Parse(p.Groups[2].Value) && (int)x["promotionId"] == int.Parse(p.Groups[3].Value));
                return promotion == null ? Error(ErrorCodes.INVALID_PROMOTION, "no such sale") : Purchase(a, p.Groups[1].Value, (int)promotion["discountPercent"]);
            });
            On("DELETE", "/users/assets", (p, a, b) =>
            {
                foreach (string asset in Account.Currencies)
                    a.AddAsset(asset, -a.Asset(asset));
                return Ok(new JObject { ["user"] = a.User() });
            });
            On("GET", "/membership", (p, a, b) => Ok(new JObject { ["ersAvailableGem"] = Active(a.InvenGoods("MEMBERSHIP", "EXPERT_RESEARCH_SUPPORT")) ? ExpertSupportGem : 0 }));
            On("POST", "/users/nickname/shop", (p, a, b) =>
            {
                string nickname = (string)b["nickname"];
                JToken product = Table("product").First(x => (string)x["productId"] == "NCGM001");
                if (NicknameTaken(nickname))
                    return Error(ErrorCodes.UNAVAILABLE_NICKNAME, "nickname exists");
                if (a.Asset((string)product["purchaseMethod"]) < (long)product["price"])
                    return Error(ErrorCodes.RACK_OF_GEM, "not enough " + product["purchaseMethod"]);
                a.AddAsset((string)product["purchaseMethod"], -(long)product["price"]);
                a.nickname = nickname;
                a.purchases.Add(((string)product["productId"], DateTime.Now));
                return Ok(new JObject { ["nickname"] = nickname, ["userAsset"] = a.UserAsset() });
            });
            On("GET", "/users/freeBpRoulette", (p, a, b) => Ok(new JObject
            {
                ["remainTime"] = (long)Math.Max(0, (a.lastFreeBpRoulette.Date.AddDays(1) - DateTime.Now).TotalSeconds)
            }));
        }

        // The daily gem an expert research support lets its holder receive.
        private const int ExpertSupportGem = 50;

        private static bool Active(JToken invenGoods)
        {
            return invenGoods != null && (invenGoods["expireDtm"] == null || (DateTime)invenGoods["expireDtm"] > DateTime.Now);
        }

        // Sells for the game's currencies only (at the sale's discount when one is given): what is paid with real money
        // (IAP) is never granted here. What is owned for good is not sold twice, a daily product once a day.
        private JObject Purchase(Account account, string productId, int? discountPercent)
        {
            JToken product = Table("product").FirstOrDefault(x => (string)x["productId"] == productId);
            string method = (string)product?["purchaseMethod"];
            if (product == null || !Account.Currencies.Contains(method))
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not purchasable");
            JToken goods = product["goods"];
            string goodsType = (string)goods["goodsType"], subType = (string)goods["subType"];
            if (goodsType == "CHARACTER" && account.characters.Any(x => (string)x["characterClass"] == subType))
                return Error(ErrorCodes.ALREADY_OWN_CHARACTER, "character owned");
            if (goodsType == "CHARACTER_SKIN" && account.skins.Any(x => (string)x["characterSkinType"] == subType))
                return Error(ErrorCodes.ALREADY_OWN_SKIN, "skin owned");
            if (Persist.IsMatch(goodsType) && account.InvenGoods(goodsType, subType) != null)
                return Error(ErrorCodes.ALREADY_OWN_PERSIST_GOODS, "goods owned");
            if ((string)product["limit"] == "ONCE_A_DAY" && account.purchases.Any(x => x.productId == productId && x.at.Date == DateTime.Now.Date))
                return Error(ErrorCodes.UNABLE_PURCHASE_BY_CONDITION_ONCE_A_DAY, "once a day");
            if (goodsType == "ROULETTE" && !Table("rouletteGoods").Any(x => (string)x["rouletteType"] == subType))
                return Error(ErrorCodes.UNABLE_TO_PURCHASE_ROULETTE, "no such roulette");
            bool free = (string)product["free"] == "ONCE_A_DAY" && account.lastFreeBpRoulette.Date < DateTime.Now.Date;
            long price = free ? 0 : (long)Math.Floor((double)product["price"] * (100 - (discountPercent ?? 0)) / 100);
            if (account.Asset(method) < price)
                return Error(Lack(method), "not enough " + method);
            account.AddAsset(method, -price);
            account.AddAsset("MILEAGE", (long?)product["mileage"] ?? 0);
            if (free)
                account.lastFreeBpRoulette = DateTime.Now;
            account.purchases.Add((productId, DateTime.Now));
            JObject provided = Provide(account, goodsType, subType, (int)goods["amount"]);
            return Ok(new JObject { ["userAsset"] = account.UserAsset(), ["provideResult"] = provided });
        }

        private static readonly Regex Persist = new Regex("^(CHARACTER_VOICE|FURNITURE|BACKGROUND|ANNOUNCE|LANTERN|EMOTICON|AVATAR|BGM|MONOLOGUE|RESEARCHER_TITLE)$");
        private static readonly string[] SupplyBoxes = { "OFFENSIVE_BOX", "DEFENSIVE_BOX", "ICE_BOX" };
        private static readonly Regex PeriodDays = new Regex("^(BOOSTER_DURATION|MEMBERSHIP|EXPERIENCE_SKIN|POWCAMP_DECO)$");

        private static int Lack(string method)
        {
            switch (method)
            {
                case "GOLD": return ErrorCodes.RACK_OF_GOLD;
                case "BEARPOINT": return ErrorCodes.RACK_OF_BEARPOINT;
                case "MILEAGE": return ErrorCodes.RACK_OF_MILEAGE;
                case "CREDIT": return ErrorCodes.RACK_OF_CREDIT;
                case "EXPERIMENT_MEMORY": return ErrorCodes.RACK_OF_EXPERIMENT_MEMORY;
            }
            return ErrorCodes.RACK_OF_GEM;
        }

        // Gives the account what a product holds and says what it gave, as the game's ProvideResult.
        private JObject Provide(Account account, string goodsType, string subType, int amount)
        {
            switch (goodsType)
            {
                case "CHARACTER":
                    JObject character = Character(account.characters.Count + 1, int.Parse(subType), "PURCHASED");
                    account.characters.Add(character);
                    account.skins.Add(Skin(DefaultSkin(int.Parse(subType))));
                    return new JObject { ["character"] = character };
                case "CHARACTER_SKIN":
                    JObject skin = Skin(int.Parse(subType));
                    account.skins.Add(skin);
                    return new JObject { ["characterSkin"] = skin };
                case "SUPPLY_BOX" when subType == null:
                    // A roulette's supply boxes: each of the three kinds, that many each.
                    return new JObject { ["results"] = new JArray(SupplyBoxes.Select(x => Provide(account, goodsType, x, amount))) };
                case "ASSET":
                    account.AddAsset(subType, amount);
                    return new JObject();
                case "ROULETTE":
                    JToken[] roulette = Table("rouletteGoods").Where(x => (string)x["rouletteType"] == subType).ToArray();
                    JArray results = new JArray(Enumerable.Range(0, amount).Select(i => Spin(account, roulette[_random.Next(roulette.Length)])));
                    return amount == 1 ? (JObject)results[0] : new JObject { ["results"] = results };
                case "POTENTIAL_SKILL":
                    int skillId = (int)Table("potentialSkill").First(x => (string)x["p_type"] == subType)["characterSpecialty"];
                    JToken own = account.potentialSkills.FirstOrDefault(x => (int)x["skillId"] == skillId);
                    if (own == null)
                        account.potentialSkills.Add(own = new JObject { ["skillId"] = skillId, ["expireDtm"] = DateTime.Now });
                    own["expireDtm"] = (DateTime)own["expireDtm"] > DateTime.Now ? ((DateTime)own["expireDtm"]).AddDays(amount) : DateTime.Now.AddDays(amount);
                    return new JObject();
            }
            JToken goods = account.InvenGoods(goodsType, subType);
            if (goods == null)
                account.inven.Add(goods = new JObject { ["num"] = account.inven.Count + 1, ["goodsType"] = goodsType, ["subType"] = subType, ["amount"] = 0 });
            if (PeriodDays.IsMatch(goodsType))
            {
                goods["amount"] = amount;
                goods["expireDtm"] = Active(goods) && goods["expireDtm"] != null ? ((DateTime)goods["expireDtm"]).AddDays(amount) : DateTime.Now.AddDays(amount);
            }
            else
                goods["amount"] = Persist.IsMatch(goodsType) ? 1 : (int)goods["amount"] + amount;
            return new JObject { ["invenGoods"] = goods.DeepClone() };
        }

        // Vote tokens are sold while the account's vote phase runs.
        private static bool VoteOpen(Account account)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000;
            return account.votePhase != null && (long)account.votePhase["bdtm"] <= now && now < (long)account.votePhase["edtm"];
        }

        private readonly Random _random = new Random();

        // One turn of a roulette: what it gives (with what the account then holds of it), or, when the account owns it
        // already, its credit.
        private JObject Spin(Account account, JToken row)
        {
            string goodsType = (string)row["goodsType"], subType = (string)row["subType"];
            bool owned = goodsType == "CHARACTER" ? account.characters.Any(x => (string)x["characterClass"] == subType)
                : goodsType == "CHARACTER_SKIN" ? account.skins.Any(x => (string)x["characterSkinType"] == subType)
                : Persist.IsMatch(goodsType) && account.InvenGoods(goodsType, subType) != null;
            if (owned)
                account.AddAsset("CREDIT", (long)row["rouletteGoodsGrade"]["credit"]);
            JObject given = owned ? new JObject() : Provide(account, goodsType, subType, (int)row["amount"]);
            JObject goods = (JObject)row.DeepClone();
            goods.Remove("rouletteType");
            given["rouletteGoods"] = goods;
            given["isDuplication"] = owned;
            given["creditBonusRate"] = 1;
            return given;
        }

        private JObject Skin(int skinType)
        {
            JToken row = Table("characterSkin").First(x => (int)x["p_skinCode"] == skinType);
            return new JObject { ["characterSkinType"] = skinType, ["characterClass"] = row["p_characterClass"], ["parentSkin"] = row["p_parentSkin"] ?? 0, ["owned"] = true };
        }

        private int DefaultSkin(int characterClass)
        {
            return (int)Table("character").First(x => (int)(x["characterClass"] ?? x["characterNum"]) == characterClass)["defaultSkinCode"];
        }

        // The default skins of the characters an account starts with.
        private JArray DefaultSkins(JArray characters)
        {
            return new JArray(characters.Select(x => Skin(DefaultSkin((int)x["characterClass"]))));
        }

        // The account's potentials as the game reads them (remain time in milliseconds), each with the mode it is for: the
        // client's GameModeType, MODE_BATTLE (1) for a team mode's potential, else MODE_NORMAL (0).
        private JArray PotentialSkills(Account account)
        {
            return new JArray(account.potentialSkills.Where(x => (DateTime)x["expireDtm"] > DateTime.Now).Select(x => new JObject
            {
                ["si"] = x["skillId"], ["rt"] = (long)((DateTime)x["expireDtm"] - DateTime.Now).TotalMilliseconds, ["fi"] = false,
                ["bmd"] = Table("potentialSkill").Any(y => (int)y["characterSpecialty"] == (int)x["skillId"] && (string)y["playMode"] == "TEAM") ? 1 : 0
            }));
        }
    }
}
