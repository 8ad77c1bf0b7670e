/*
 * Lobby-side network helper. It keeps login and match flags, builds the in-game and matching
 * socket objects, and wraps server checks whose results arrive through callbacks. Several checks
 * show their own message box text before they return, so callers act only on the returned flag.
 * Matching counts as busy for as long as MatchingSocket.inst is set.
 */
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 로그인 세션, 매칭/인게임 소켓 생성, 모드 입장 확인
/// </summary>
public class AcNetworkManager : AcSingleton<AcNetworkManager>
{
    public bool isSigninSession = false;
    public bool isGameWin = false;
    public string secretRoomKey = string.Empty;
    public PlayMode previousPlayMode = PlayMode.NONE;

    public List<MatchingUser> p_teamRoomUserList { get; set; }

    // 로그인한 계정의 플랫폼은 이 기기에 남겨 두고, 계정 정보를 불러오기 전에는 남겨 둔 플랫폼으로 로그인한다.
    public AuthProvider GetAuthProvider()
    {
        UserApi.UserIdentity identity = AcSingleton<AcPlayerInfo>.Instance.p_userIdentity;
        if (identity == null)
            return AcSingleton<AcUserConfig>.Instance.GetAuthProvider();
        AcSingleton<AcUserConfig>.Instance.SaveAuthProvider(identity.authProvider);
        return identity.authProvider;
    }

    // 인게임 소켓 오브젝트: IngameClient가 먼저 붙어야 Ingame_Socket.Awake에서 찾는다.
    public Ingame_Socket CreateSocket(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<IngameClient>();
        return go.AddComponent<Ingame_Socket>();
    }

    public MatchingSocket CreateMatchingSocket()
    {
        // Only one matching socket may exist; a second call logs and returns null, so callers must
        // check for null.
        if (MatchingSocket.inst != null)
        {
            AcLogger.LogWarning("[AcNetworkManager.CreateMatchingSocket] already exists");
            return null;
        }
        return new GameObject("MatchingSocket").AddComponent<MatchingSocket>();
    }

    public bool CheckMatching()
    {
        // true means matching is already running and the message has been shown; false means the
        // caller may start.
        if (MatchingSocket.inst == null)
            return false;

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("이미 매칭 중입니다.");
        return true;
    }

    public BattleOptionParam GetBattleOption()
    {
        return AcSingleton<AcBroadcastManager>.Instance.CreateBattleOptionParm(false);
    }

    public void CheckServerEnable(System.Action callback)
    {
        LobbyApi.RequestCheckRunningBattle(callback);
    }

    // 모드의 입장 가능 시간 확인
    public void CheckModeEnable(PlayMode playMode, System.Action<bool> callback)
    {
        RequestDelegate.request<BattleApi.BattleEnterableResult>(BattleApi.IsEnterableBetaMode(), (err, res) =>
        {
            string desc = string.Empty;
            // Entry is allowed only with no error, a result, a time range and IsEnterableTime
            // true. On a request error desc stays empty, so no message shows and the callback gets
            // false.
            bool isEnterable = err == null && res != null && res.timeRange != null && res.timeRange.IsEnterableTime(out desc);
            if (!isEnterable && !string.IsNullOrEmpty(desc))
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText(desc);
            AcLogger.Log("[AcNetworkManager.CheckModeEnable] {0} : {1}", playMode, isEnterable);
            callback(isEnterable);
        });
    }

    // 팀 전용 잠재력은 개인전에 쓸 수 없다.
    public bool IsActivatedTeamPotential()
    {
        int skillId = AcSingleton<AcPlayerInfo>.Instance.p_user.activatedPotentialSkillId;
        // Looks up each potential-skill product's data by its subType and checks whether any entry
        // for the active skill id belongs to TEAM mode. Products without data are skipped.
        bool isTeam = GameDB.product.FindAllByType(GoodsType.POTENTIAL_SKILL)
            .Select(x => GameDB.product.FindPotentialSkillData(x.goods.subType))
            .Any(x => x != null && x.characterSpecialty == skillId && x.playMode == PlayMode.TEAM);
        if (isTeam)
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("팀 전용 잠재력은 팀 모드에서만 사용할 수 있습니다.");
        return isTeam;
    }

    public void ChangeActivatedPotentialSkill(System.Action callback)
    {
        int selected = AcSingleton<AcPlayerInfo>.Instance.p_selectPotentialSkillId;
        // A value of 0 means nothing is selected. Picking the active skill again also skips the
        // request and calls back at once.
        if (selected == 0 || selected == AcSingleton<AcPlayerInfo>.Instance.p_user.activatedPotentialSkillId)
        {
            callback();
            return;
        }
        UserApi.RequestChangePotentialSkill(selected, res =>
        {
            // The local user copy changes only after the server answers, and the callback runs
            // after that.
            AcSingleton<AcPlayerInfo>.Instance.p_user.activatedPotentialSkillId = selected;
            callback();
        });
    }

    public void CheckingUserStatus()
    {
        // Replaces the cached user data with the server's copy.
        UserApi.RequestModify(res => AcSingleton<AcPlayerInfo>.Instance.UpdateUserData(res.user));
    }

    public void DelNotiMessage()
    {
        AcLogger.Debug("[AcNetworkManager.DelNotiMessage] notification handled");
    }
}
