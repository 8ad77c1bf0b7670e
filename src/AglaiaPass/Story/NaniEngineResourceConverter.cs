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

            if (!_spriteCache.TryGetValue(spriteName, out Sprite sprite))
            {
                Texture2D texture = AcSingleton<AcResourceManager>.Instance.LoadTexture2D(spriteName);
                sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
                _spriteCache.Add(spriteName, sprite);
            }
            return sprite;
        }

        public string ConvertPath(string type, string name)
        {
            return string.Format("Naninovel/{0}/{1}", type, name);
        }
    }
}
