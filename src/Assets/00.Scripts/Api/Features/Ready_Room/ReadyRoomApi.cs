/*
 * Builds, but does not send, three ready-room requests: a GET for the open room list, and two
 * POSTs that create or join a room. The POSTs carry BattleOptionParam as the body and the play
 * mode's numeric value in the path.
 */
using System;
using System.Collections.Generic;
using Neptune.Http;
using BlackSurvival.Model;

public static class ReadyRoomApi
{
    public static HttpRequest RequestAllReadyRoom()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/broadcast/openRoomList", new object[0]), null);
    }
    
    public static HttpRequest RequestCreateReadyRoom(BattleOptionParam battleOptionParam, PlayMode playMode)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/ingame/createOpen/{0}", ((int)playMode).ToString()), battleOptionParam, null);
    }
    
    public static HttpRequest RequestJoinReadyRoom(BattleOptionParam battleOptionParam, PlayMode playMode, String roomKey, String pass)
    {
        // The mode, roomKey and pass are supplied in that order for the three path placeholders.
        // The room key and password travel as URL path segments.
        return HttpRequestFactory.Post(ApiConstants.Url("/ingame/joinOpen/{0}/{1}/{2}", ((int)playMode).ToString(), roomKey, pass), battleOptionParam, null);
    }

    public class ReadyRoomResult
    {
        public List<BroadcastReadyRoom> openRoomList;
    }
}
