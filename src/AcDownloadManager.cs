/*
 * Downloads files over HTTP one at a time and remembers successful results by file name. Callers
 * hand an AcDownInfo to AddDown or AddDownQueue, and Update starts the _UpdateDown coroutine for
 * the next queued item only when no download is running. The coroutine fills the info with the
 * response and then invokes its callback. Create must run before Instance returns anything, and
 * one of the SetCDNPath overloads builds the shared CDN_URL base from a CDN choice, a path segment
 * and the game version.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.IO;

#region AcDownloadManager Class

public sealed class AcDownloadManager : MonoBehaviour
{
    #region Variables
    private const string _lordetoCDN = "https://cdn-partner.example/BlackSurvival";
    private const string _chinaCDN = "https://cdn-region.example/BlackSurvival";
    private const string _amazonCDN = "https://game-bundles.example";

    /// <summary>
    /// Shared base URL; it stays null until a SetCDNPath overload runs.
    /// </summary>
    public static string CDN_URL { get; private set; }

    static AcDownloadManager _Instance = null;
    public static AcDownloadManager Instance
    {
        get
        {
            return _Instance;
        }
    }

    Queue<AcDownInfo> _queueDownload = new Queue<AcDownInfo>();
    /// <summary>
    /// True while a coroutine is running, which keeps Update from starting a second download in
    /// parallel.
    /// </summary>
    bool _isDown = false;

    /// <summary>
    /// Successful downloads keyed by the uppercased file name without its directory, so later
    /// AddDown calls for the same name are answered from here.
    /// </summary>
    Dictionary<string, AcDownInfo> _dicResultDown = new Dictionary<string, AcDownInfo>();

    /// <summary>
    /// Picks the base that GetOgnCDNPath returns; stays AWS until the first SetCDNPath overload
    /// changes it.
    /// </summary>
    AcE_CDN_Type _cdnType = AcE_CDN_Type.AWS;
    #endregion Variables

    #region Functions

    public string GetLocalPath()
    {
        return string.Empty;
    }

    public static void Create()
    {
        GameObject go = new GameObject("DownLoader");
        // A second Create adds another GameObject and replaces the static reference.
        _Instance = go.AddComponent<AcDownloadManager>();
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (_isDown)
            return;

        if (_queueDownload.Count <= 0)
            return;

        // Set before dequeuing so the next frame's Update returns early; _UpdateDown clears it
        // when the request finishes.
        _isDown = true;

        var info = _queueDownload.Dequeue();

        StartCoroutine(_UpdateDown(info));
    }

    public void AddDown(AcDownInfo downInfo)
    {
        // Same key that _UpdateDown stores, for example "dir/Data.txt" becomes "DATA.TXT".
        string strFileNameUpper = Path.GetFileName(downInfo._fileName).ToUpper();

        AcDownInfo prevResultInfo = null;

        if (_dicResultDown.TryGetValue(strFileNameUpper, out prevResultInfo))
        {
            // A cached hit calls back at once with the stored info and isError false, and nothing
            // is enqueued.
            if (downInfo._callBackFunc != null)
                downInfo._callBackFunc(prevResultInfo, false);

            return;
        }

        _queueDownload.Enqueue(downInfo);
    }

    /// <summary>
    /// Skips the result cache, so the file is fetched again even if it was already downloaded.
    /// </summary>
    public void AddDownQueue(AcDownInfo downInfo)
    {
        _queueDownload.Enqueue(downInfo);
    }

    IEnumerator _UpdateDown(AcDownInfo downInfo)
    {
        string strFileName = Path.GetFileName(downInfo._fileName);
        string strUpper = strFileName.ToUpper();

        using (UnityWebRequest request = UnityWebRequest.Get(downInfo.GetURL()))
        {
            request.SendWebRequest();

            AcLogger.Log("_UpdateDown - " + downInfo.GetURL());
            while (!request.isDone)
            {
                yield return null;
            }

            bool isError = false;
            // A non-null error string marks failure, but the response data is still copied below.
            if (request.error != null)
            {
                if (downInfo._errorLog)
                    AcLogger.LogError("Down error - " + request.error + "(" + request.url + ")");

                isError = true;
            }

            // The request is disposed when the using block ends, after the callback returns, so
            // _down is only usable during the callback.
            downInfo._down = request;
            downInfo._dataText = request.downloadHandler.text;
            downInfo._dataByte = request.downloadHandler.data;
            downInfo._url = request.url;

            if (isError)
            {
                if (downInfo._errorLog)
                {
                    AcLogger.LogError("Error down! - " + downInfo._url);
                }
            }
            else
            {
                // The first successful result for a name stays cached, and later successes for it
                // are not stored.
                if (_dicResultDown.ContainsKey(strUpper) == false)
                {
                    _dicResultDown.Add(strUpper, downInfo);
                }

                AcLogger.Log("Complete down! - " + downInfo._url);
            }

            // Cleared before the callback, so a download queued from inside the callback starts on
            // a later Update.
            _isDown = false;

            if (downInfo._callBackFunc != null)
                downInfo._callBackFunc(downInfo, isError);
        }
    }

    public string GetOgnCDNPath()
    {
        switch (_cdnType)
        {
            case AcE_CDN_Type.AWS: return _amazonCDN;
            case AcE_CDN_Type.LORDETO: return _lordetoCDN;
            case AcE_CDN_Type.CHINA: return _chinaCDN;
        }

        // Any CDN type not listed above gives an empty base, so the URL then starts with a slash.
        return string.Empty;
    }

    public void SetCDNPath(AcE_CDN_Type type, AcE_CDN_PATH_TYPE path)
    {
        _cdnType = type;

        // For base B, path member name P and game version V this gives "B/P/V/".
        CDN_URL = string.Format("{0}/{1}/{2}/", GetOgnCDNPath(), path.ToString(), AcSingleton<AcGameManager>.Instance.p_gameVersion.ToString());
        AcLogger.DebugHighlight("<================================ AcDownloadManager CDN_URL - " + CDN_URL);
    }

    public void SetCDNPath(string path)
    {
        // Uses the given base as is and leaves _cdnType unchanged; base B and version V give
        // "B/V/".
        CDN_URL = string.Format("{0}/{1}/", path, AcSingleton<AcGameManager>.Instance.p_gameVersion.ToString());
        AcLogger.DebugHighlight("<================================ AcDownloadManager CDN_URL - " + CDN_URL);
    }

    #endregion Functions
}
#endregion AcDownloadManager Class
