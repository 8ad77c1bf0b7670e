/*
 * Builds HttpRequests for live broadcast rooms keyed by user number. Only room creation is a POST,
 * with the BroadcastRoom as its body; the rest are GETs, removal included. BroadcastResult holds
 * the single room, room list or info that a response fills.
 */
using BlackSurvival.Model;
using Neptune.Http;
using System.Collections.Generic;

public static class BroadcastApi
{
    public static HttpRequest allLiveRoom()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/broadcast/getAllRoom"));
    }
    public static HttpRequest streamerLiveRoom(long userNum)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/broadcast/getInfo/{0}", userNum));
    }

    public static HttpRequest RequestCreateLiveRoom(long userNum, BroadcastRoom broadcastRoom)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/broadcast/addRoomInfo/{0}", userNum), broadcastRoom);
    }

    public static HttpRequest RequestDestroyLiveRoom(long userNum)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/broadcast/removeRoomInfo/{0}", userNum));
    }

    public class BroadcastResult
    {
        public BroadcastRoom broadcastRoom;
        public List<BroadcastRoom> broadcastRoomList;
        public BroadcastInfo broadcastInfo;
    }
}
