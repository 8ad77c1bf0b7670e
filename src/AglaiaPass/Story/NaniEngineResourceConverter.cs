/*
 * Turns an NGUI atlas sprite into a Unity Sprite and caches it, so each atlas and sprite-name pair
 * creates its texture slice once. It also builds resource paths under the Naninovel folder.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AglaiaPass.Story
{
    /// <summary>
    /// 게임 리소스(NGUI 아틀라스 스프라이트, 외형 리소스)를 나니노벨 엔진이 쓰는 형태로 바꾼다.
    /// </summary>
    public class NaniEngineResourceConverter : AcSingleton<NaniEngineResourceConverter>
    {
        private readonly Dictionary<string, Sprite> _spriteCache = new Dictionary<string, Sprite>();

        public Sprite ConvertSprite(string spriteName, INGUIAtlas atlas)
        {
            if (atlas == null || string.IsNullOrEmpty(spriteName))
            {
                return null;
            }

            // The key joins the atlas hash with the sprite name, so sprites with the same name in
            // different atlases get separate entries.
            string cacheKey = atlas.GetHashCode() + "/" + spriteName;
            if (!_spriteCache.TryGetValue(cacheKey, out Sprite sprite))
            {
                Texture2D texture = atlas.texture as Texture2D;
                UISpriteData data = atlas.GetSprite(spriteName);
                if (texture == null || data == null)
                {
                    // Nothing is cached on failure, so a later call tries again.
                    return null;
                }
                // NGUI measures y from the top of the texture and Sprite.Create from the bottom,
                // so y is flipped: a 64-high sprite at y 0 in a 1024-high texture starts at 1024 -
                // 0 - 64 = 960. The pivot is the centre, at 100 pixels per unit.
                sprite = Sprite.Create(texture, new Rect(data.x, texture.height - data.y - data.height, data.width, data.height), new Vector2(0.5f, 0.5f), 100f);
                _spriteCache.Add(cacheKey, sprite);
            }
            return sprite;
        }

        public string ConvertPath(string type, string name)
        {
            return string.Format("Naninovel/{0}/{1}", type, name);
        }
    }
}
