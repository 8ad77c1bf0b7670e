/*
 * Runs the team waiting room: it fills player slots from the team list, perk lists and title data,
 * and counts down the time limit on a label. It also lets the local player pick a character and an
 * owned skin until they are ready. Each pick is sent through Ingame_Socket, and the player's own
 * slot is redrawn only in that call's callback. A slot is found by user number, or else the first
 * slot where IsDirty is false is claimed. SetData must run before any selection, because it seeds
 * p_enterCharacterClass and p_enterSkinCode from the player's enter character.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using static PerkApi;
using UnityEngine;

/// <summary>
/// 팀 대기실 파트. 팀원의 캐릭터/잠재력/퍽을 보여주고, 제한 시간 안에 내 캐릭터와 스킨을 골라 준비한다.
/// </summary>
public class AcUIL_GameWaitingPart_TeamRoom : AcUIPart
{
    private List<AcUIL_GameWaiting_TeamRoom_Player_Item> _playerItems = new List<AcUIL_GameWaiting_TeamRoom_Player_Item>();
    private AcUIScrollView _characterScrollView;
    private AcUIScrollView _skinScrollView;
    private UILabel _timeLabel;
    private GameObject _readyBtnObj;
    private float _endTime;
    private AcUIL_Chat _chat;
    /// <summary>
    /// SetData swaps in the caller's dictionary object itself, so JoinTeamPlayer's later writes go
    /// into that same dictionary.
    /// </summary>
    private Dictionary<long, int> _titleDic = new Dictionary<long, int>();
    /// <summary>
    /// Filled only by JoinTeamPlayer and never cleared; SetData_Player shows an empty nickname for
    /// users it has not seen.
    /// </summary>
    private readonly Dictionary<long, string> _nicknameDic = new Dictionary<long, string>();

    public AcUIL_Chat p_chat { get { return _chat; } }
    public bool p_isReady { get; private set; }
    public int p_enterCharacterClass { get; private set; }
    public int p_enterSkinCode { get; private set; }

    private void Awake()
    {
        AcGameObject.FindComponentsInchild(gameObject, ref _playerItems);
        AcGameObject.FindComponent(gameObject, "ScrollView_Character", ref _characterScrollView);
        AcGameObject.FindComponent(gameObject, "ScrollView_Skin", ref _skinScrollView);
        AcGameObject.FindComponent(gameObject, "Label_Time", ref _timeLabel);
        AcGameObject.FindComponent(gameObject, "Chat", ref _chat);
        _readyBtnObj = AcUIButton.EventClick(gameObject, "Btn_Ready", OnClick_Btn_Ready, AcE_SOUND_FX_TYPE.UI_BTN);
        _characterScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_GameWaiting_TeamRoom_Character_Item"));
        _skinScrollView.SetPrefab(AcSingleton<AcResourceManager>.Instance.LoadPrefab("UIL_GameWaiting_TeamRoom_Skin_Item"));
    }

    private void Update()
    {
        // Rounds the remaining time up and floors it at zero; with 3.2 s left the label shows 4,
        // and after the end it shows 0.
        _timeLabel.text = Mathf.Max(0, Mathf.CeilToInt(_endTime - Time.time)).ToString();
    }

    public override void _ChangePart() { }

    public override void _ClosePart()
    {
        // Closing the part drops the ready flag; SetData also resets it when the part is filled
        // again.
        p_isReady = false;
    }

    public override bool _OnBack()
    {
        return false;
    }

    /// <summary>
    /// 캐릭터 선택 제한 시간(초)을 시작한다.
    /// </summary>
    public void SetTime(int seconds)
    {
        // Based on Time.time, so the countdown follows scaled game time; SetTime(30) at Time.time
        // 100 gives an end time of 130.
        _endTime = Time.time + seconds;
    }

    public void SetData(List<Character> teamMembers, int myTeamNumber, Dictionary<long, List<int>> perkDic, Dictionary<long, int> titleDic)
    {
        _titleDic = titleDic;
        p_isReady = false;
        _readyBtnObj.SetActive(true);
        _playerItems.ForEach(x => x.Clear());
        // Members with no perk entry get a null list and those with no title get 0; both cases are
        // handled further down.
        teamMembers.ForEach(x => JoinTeamPlayer(x, perkDic.ContainsKey(x.userNum) ? perkDic[x.userNum] : null, titleDic.ContainsKey(x.userNum) ? titleDic[x.userNum] : 0));

        // The selection starts from the player's current enter character. The class must be set
        // before UpdateSkinList, which filters skins by it.
        Character enter = AcSingleton<AcPlayerInfo>.Instance.p_enterCharacter;
        p_enterCharacterClass = enter.characterClass;
        p_enterSkinCode = enter.activeCharacterSkinType;
        _characterScrollView.SetData(AcSingleton<AcPlayerInfo>.Instance.p_characters);
        UpdateSkinList();
    }

    public void JoinTeamPlayer(Character character, List<int> perkIdList, int title)
    {
        _titleDic[character.userNum] = title;
        _nicknameDic[character.userNum] = character.userNickname;
        SetData_Player(character.userNum, character.characterClass, character.activeCharacterSkinType, (int)character.characterGrade, character.potentialSkillId, perkIdList);
    }

    public void ExitPlayer(Character character)
    {
        // Only a slot that already shows this user is cleared; an unknown user changes nothing.
        AcUIL_GameWaiting_TeamRoom_Player_Item item = _playerItems.Find(x => x.IsSamePlayer(character.userNum));
        if (item != null)
            item.Clear();
    }

    public void SetData_Player(long userNum, int characterClass, int skinType, int grade, int potentialSkillId, List<int> perkList)
    {
        // Reuses this user's slot if there is one, otherwise takes the first slot whose IsDirty is
        // false. When every slot is taken, the update is dropped silently.
        AcUIL_GameWaiting_TeamRoom_Player_Item item = _playerItems.Find(x => x.IsSamePlayer(userNum)) ?? _playerItems.Find(x => !x.IsDirty());
        if (item == null)
            return;

        // Only the first perk's icon is shown. perkName stays empty here; SetPerk_My fills in the
        // name for the local player's slot.
        PerkData perk = perkList != null && perkList.Count > 0 ? GameDB.perk.GetPerkData(perkList[0]) : null;
        item.SetData(new AcUIL_GameWaiting_TeamRoom_Player_Item.PlayerData
        {
            userNumber = userNum,
            skinType = skinType,
            skinName = LocalizationDB.CharacterSkinName(skinType),
            nickname = _nicknameDic.ContainsKey(userNum) ? _nicknameDic[userNum] : string.Empty,
            potentialData = GameDB.skill.Find(potentialSkillId),
            perkIconName = perk == null ? string.Empty : perk.GetPerkIconName_Main(),
            perkName = string.Empty,
            titleId = _titleDic.ContainsKey(userNum) ? _titleDic[userNum] : 0
        });
    }

    public void SetPerk_My(PerkPreset perk)
    {
        // Updates only the local player's slot, and only if that slot has already been placed.
        AcUIL_GameWaiting_TeamRoom_Player_Item item = _playerItems.Find(x => x.IsSamePlayer(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum));
        if (item != null)
            item.SetPerk(perk.GetPerkData().GetPerkIconName_Main(), perk.GetName());
    }

    public void ReadyPlayer(long userNum, bool isReady)
    {
        AcUIL_GameWaiting_TeamRoom_Player_Item item = _playerItems.Find(x => x.IsSamePlayer(userNum));
        if (item != null)
            item.ActiveReady(isReady);
        // For the local player the ready state also drives the button: ready hides it, and unready
        // shows it again.
        if (userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum)
        {
            p_isReady = isReady;
            _readyBtnObj.SetActive(!isReady);
        }
    }

    /// <summary>
    /// 모두 준비되어 게임이 시작되면 선택을 막는다.
    /// </summary>
    public void StartGame()
    {
        // Marks the player ready and moves the end time to now. The label then reads 0, and
        // SelectCharacter and SelectSkin return early from here on.
        p_isReady = true;
        _readyBtnObj.SetActive(false);
        _endTime = Time.time;
    }

    public void SelectCharacter(AcUIL_GameWaiting_TeamRoom_Character_Item item)
    {
        if (p_isReady)
            return;
        // Picking a character also switches to that character's active skin, whose Live2D flag is
        // looked up in the owned skin list.
        p_enterCharacterClass = item.GetChracterClass();
        p_enterSkinCode = item.GetActiveSkinType();
        ChangeEnterCharacter(item.GetCharacterGrade(), IsActiveLive2D(p_enterSkinCode));
        // Focuses only the picked item and unfocuses every other character item.
        _characterScrollView.GetItemList<AcUIL_GameWaiting_TeamRoom_Character_Item>().ForEach(x => x.OnFocus(x == item));
        // Re-filters the skin list for the newly chosen class.
        UpdateSkinList();
    }

    public void SelectSkin(AcUIL_GameWaiting_TeamRoom_Skin_Item item)
    {
        // Ignored while the player is ready or when the skin is not owned.
        if (p_isReady || !item.IsOwn())
            return;
        p_enterSkinCode = item.GetSkinCode();
        // The grade comes from the entry in p_characters whose class matches
        // p_enterCharacterClass, so that class has to be among the player's characters.
        Character character = AcSingleton<AcPlayerInfo>.Instance.p_characters.Find(x => x.characterClass == p_enterCharacterClass);
        ChangeEnterCharacter((int)character.characterGrade, item.IsActiveLive2D());
        _skinScrollView.GetItemList<AcUIL_GameWaiting_TeamRoom_Skin_Item>().ForEach(x => x.OnFocus(x == item));
    }

    private void UpdateSkinList()
    {
        // Shows only the owned skins of the current enter class.
        _skinScrollView.SetData(AcSingleton<AcProductManager>.Instance.GetOwnSkinList.FindAll(x => x.characterClass == p_enterCharacterClass));
    }

    private bool IsActiveLive2D(int skinType)
    {
        CharacterSkin skin = AcSingleton<AcProductManager>.Instance.GetOwnSkinList.Find(x => x.characterSkinType == skinType);
        // A skin that is not in the owned list counts as having no Live2D.
        return skin != null && skin.activeLive2D;
    }

    private void ChangeEnterCharacter(int grade, bool isActiveLive2D)
    {
        AcPlayerInfo player = AcSingleton<AcPlayerInfo>.Instance;
        // Sends class, skin, grade, the selected potential skill, Live2D and the first three
        // perks, so p_perkList needs at least three entries. The own slot is redrawn only when the
        // callback runs.
        Ingame_Socket.Instance.ChangeEnterCharacter(p_enterCharacterClass, p_enterSkinCode, grade, player.p_selectPotentialSkillId, isActiveLive2D, player.p_perkList[0], player.p_perkList[1], player.p_perkList[2], () =>
        {
            // Passes the whole perk list, though SetData_Player uses only its first entry.
            SetData_Player(player.p_user.userNum, p_enterCharacterClass, p_enterSkinCode, grade, player.p_selectPotentialSkillId, player.p_perkList);
        });
    }

    private void OnClick_Btn_Ready()
    {
        // The player is marked ready only when the server reports success; a failure leaves the
        // ready button and the state as they were.
        Ingame_Socket.Instance.TeamReady(isSuccess =>
        {
            if (isSuccess)
                ReadyPlayer(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, true);
        });
    }
}
