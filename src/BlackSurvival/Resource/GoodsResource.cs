/*
 * Goods resources are built only through the static Get factory. It picks a subclass by goods type
 * and fills the protected fields. GetTexture then loads a Texture2D from Resources by a composed
 * name.
 */
using BlackSurvival.Model;
using UnityEngine;

namespace BlackSurvival.Resource
{
    // 재화의 그림: 리소스 이름은 "{접두사}{재화 종류}_{세부 종류}"
    public class GoodsResource
    {
        protected GoodsType goodsType;
        protected string subType;

        public static AcThumbnailGoodsResource Get(GoodsType goodsType, string subType)
        {
            AcThumbnailGoodsResource resource;
            // Both skin types share one class. Every unlisted type gets the plain thumbnail
            // variant.
            switch (goodsType)
            {
                case GoodsType.ANNOUNCE:
                    resource = new AcAnnounceGoodsResource();
                    break;
                case GoodsType.CHARACTER_SKIN:
                case GoodsType.LIVE2D_SKIN:
                    resource = new CharacterSkinGoodsResource();
                    break;
                default:
                    resource = new AcThumbnailGoodsResource();
                    break;
            }
            resource.goodsType = goodsType;
            resource.subType = subType;
            return resource;
        }

        public Texture2D GetTexture(string prefix = "")
        {
            // The enum prints by name. For example, prefix Thumb_, type ANNOUNCE and subType 3
            // give Thumb_ANNOUNCE_3. A missing asset loads as null.
            return Resources.Load<Texture2D>(string.Format("{0}{1}_{2}", prefix, goodsType, subType));
        }
    }
}
