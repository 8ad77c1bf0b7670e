/*
 * Describes a goods entry by type, subtype string and amount, and derives its text, sprite and
 * resource metadata from the type and subtype. Names and descriptions come from formatting
 * goodsType and subType into localization key paths, so both must match the keys stored in the
 * localization data. Skin names are the exception: they are looked up by the subtype parsed as an
 * int. Sprites always come from one lobby atlas under a name built the same way.
 */
using BlackSurvival.Resource;

namespace BlackSurvival.Model
{
    // 재화/상품 내용물: 종류(goodsType), 세부 종류(subType), 수량
    public class Goods
    {
        public GoodsType goodsType;
        public string subType;
        public int amount;

        public Goods()
        {
        }

        public Goods(Goods goods)
        {
            goodsType = goods.goodsType;
            subType = goods.subType;
            amount = goods.amount;
        }

        public Goods(GoodsType goodsType, string subType, int amount)
        {
            this.goodsType = goodsType;
            this.subType = subType;
            this.amount = amount;
        }

        public bool IsTargetAssetType(AssetType assetType)
        {
            // Compares with the enum's member name, so subType must hold that exact text; the
            // comparison is case-sensitive.
            return goodsType == GoodsType.ASSET && subType == assetType.ToString();
        }

        public int GetIntSubType()
        {
            int value;
            // A null or non-numeric subType gives 0 instead of throwing.
            return int.TryParse(subType, out value) ? value : 0;
        }

        public string GetName()
        {
            if (goodsType == GoodsType.CHARACTER_SKIN || goodsType == GoodsType.LIVE2D_SKIN)
                return LocalizationDB.CharacterSkinName(GetIntSubType());
            // For example, type BGM with subType 3 gives the key Goods/BGM/3/Name.
            return LocalizationDB.Dynamic(string.Format("Goods/{0}/{1}/Name", goodsType, subType));
        }

        public string GetDesc()
        {
            return LocalizationDB.Dynamic(string.Format("Goods/{0}/{1}/Desc", goodsType, subType));
        }

        public string GetDescAdd()
        {
            // Uses the same key pattern as GetDesc with a DescAdd suffix, but looks it up through
            // IgnoreDynamic rather than Dynamic.
            return LocalizationDB.IgnoreDynamic(string.Format("Goods/{0}/{1}/DescAdd", goodsType, subType));
        }

        public string GetAmount()
        {
            return amount.ToString();
        }

        public string GetAmountText()
        {
            // Amount kinds other than days or count give an empty string, so no amount label is
            // shown; for example, 7 with PERIOD_DAYS fills {0}일 with 7.
            switch (goodsType.GetAmountType())
            {
                case AmountType.PERIOD_DAYS:
                    return LocalizationDB.StringFormat("{0}일", amount);
                case AmountType.COUNT:
                    return LocalizationDB.StringFormat("{0}개", amount);
                default:
                    return string.Empty;
            }
        }

        public string GetSpriteName()
        {
            return string.Format("Goods_{0}_{1}", goodsType, subType);
        }

        public INGUIAtlas GetSpriteAtlas()
        {
            // Every goods sprite is looked up in the LobbyUI atlas, whatever its type.
            return AcSingleton<AcResourceManager>.Instance.LoadINGUIAtlas(AcE_ATLAS_TYPE.LobbyUI);
        }

        // 아글라이아 패스 보상 중 스킨, 라이브2D 같은 특별 보상
        public bool IsAglaiaPassSpecialReward()
        {
            return goodsType == GoodsType.LIVE2D_SKIN || goodsType == GoodsType.CHARACTER_SKIN || goodsType == GoodsType.AGLAIA_PASS_STORY;
        }

        public GoodsResource ResourceMeta()
        {
            return GoodsResource.Get(goodsType, subType);
        }

        public T ResourceMeta<T>() where T : GoodsResource
        {
            // Returns null when the metadata is not a T, because as does not throw.
            return ResourceMeta() as T;
        }
    }
}
