/*
 * A coroutine that fetches a notice's banner image and always ends by invoking the callback once,
 * with the texture or with null. It checks the per-URL cache first. It downloads only on a cache
 * miss, and stores the result when isCache is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 공지/프로모션 배너 이미지를 내려 받는다. isCache 면 받은 이미지를 주소별로 기억해 다시 받지 않는다.
/// </summary>
public class AcNoticeTextureLoader : MonoBehaviour
{
    private readonly Dictionary<string, Texture> _cache = new Dictionary<string, Texture>();

    public IEnumerator LoadTexture(Notice notice, Action<Texture> callback, bool isCache)
    {
        Texture texture = null;
        // An empty URL, or a URL already cached, skips the download. A cache hit is returned even
        // when this call passes isCache false.
        if (!string.IsNullOrEmpty(notice.imageUrl) && !_cache.TryGetValue(notice.imageUrl, out texture))
        {
            // The using block disposes the request after the texture has been read from it.
            using (UnityWebRequest request = UnityWebRequestTexture.GetTexture(notice.imageUrl))
            {
                yield return request.SendWebRequest();
                if (request.result == UnityWebRequest.Result.Success)
                    texture = DownloadHandlerTexture.GetContent(request);
                else
                    AcLogger.LogError("[AcNoticeTextureLoader.LoadTexture] {0} {1}", notice.imageUrl, request.error);
            }
            // Only successful downloads are cached, so a failed URL is tried again on the next
            // call.
            if (isCache && texture != null)
                _cache[notice.imageUrl] = texture;
        }
        // Null on an empty URL or a failed download.
        callback(texture);
    }
}
