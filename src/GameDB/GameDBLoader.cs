/*
 * Requests the /gamedb endpoint and fills GameDB from the response. isInitialized is reset to
 * false on each call and becomes true only after a successful load. On error the loader logs the
 * message and the flag stays false.
 */
using Neptune.Http;
using Newtonsoft.Json.Linq;

/// <summary>
/// 서버로부터 GameDB를 내려 받아 GameDB 테이블을 채운다.
/// </summary>
public class GameDBLoader : SingletonMonoBehaviour<GameDBLoader>
{
    public bool isInitialized { get; private set; }

    public void Load()
    {
        isInitialized = false;
        RequestDelegate.request(HttpRequestFactory.Get(ApiConstants.Url("/gamedb")), false, delegate(RequestDelegateError err, JObject tables)
        {
            if (err != null)
            {
                AcLogger.LogError("[GameDBLoader.Load] " + err.message);
                return;
            }
            GameDB.Load(tables);
            isInitialized = true;
        });
    }
}
