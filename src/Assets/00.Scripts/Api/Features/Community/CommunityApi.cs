/*
 * Builds HTTP requests for the community endpoints, each path starting with the given user number.
 * These builders only create a request for the caller to send. RequestAllFriends is the exception:
 * it sends through RequestDelegate, stores the friend list on the player info singleton and then
 * calls back. The nested classes describe the response bodies and the invite body.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;

public static class CommunityApi
{
    public static HttpRequest AllFriends(long userNum)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/community/{0}/friends", userNum));
    }

    public static HttpRequest AllSendRequests(long userNum)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/community/{0}/requests/send", userNum));
    }

    public static HttpRequest AllReceiveRequests(long userNum)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/community/{0}/requests/receive", userNum));
    }

    public static HttpRequest FindUser(long userNum, string nickname)
    {
        // The nickname is escaped so that spaces, slashes or non-ASCII characters stay inside one
        // path segment.
        return HttpRequestFactory.Get(ApiConstants.Url("/community/{0}/find/{1}", userNum, Uri.EscapeDataString(nickname)));
    }

    public static HttpRequest RequestAddFriend(long userNum, long friendUserNum)
    {
        // Sending and cancelling a friend request use the same path and differ only in method,
        // POST or DELETE.
        return HttpRequestFactory.Post(ApiConstants.Url("/community/{0}/requests/{1}", userNum, friendUserNum));
    }

    public static HttpRequest CancelAddFriend(long userNum, long friendUserNum)
    {
        return HttpRequestFactory.Delete(ApiConstants.Url("/community/{0}/requests/{1}", userNum, friendUserNum));
    }

    public static HttpRequest AcceptAddFriend(long userNum, long friendUserNum)
    {
        // Accept and reject are PUTs on sub-paths of that same request path.
        return HttpRequestFactory.Put(ApiConstants.Url("/community/{0}/requests/{1}/accept", userNum, friendUserNum));
    }

    public static HttpRequest RejectAddFriend(long userNum, long friendUserNum)
    {
        return HttpRequestFactory.Put(ApiConstants.Url("/community/{0}/requests/{1}/reject", userNum, friendUserNum));
    }

    public static HttpRequest RejectAll(long userNum)
    {
        // This uses the requests path with no friend number, so no single friend is named.
        return HttpRequestFactory.Put(ApiConstants.Url("/community/{0}/requests/reject", userNum));
    }

    public static HttpRequest DeleteFriends(long userNum, List<long> friendUserNums)
    {
        // The friend numbers go in the POST body rather than the path, so one call can carry
        // several.
        return HttpRequestFactory.Post(ApiConstants.Url("/community/{0}/friends/delete", userNum), friendUserNums);
    }

    public static HttpRequest AcceptRoom(long userNum, string matchingKey)
    {
        // Room invites are addressed by the matching key, not by a friend number.
        return HttpRequestFactory.Put(ApiConstants.Url("/community/{0}/invites/{1}/accept", userNum, matchingKey));
    }

    // Invites a friend into the room the player is in (its code and play mode): the friend finds it among its received requests.
    public static HttpRequest InviteRoom(long userNum, long friendUserNum, string matchingKey, int mode)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/community/{0}/invites/{1}", userNum, friendUserNum), new InviteRoomParam { requestMatchingkey = matchingKey, mode = mode });
    }

    /// <summary>
    /// The body sent by InviteRoom, carrying the room's matching key and the mode number.
    /// </summary>
    public class InviteRoomParam
    {
        public string requestMatchingkey;
        public int mode;
    }

    public static HttpRequest RejectRoom(long userNum, string matchingKey)
    {
        return HttpRequestFactory.Put(ApiConstants.Url("/community/{0}/invites/{1}/reject", userNum, matchingKey));
    }

    public static void RequestAllFriends(Action<FriendListResult> resCallback)
    {
        RequestDelegate.request<FriendListResult>(AllFriends(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum), (err, res) =>
        {
            // On error only the message is logged, and resCallback is not called.
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // The stored friend list is replaced before the callback runs, so the callback already
            // sees the new list.
            AcSingleton<AcPlayerInfo>.Instance.p_listFriends = res.userFriendList;
            resCallback(res);
        });
    }

    public class FriendListResult
    {
        public List<FriendInformation> userFriendList;
    }

    /// <summary>
    /// Response bodies: received requests alone, requests together with friend entries, and a
    /// single found user.
    /// </summary>
    public class RequestListResult
    {
        public List<RequestInformation> userRequestList;
    }

    public class RequestsAndRecommendsResult
    {
        public List<RequestInformation> userRequestList;
        public List<FriendInformation> userFriendList;
    }

    public class FindUserResult
    {
        public FriendInformation userFriend;
    }
}
