/*
 * Singleton holding the logged-in player's session state: the user record, inventory and furniture
 * managers, characters and skins, perk presets, friend lists, notices and assorted lobby flags.
 * Initialize must run first, because many members read _user without a null check and the managers
 * are created there. It relays the vote-icon and shader events to subscribers. On lobby entry
 * CheckRewardAsset starts a chain of popups: the expired-reward message, then dormancy messages,
 * then the lobby event popup, which runs only on the first lobby visit.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

public class AcPlayerInfo : AcSingleton<AcPlayerInfo>
{
    public delegate void UpdateHandler ();

    public delegate void UpdateLobbyVoteIconHandler(bool isEnable);
    public event UpdateLobbyVoteIconHandler OnUpdateVoteIcon;

    /// <summary>
    /// Raises OnUpdateVoteIcon only when something has subscribed; otherwise does nothing.
    /// </summary>
    public void UpdateVoteIcon(bool isEnable)
    {
        if (OnUpdateVoteIcon != null)
        {
            OnUpdateVoteIcon(isEnable);
        }
    }

    public delegate void HideShaderHandler(bool isActive);
    public event HideShaderHandler OnHideShader;

    public void HideShader(bool isActive)
    {
        if(OnHideShader != null)
        {
            OnHideShader(isActive);
        }
    }

    #region Data member
    /// <summary>
    /// Both managers are replaced with new, empty instances on each Initialize, so any state from
    /// an earlier session is dropped.
    /// </summary>
    public AcFurnitureManager    p_furnitureManager          { get; private set; }
    public AcInvenManager        p_invenManager              { get; private set; }

    public List<BlackSurvival.Model.Character>       p_characters                { get; set; }
    public List<CharacterSkin>   p_characterSkins            { get; set; }
    public List<BonusRewardEvent> p_buffs                    { get; set; }

    /// <summary>
    /// Holds the perk ids of the selected preset, filled by the p_selectPerkPreset setter.
    /// </summary>
    List<int>                    _perkList                   = new List<int>();
    //-------------------------------
    public User p_user { get { return _user; } }
    public UserApi.UserIdentity p_userIdentity { get { return _userId; } }
    public List<int> p_perkList { get { return _perkList; } set { _perkList = value; } }
    public PerkApi.PerkPreset p_selectPerkPreset
    {
        get
        {
            return _selectPerkPreset;
        }
        // Rebuilds _perkList with exactly three ids in a fixed order: the preset's main perk, then
        // its first normal perk, then its second normal perk.
        set
        {
            _selectPerkPreset = value;
            _perkList.Clear();
            _perkList.Add(_selectPerkPreset.GetPerkData().id);
            _perkList.Add(_selectPerkPreset.GetPerkData_NormalFirst().id);
            _perkList.Add(_selectPerkPreset.GetPerkData_NormalSecond().id);
        }
    }

    /// <summary>
    /// Marks the preset whose num equals the selected preset's num as activated and every other
    /// preset as not. Both p_perkPresetList and the selected preset must be set first.
    /// </summary>
    public void ChangeActivatedPerk()
    {
        p_perkPresetList.ForEach(x => { x.activated = _selectPerkPreset.num == x.num; });
    }

    public int p_selectPotentialSkillId { get; set; } = 0;

    /// <summary>
    /// Comparers for List.Sort that put the newest addDtm first, because y is compared with x.
    /// </summary>
    public int SortByDateTime(RequestInformation x, RequestInformation y) { return y.addDtm.CompareTo(x.addDtm); }
    public int SortByDateTime(FriendInformation x, FriendInformation y) { return y.addDtm.CompareTo(x.addDtm); }

    List<FriendInformation> _listFriends = new List<FriendInformation>();
    public List<FriendInformation> p_listFriends { get { return _listFriends; } set { _listFriends = value; } }
    List<RequestInformation> _listReceiveRequests = new List<RequestInformation>();
    public List<RequestInformation> p_listReceiveRequests { get { return _listReceiveRequests; } set { _listReceiveRequests = value; } }
    List<RequestInformation> _listSendRequests = new List<RequestInformation>();
    public List<RequestInformation> p_listSendRequests { get { return _listSendRequests; } set { _listSendRequests = value; } }
    List<FriendInformation> _listRecommends = new List<FriendInformation>();
    public List<FriendInformation> p_listRecommends { get { return _listRecommends; } set { _listRecommends = value; } }
    List<long> _listInvitedFriends = new List<long>();
    public List<long> p_listInvitedFriends { get { return _listInvitedFriends; } set { _listInvitedFriends = value; } }

    bool _Invited = false;
    public bool p_Invited { get { return _Invited; } set { _Invited = value; } }

    public bool p_isExistExpiredReward { get; set; } = false;

    public bool p_dormantAccount { get; set; } = false; // D+30 경과 로그인 유저 (유저테이블.휴먼계정여부)
    public int p_dormantAccountDays { get; set; } = 0; // 로그인까지 미접속 일수

    public BackKeyStatus BackKeyStatusInScence;
    public bool broadcastAlarmOff;

    //-------------------------------

    public bool isNewUser = false;

    BlackSurvival.Model.Character _enterCharacter = null;
    public BlackSurvival.Model.Character p_enterCharacter { get { return _enterCharacter; } set { _enterCharacter = value; } }

    List<Notice> promotionNotices;
    public List<Notice> p_promotionNotice { get { return promotionNotices; } set { promotionNotices = value; } }

    List<Notice> _gachaNotices = new List<Notice>();
    public List<Notice> p_gachaNotices { get { return _gachaNotices; } set { _gachaNotices = value; } }

    List<Notice> voteNotices;
    public List<Notice> p_voteNotices { get { return voteNotices; } set { voteNotices = value; } }

    List<TaskSummary> taskSummaries;
    public List<TaskSummary> p_tasksSummaries { get { return taskSummaries; } set { taskSummaries = value; } } // 이번주 버스 미션 완료 여부는 원격으로만 확인 가능. TASK작성시 이번주 데이터만 보내줌

    bool _isExistBanCharacter = false;
    public bool p_isExsitBanCharacter { get { return _isExistBanCharacter; } set { _isExistBanCharacter = value; } } // 밴할 캐릭터가 존재함(밴전에만 쓰임)

    bool _isExistBanMode = false;
    public bool p_isExsitBanMode { get { return _isExistBanMode; } set { _isExistBanMode = value; } } // 밴할 모드가 존재함(밴전에만 쓰임)

    int _helpshiftNotiCount = 0;
    public int p_HelpshiftNotiCount { get { return _helpshiftNotiCount; } set { _helpshiftNotiCount = value; } }

    bool isMatching = false;
    public bool p_IsMatcing { get { return isMatching; } set { isMatching = value; } }

    public NormalMatchingMode p_SelectedNormalMatching { get; set; } = NormalMatchingMode.SOLO;

    public UpgradeLeagueInfo p_upgradeLeagueInfo { get; set; } = null;
    public PlayMode p_PlayMode { get; set; } = PlayMode.NONE;
    public bool p_isAdmin { get; set; } = false; // 클라에서 운영자 체크
    public bool p_isDefaultPerk { get; set; } = false; // 기본 능력치 변경됨. 그로인해 반드시 검토해야할 것: 방별 대근성향 추가 가능여부 && 능력조정 화면 내 재화부족 확인

    public bool p_IsChatRestricted { get; set; } = false;
    public int p_SupplyBoxPurchasePrice { get; set; }
    public int p_BoosterPurchasePrice { get; set; }
    public int p_carnivorousTenPlay { get; set; } = 0;
    public List<string> p_BoosterIdList { get; set; }
    public List<string> p_SupplyIdList { get; set; }

    public List<AttendanceEventRecord> p_attendanceEventRecords { get; set; }

    public List<NavPresetGroup> p_presetGroups { get; set; }
    public List<UserPotentialSkill> p_potentialList { get; set; }
    public List<PerkApi.PerkPreset> p_perkPresetList { get; set; }

    /// <summary>
    /// True while in the carnivorous league with fewer than 10 plays counted. With 7 plays it is
    /// true; at 10 it is false, and it is always false in the herbivore league.
    /// </summary>
    public bool IsAssigningLeague { 
        get{ return !IsHerbivoreLeague && p_carnivorousTenPlay < 10; }
    }
    public bool IsPreCarnivorous {
        get { return p_carnivorousTenPlay > 0; }
    }

    /// <summary>
    /// Reads _user, so it requires Initialize to have run.
    /// </summary>
    public bool IsHerbivoreLeague { 
        get{ return !_user.IsCarnivorousLeague(); }
    }

    public MiniLeague p_miniLeague { get; set; } = null;
    
    public Dictionary<ProductName, bool> p_needShowEventBannerPopup { get; set; }
    public bool IsHideContents { get; set; } = false; // DarkMode 업데이트로 인해 새롭게 추가된 플래그.. 전시에서 숨겨야할 컨텐츠가 있을때 활성화한다. 지금은 다크모드..
    #endregion

    /// <summary>
    /// Cleared by LobbyInEvnetFinish, so CheckLobbyEventPopup does its work only once for this
    /// instance.
    /// </summary>
    public bool isFirstLobby = true;
    #region Initialize
    /// <summary>
    /// Stores the identity and user, creates fresh managers and an empty banner-popup map, and
    /// clears gacha notices. Friend lists, characters and other collections are left as they were.
    /// </summary>
    public void Initialize(UserApi.UserIdentity userId, User user)
    {
        _userId = userId;
        _user = user;

        p_furnitureManager          = new AcFurnitureManager();
        p_invenManager              = new AcInvenManager();

        p_needShowEventBannerPopup  = new Dictionary<ProductName, bool>();
        _gachaNotices.Clear();
    }

    User _user;
    UserApi.UserIdentity _userId;
    PerkApi.PerkPreset _selectPerkPreset = null;
    #endregion

    #region Logic Data

    /// <summary>
    /// Replaces the entry with the same characterClass; a character not already in the list is
    /// ignored, and a null list makes this a no-op.
    /// </summary>
    public void ChangeCharacterData(BlackSurvival.Model.Character character)
    {
        if (p_characters == null)
            return;

        int index = p_characters.FindIndex(x => x.characterClass == character.characterClass);
        if (index != -1)
        {
            p_characters[index] = character;
        }
    }

    public void ChangeCharacterData(List<BlackSurvival.Model.Character> characterList)
    {
        foreach (BlackSurvival.Model.Character character in characterList)
        {
            ChangeCharacterData(character);
        }
    }

    /// <summary>
    /// Upsert by characterSkinType: replaces a matching skin or appends a new one, then passes the
    /// skin to the product manager's skin list.
    /// </summary>
    public void ChangeCharacterSkinData(CharacterSkin skin)
    {
        if (p_characterSkins == null)
            return;

        int index = p_characterSkins.FindIndex(x => x.characterSkinType == skin.characterSkinType);
        if (index != -1)
        {
            p_characterSkins[index] = skin;
        }
        else
        {
            p_characterSkins.Add(skin);
        }
        AcSingleton<AcProductManager>.Instance.SetAllSkinList(skin);
    }

    /// <summary>
    /// Sets the matching character back to NORMAL status; an unknown class is ignored. Unlike
    /// ChangeCharacterData, it expects p_characters to be set.
    /// </summary>
    public void RevivalCharacter(int characterClass)
    {
        int index = p_characters.FindIndex(x => x.characterClass == characterClass);
        if (index != -1)
        {
            p_characters[index].characterStatus = CharacterStatus.NORMAL;
        }
    }

    /// <summary>
    /// When an expired reward exists, the dormancy check runs only after the message is confirmed.
    /// The flag is cleared at once, so a later call goes straight to CheckDormancyRP.
    /// </summary>
    public void CheckRewardAsset()
    {
        if (p_isExistExpiredReward)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("미수령 보상을 획득했습니다.", AcE_MESSAGE_BOX_TYPE.OK,
            (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
            {
                CheckDormancyRP();
            });

            p_isExistExpiredReward = false;
        }
        else
        {
            CheckDormancyRP();
        }
    }

    /// <summary>
    /// The day count stored in user config makes each message appear once per distinct count.
    /// Dormant players get the result message; others with 26 to 29 days get the warning. Example:
    /// 27 days with 26 stored shows the warning and stores 27, and a later call with 27 shows
    /// nothing. Otherwise the stored count resets to 0. It always continues to
    /// CheckLobbyEventPopup.
    /// </summary>
    public void CheckDormancyRP()
    {
        if (p_dormantAccount)
        {
            if (AcSingleton<AcUserConfig>.Instance.GetDormantAccountDays() != p_dormantAccountDays)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("Dormancy_RP_Update_Result_Txt", AcE_MESSAGE_BOX_TYPE.OK, null);
                AcSingleton<AcUserConfig>.Instance.SetDormantAccountDays(p_dormantAccountDays);
            }
        }
        else if (26 <= p_dormantAccountDays && 29 >= p_dormantAccountDays)
        {
            if (AcSingleton<AcUserConfig>.Instance.GetDormantAccountDays() != p_dormantAccountDays)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("Dormancy_RP_Update_Warning_Txt", AcE_MESSAGE_BOX_TYPE.OK, null);
                AcSingleton<AcUserConfig>.Instance.SetDormantAccountDays(p_dormantAccountDays);
            }
        }
        else if(!p_dormantAccount)
        {
            AcSingleton<AcUserConfig>.Instance.SetDormantAccountDays(0);
        }
        CheckLobbyEventPopup();
    }

    /// <summary>
    /// The event popup appears only if the lobby scene is current, but the first-lobby flag is
    /// cleared either way, so it is not retried later.
    /// </summary>
    public void CheckLobbyEventPopup()
    {
        if (!isFirstLobby)
            return;

        if (AcSingleton<AcUIManager>.Instance.p_curUIScene == AcE_UI_SCENE.L_Lobby)
        {
            AcSingleton<AcUIManager>.Instance.p_lobbyUI.UpdateEventPopup();
        }

        LobbyInEvnetFinish();
    }

    public void LobbyInEvnetFinish()
    {
        isFirstLobby = false;
        // Marks the login-time events as done for the tutorial manager.
        AcSingleton<AcTutorialManager>.Instance.p_finishLoginOpenEvent = true;
    }

    /// <summary>
    /// Also sets the user's activeCharacterNum to the entered character's characterNum, keeping the
    /// two in step.
    /// </summary>
    public void UpdateEnterCharacter(BlackSurvival.Model.Character character)
    {
        if (character == null)
        {
            AcLogger.LogError("[LobbyContext.UpdateEnterCharacter] Character is NULL");
            return;
        }

        _enterCharacter = character;
        _user.activeCharacterNum = character.characterNum;
    }

    public void UpdateUserData()
    {
        if (_user == null)
            return;

        UpdateUserData(_user);
    }

    /// <summary>
    /// Replaces the held user and calls updateAsset on it with itself as the argument.
    /// </summary>
    public void UpdateUserData(User user)
    {
        if (user == null)
            return;

        _user = user;
        _user.updateAsset(_user);
    }

    public void UpdateDailyMissions(bool isTodayWin, bool isTodayHighRank)
    {
        _user.todayWin = isTodayWin;
        _user.todayHighRank = isTodayHighRank;
    }

    public void SetNewPostArrived(bool isEnable)
    {
        _user.newPostArrived = isEnable;
    }

    /// <summary>
    /// GEM and GOLD compare against the float amount directly; the other currencies compare against
    /// the amount truncated to int. For example, 9.7 credits becomes 9, so a balance of 9 passes.
    /// Unlisted purchase methods return false.
    /// </summary>
    public bool IsEnoughCurrency(PurchaseMethod currencyType, float amount)
    {
        switch (currencyType)
        {
            case PurchaseMethod.GEM:
                if (_user.gem >= amount)
                    return true;
                break;
            case PurchaseMethod.GOLD:
                if (_user.gold >= amount)
                    return true;
                break;
            case PurchaseMethod.BEARPOINT:
                if (_user.bearPoint >= (int)amount)
                    return true;
                break;
            case PurchaseMethod.MILEAGE:
                if (_user.mileage >= (int)amount)
                    return true;
                break;
            case PurchaseMethod.CREDIT:
                if (_user.credit >= (int)amount)
                    return true;
                break;
            case PurchaseMethod.EXPERIMENT_MEMORY:
                if (_user.experimentMemory >= (int)amount)
                    return true;
                break;
            case PurchaseMethod.TOURNAMENT_POINT:
                if (_user.tournamentPoint >= (int)amount)
                    return true;
                break;
        }
        return false;
    }

    /// <summary>
    /// Two separate checks. First, some record must be visible and active now. Then some record,
    /// which may be a different one, must be unexpired; for a FIRST_INAPP record it must also not
    /// have been rewarded.
    /// </summary>
    public bool IsActiveAttendanceEvent()
    {
        if (p_attendanceEventRecords == null)
            return false;

        bool notEmpty = p_attendanceEventRecords.Exists(x => x.IsContainEventView() && x.isActivatedNow);
        if (!notEmpty)
            return false;

        return p_attendanceEventRecords.Exists(x => x.GetEventID() == AttendanceEventRecord.EventID.FIRST_INAPP ? (!x.IsExpired() && !x.rewarded) : !x.IsExpired());
    }
    #endregion
}
