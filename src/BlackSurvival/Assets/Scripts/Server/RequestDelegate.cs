using System;
using System.Collections;
using BlackSurvival.Model;
using Neptune.Http;
using Newtonsoft.Json.Linq;

// Sends the game's HTTP requests, hands the typed result (or the error) to the caller, keeps the latency figures.
public class RequestDelegate : SingletonMonoBehaviour<RequestDelegate>
{
    private int _count;
    private int _max;
    private int _min;
    private long _total;

    public static void request<T>(HttpRequest req, Action<RequestDelegateError, T> callback)
    {
        request(req, true, callback);
    }

    public static void request(HttpRequest req, bool isBlock)
    {
        request<object>(req, isBlock, null);
    }

    public static void request<T>(HttpRequest req, bool isBlock, Action<RequestDelegateError, T> callback)
    {
        Instance.StartCoroutine(Instance.Process(req, isBlock, callback));
    }

    private IEnumerator Process<T>(HttpRequest req, bool isBlock, Action<RequestDelegateError, T> callback)
    {
        if (isBlock)
            AcSingleton<AcUIManager>.Instance.p_loading.Show(true);
        yield return req;
        if (isBlock)
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
        Record((int)req.Elapsed.TotalMilliseconds);
        AcLogger.Log("[API] {0} {1} => {2}", req.Method, req.Url, req.ResponseText);

        RequestDelegateError err = null;
        T res = default(T);
        if (!req.ResultState.IsOK())
        {
            err = new RequestDelegateError(RequestDelegateError.ErrorType.Http, ErrorType.UNKNOWN_ERROR, ErrorAction.NONE, req.ResultState.ToString());
            ApiErrorHandler.OnHttpError(req.ResultState, err.message);
        }
        else
        {
            ApiResultContainer<T> result = null;
            try
            {
                result = req.ResponseJson<ApiResultContainer<T>>();
            }
            catch (Exception ex)
            {
                AcLogger.LogException(ex);
            }

            if (result == null)
                err = new RequestDelegateError(RequestDelegateError.ErrorType.InvalidResponse, ErrorType.UNKNOWN_ERROR, ErrorAction.NONE, req.ResponseText);
            else if (result.code != 200)
            {
                err = new RequestDelegateError(RequestDelegateError.ErrorType.None, (ErrorType)result.code, result.errorAction, result.msg);
                // An error action the game's handler takes (a session expired, the running match to rejoin) leaves the request there: the caller is not called.
                if (err.errorAction != ErrorAction.NONE && ApiErrorHandler.OnServerError(err.errorType, err.errorAction, err.message))
                {
                    AcSingleton<AcUIManager>.Instance.p_loading.Show(false);
                    yield break;
                }
            }
            else
            {
                res = result.results;
                UpdateUserAsset(req.ResponseText);
            }
        }

        if (callback != null)
            callback(err, res);
        // A refusal the caller's own branch leaves unsaid (no message up after it, or one that only repeats the server's words) is told by
        // the game's handler (a currency lacking, a room key that names no room...), in a scene that has the message box (the story
        // scene's popups are its own).
        AcUIG_MessageBox box = AcSingleton<AcUIManager>.Instance.p_messageBox;
        if (err != null && err.type == RequestDelegateError.ErrorType.None && box != null && (!box.gameObject.activeSelf || box.transform.Find("Label_Message")?.GetComponent<UILabel>()?.text == err.message))
            ApiErrorHandler.OnServerError(err.errorType, err.errorAction, err.message);
    }

    // The currencies an answer carries (userAsset, after a purchase or a reward) become the player's.
    private static void UpdateUserAsset(string responseText)
    {
        User user = AcSingleton<AcPlayerInfo>.Instance.p_user;
        if (user == null || !responseText.Contains("\"userAsset\""))
            return;
        JToken asset = (JObject.Parse(responseText)["rst"] as JObject)?["userAsset"];
        if (asset != null && asset.Type == JTokenType.Object)
            user.updateAsset(asset.ToObject<UserAsset>());
    }

    private void Record(int latency)
    {
        _max = _count == 0 ? latency : Math.Max(_max, latency);
        _min = _count == 0 ? latency : Math.Min(_min, latency);
        _total += latency;
        _count++;
    }

    public int GetMax()
    {
        return _max;
    }

    public int GetMin()
    {
        return _min;
    }

    public int GetAvg()
    {
        return _count == 0 ? 0 : (int)(_total / _count);
    }

    public int GetCount()
    {
        return _count;
    }

    public void Clear()
    {
        _count = _max = _min = 0;
        _total = 0;
    }

    protected override void OnAwakeSingleton()
    {
    }

    protected override void OnDestroySingleton()
    {
    }
}
