/*
 * Builds unsent HTTP requests for entering a game: matching in the normal, rank or team queue,
 * joining a team room by key, and creating or joining a private room for a play mode. Every method
 * here posts the same BattleOptionParam body and differs only in the path. A caller sends the
 * returned request, for example through RequestDelegate.request.
 */
using BlackSurvival.Model;
using Neptune.Http;

public static class IngameApi
{
    public static HttpRequest RequestMatchingNormal(BattleOptionParam battleOption)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/ingame/matching/normal"), battleOption);
    }

    public static HttpRequest RequestMatchingRank(BattleOptionParam battleOption)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/ingame/matching/rank"), battleOption);
    }

    public static HttpRequest RequestMatchingTeam(BattleOptionParam battleOption)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/ingame/matching/team"), battleOption);
    }

    public static HttpRequest RequestJoinMatchingTeam(BattleOptionParam battleOption, string roomKey)
    {
        // The room key fills the {0} slot of the path, so the same options go to that room's
        // address.
        return HttpRequestFactory.Post(ApiConstants.Url("/ingame/matching/team/{0}", roomKey), battleOption);
    }

    public static HttpRequest RequestCreatePrivateRoom(BattleOptionParam battleOption, PlayMode playMode)
    {
        // The play mode fills {0}; joining adds the room key as {1}, so create and join share a
        // path prefix.
        return HttpRequestFactory.Post(ApiConstants.Url("/ingame/private/{0}", playMode), battleOption);
    }

    public static HttpRequest RequestJoinPrivateRoom(BattleOptionParam battleOption, PlayMode playMode, string roomKey)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/ingame/private/{0}/{1}", playMode, roomKey), battleOption);
    }

    /// <summary>
    /// Shape of a successful matching answer: the chat restriction flag and the server to connect
    /// to.
    /// </summary>
    public class IngameRequestResult
    {
        public bool isChatRestricted;
        public IngameServerInfo ingameServerInfo;
    }
}
