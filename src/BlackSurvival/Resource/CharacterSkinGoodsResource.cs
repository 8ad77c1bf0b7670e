/*
 * Skin goods whose subType is a skin code. A non-numeric subType gives a null profile texture.
 */
using UnityEngine;

namespace BlackSurvival.Resource
{
    // 실험체 스킨 재화: 프로필은 스킨 테이블에서
    public class CharacterSkinGoodsResource : AcThumbnailGoodsResource
    {
        public Texture2D GetProfileTexture()
        {
            int skinCode;
            return int.TryParse(subType, out skinCode) ? GameDB.character.GetSkinProfileTexture(skinCode) : null;
        }
    }
}
