/*
 * Keeps one UITexture widget per string id, each created as a child of this object. Repeated
 * requests for the same id reuse that widget, and ReleaseAllTexture destroys them all and empties
 * the map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 시나리오 연출의 이미지들: 아이디마다 텍스처 위젯 하나를 만들어 두고 다시 쓴다.
/// </summary>
public class UITexturePool : MonoBehaviourInstance<UITexturePool>
{
    private Dictionary<string, UITexture> _textures = new Dictionary<string, UITexture>();

    public UITexture GetTexture(string id)
    {
        UITexture texture;
        // Unity's null comparison is true for a destroyed component, so an entry whose widget was
        // destroyed elsewhere is rebuilt rather than returned.
        if (!_textures.TryGetValue(id, out texture) || texture == null)
        {
            GameObject go = NGUITools.AddChild(gameObject);
            go.name = id;
            texture = go.AddComponent<UITexture>();
            _textures[id] = texture;
        }
        return texture;
    }

    public void ReleaseAllTexture()
    {
        foreach (UITexture texture in _textures.Values)
        {
            if (texture != null)
                Destroy(texture.gameObject);
        }
        _textures.Clear();
    }
}
