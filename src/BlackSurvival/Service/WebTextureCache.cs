/*
 * Downloads an image in a coroutine and can write its bytes to disk. It builds a texture plus an
 * MD5 hex hash of the bytes, and can keep the result per URL in the lazily created singleton's
 * dictionary. The callback gets an error string or null, plus the texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Networking;

namespace BlackSurvival.Service
{
    /// <summary>
    /// 웹 이미지를 받아 텍스처로 만들고, 주소별로 저장해 둔다.
    /// </summary>
    public class WebTextureCache
    {
        public class WebTexture
        {
            public Texture2D texture;
            public string hash;
        }

        private static WebTextureCache _instance;
        public static WebTextureCache Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new WebTextureCache();
                return _instance;
            }
        }

        private Dictionary<string, WebTexture> _cache = new Dictionary<string, WebTexture>();

        // localPath: 받은 이미지 파일을 둘 곳
        public IEnumerator DownLoadTexture(string url, string localPath, bool useCache, Action<string, WebTexture> callback)
        {
            WebTexture webTexture;
            // With useCache false, the lookup is skipped and a fresh download runs even when the
            // URL is cached.
            if (useCache && _cache.TryGetValue(url, out webTexture))
            {
                callback(null, webTexture);
                yield break;
            }

            using (UnityWebRequest request = UnityWebRequest.Get(url))
            {
                request.SendWebRequest();
                while (!request.isDone)
                    yield return null;

                // On error, the callback gets the message and a null texture, and nothing is
                // cached.
                if (request.error != null)
                {
                    callback(request.error, null);
                    yield break;
                }

                byte[] bytes = request.downloadHandler.data;
                if (!string.IsNullOrEmpty(localPath))
                    System.IO.File.WriteAllBytes(localPath + ".png", bytes);

                using (MD5 md5 = MD5.Create())
                {
                    // The hash is the MD5 of the raw bytes as 32 uppercase hex characters, with
                    // the dashes removed.
                    webTexture = new WebTexture
                    {
                        texture = new Texture2D(2, 2) { name = url },
                        hash = BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", string.Empty),
                    };
                    // LoadImage replaces the initial 2 by 2 size with the decoded image's size.
                    webTexture.texture.LoadImage(bytes);
                }
            }

            // A repeat download overwrites the earlier entry for the same URL.
            if (useCache)
                _cache[url] = webTexture;
            callback(null, webTexture);
        }
    }
}
