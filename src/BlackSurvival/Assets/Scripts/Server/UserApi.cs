/*
 * Builds the HTTP requests for user endpoints (sign-in, identity, nickname, history, modify,
 * leave) and wraps some of them in Request* helpers. The helpers send through RequestDelegate with
 * blocking on, since the two-argument overload passes true. On error they log the message and
 * return without calling back. On success, some of them first store the answer in AcPlayerInfo and
 * then call back. The nested classes are the typed answers.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using Neptune.Http;

public static class UserApi
{
    /// <summary>
    /// The player id is read from the token, while the provider and user number are sent as given.
    /// </summary>
    public static HttpRequest authenticate(AuthProvider authProvider, AcAuthToken token, long userNum)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/users/authenticate"), new Dictionary<string, object>
        {
            { "authProvider", authProvider }, { "playerId", token.GetPlayerId() }, { "userNum", userNum }
        });
    }

    public static HttpRequest checkUserNum(long userNum)
    {
        // Same address as checkServerEmail below; GET only asks, while the POST sends a provider
        // and player id to compare.
        return HttpRequestFactory.Get(ApiConstants.Url("/users/{0}/identity", userNum));
    }

    public static HttpRequest checkServerEmail(AuthProvider authProvider, AcAuthToken token, long userNum)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/users/{0}/identity", userNum), new Dictionary<string, object>
        {
            { "authProvider", authProvider }, { "playerId", token.GetPlayerId() }
        });
    }

    public static HttpRequest checkExistNickName(string nickname)
    {
        // Escaping keeps spaces, slashes or other reserved characters in a nickname from changing
        // the path.
        return HttpRequestFactory.Get(ApiConstants.Url("/users/nickname/exist/{0}", Uri.EscapeDataString(nickname)));
    }

    public static HttpRequest createNickname(string nickname)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/users/nickname"), new Dictionary<string, object> { { "nickname", nickname } });
    }

    public static HttpRequest modifyShopNickName(string nickname)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/users/nickname/shop"), new Dictionary<string, object> { { "nickname", nickname } });
    }

    public static HttpRequest histories(long userNum)
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/users/{0}/histories", userNum));
    }

    public static HttpRequest modify(long userNum, UserModifyModel modifyModel)
    {
        // PUT replaces the settings named in the model for that user number.
        return HttpRequestFactory.Put(ApiConstants.Url("/users/{0}", userNum), modifyModel);
    }

    public static HttpRequest leave(long userNum)
    {
        // DELETE on the user's own address, the same one modify uses.
        return HttpRequestFactory.Delete(ApiConstants.Url("/users/{0}", userNum));
    }

    public static HttpRequest usehack(long userNum, string processString)
    {
        return HttpRequestFactory.Post(ApiConstants.Url("/users/{0}/usehack", userNum), new Dictionary<string, object> { { "process", processString } });
    }

    public static void RequestModify(Action<ModifyResult> resCallback)
    {
        User user = AcSingleton<AcPlayerInfo>.Instance.p_user;
        // The model starts as a copy of the current user's watchword and last word, so those are
        // sent unchanged, and both languages stay null.
        RequestDelegate.request<ModifyResult>(modify(user.userNum, new UserModifyModel(user)), (err, res) =>
        {
            // On error resCallback is never called, so a caller waiting on it gets no answer at
            // all.
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            resCallback(res);
        });
    }

    public static void RequestPotentialList(Action<PotentialSkillListResult> resCallback)
    {
        RequestDelegate.request<PotentialSkillListResult>(HttpRequestFactory.Get(ApiConstants.Url("/users/potentialSkills")), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // Both lists are stored before the callback, so the callback already sees the new
            // state in AcPlayerInfo.
            AcSingleton<AcPlayerInfo>.Instance.p_potentialList = res.potentialSkills;
            AcSingleton<AcPlayerInfo>.Instance.p_perkPresetList = res.perkPresets;
            resCallback(res);
        });
    }

    public static void RequestChangePotentialSkill(int potentialSkillId, Action<ChangePotentialSkillResult> resCallback)
    {
        RequestDelegate.request<ChangePotentialSkillResult>(HttpRequestFactory.Put(ApiConstants.Url("/users/potentialSkills/{0}", potentialSkillId)), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // The server's answer, not the requested id, becomes the selected skill.
            AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId = res.potentialSkillId;
            resCallback(res);
        });
    }

    public static void RequestFreeBpRouletteTime(Action<FreeBpRouletteTimeResult> resCallback)
    {
        RequestDelegate.request<FreeBpRouletteTimeResult>(HttpRequestFactory.Get(ApiConstants.Url("/users/freeBpRoulette")), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            resCallback(res);
        });
    }

    public class UserIdentity
    {
        public long userNum;
        public AuthProvider authProvider;
    }

    public class LoginResult
    {
        public Session session;
        public User user;
        public UserIdentity userIdentity;
        public string encryptedUserNum;
        public string userStatus;
        /// <summary>
        /// The user status and restriction end time come as received; nothing in this class checks
        /// them.
        /// </summary>
        public DateTime userRestrictionEndDtm;
        public bool serverCheck;
        public DateTime serverCheckStartDtm;
        public DateTime serverCheckEndDtm;

        /// <summary>
        /// Formats both check times with DateTime's default text for the current culture, joined by
        /// " ~ ".
        /// </summary>
        public string GetTimeMsg()
        {
            return string.Format("{0} ~ {1}", serverCheckStartDtm, serverCheckEndDtm);
        }
    }

    public class UserIdentityResult
    {
        public UserIdentity userIdentity;
    }

    /// <summary>
    /// Has no fields: only success or error matters, and any body content is ignored.
    /// </summary>
    public class ExistNickNameResult
    {
    }

    public class NicknameModifyResult
    {
        public string nickname;
    }

    public class HistoriesResult
    {
        public List<BattleHistory> battleHistories;
    }

    public class ModifyResult
    {
        public User user;
    }

    public class PotentialSkillListResult
    {
        public List<UserPotentialSkill> potentialSkills;
        public List<PerkApi.PerkPreset> perkPresets;
    }

    public class ChangePotentialSkillResult
    {
        public int potentialSkillId;
    }

    public class FreeBpRouletteTimeResult
    {
        /// <summary>
        /// Kept as received; no unit is applied here.
        /// </summary>
        public long remainTime;
    }
}
