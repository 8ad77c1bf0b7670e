/*
 * Builds the title and message for a community request. FRIEND_ADD gets friend-request text, and
 * any other type falls through to invite text that also names the mode.
 */
using BlackSurvival.Model;

/// <summary>
/// 커뮤니티 요청: 친구 추가, 게임 초대.
/// </summary>
public static class RequestTypeExtension
{
    public static string GetTitle(this RequestType type)
    {
        return LocalizationDB.Dynamic(type == RequestType.FRIEND_ADD ? "친구 요청" : "게임 초대");
    }

    public static string GetLabel(this RequestType type, string nickname, string modeName)
    {
        return type == RequestType.FRIEND_ADD
            ? LocalizationDB.StringFormat("{0}님이 친구 요청을 보냈습니다.", nickname)
            : LocalizationDB.StringFormat("{0}님이 {1} 게임에 초대했습니다.", nickname, modeName);
    }
}
