using System;
using System.Collections;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 공지/프로모션 배너 이미지를 받아 온다.
/// </summary>
public class AcNoticeTextureLoader : MonoBehaviour
{
    public IEnumerator LoadTexture(Notice notice, Action<Texture2D> callback, bool useCache)
    {
        yield return WebTextureCache.Instance.DownLoadTexture(notice.imageUrl, null, useCache, (err, webTexture) =>
        {
            if (err != null)
                AcLogger.LogError("[AcNoticeTextureLoader.LoadTexture] {0} : {1}", notice.imageUrl, err);
            callback(webTexture == null ? null : webTexture.texture);
        });
    }
}
