/*
 * Adds a thumbnail lookup that uses the same resource name with a Thumb_ prefix.
 */
using UnityEngine;

namespace BlackSurvival.Resource
{
    // 작은 썸네일도 있는 재화
    public class AcThumbnailGoodsResource : GoodsResource
    {
        public Texture2D GetThumTexture()
        {
            return GetTexture("Thumb_");
        }
    }
}
