/*
 * Drives the lobby's top navigation bar: back, home, profile and record buttons, a hamburger menu
 * with red-dot badges, a compact main-currency strip and a full currency dropdown. Awake binds
 * child objects and click handlers, and Start clones one dropdown entry per currency type. The UI
 * manager then calls ChangeScene on each scene switch. ChangeScene sets button visibility, picks
 * which currencies the strip shows, refreshes every entry and closes both windows. The hamburger
 * and dropdown windows are toggled by their buttons, closed by back presses, and closed by clicks
 * that land outside any collider tagged "Navibar_Box".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// Lobby Global Part UI
/// </summary>
public class AcUIL_LobbyGlobalUI_NaviBar : MonoBehaviour
{
    /// <summary>
    /// Table holding the fixed currency slots of the main strip; its children fill _listMainGoods
    /// in Awake, so the slot count caps how many currencies one scene can show.
    /// </summary>
    UITable _tbMainGoods = null;
    List<AcUIL_LobbyGlobalUI_GoodsItem> _listMainGoods = new List<AcUIL_LobbyGlobalUI_GoodsItem>();
    /// <summary>
    /// Dropdown entries, one per currency type other than None, built by cloning in Start.
    /// </summary>
    List<AcUIL_LobbyGlobalUI_GoodsItem> _listGoods = new List<AcUIL_LobbyGlobalUI_GoodsItem>();
    GameObject _goHamburgerWinodw = null;
    GameObject _goGoodsList = null;
    GameObject _goGoodsListWinodw = null;
    GameObject _goBtnBack = null;
    GameObject _goBtnHome = null;
    GameObject _goProfile = null;
    GameObject _goBtnRecord = null;
    UISprite _sprBG = null;
    AcNotchAnchor _notch = null;

    AcUIL_BuffUI _buffUI = null;
    public AcUIL_BuffUI p_buffUI {
        get { return _buffUI; } set { _buffUI = value; }
    }

    /// <summary>
    /// Red-dot sprites of hamburger entries, keyed by the button name passed to
    /// SetHamburgerButtonInfo; only buttons that actually have a "Sprite_RedDot" child get an
    /// entry.
    /// </summary>
    Dictionary<string, GameObject> _dicHamburgerRedDot = new Dictionary<string, GameObject>();
    GameObject _goHamburgerRedDot = null;

    private void Awake()
    {
        // _tbMainGoods must be resolved before the FindComponentsInchild call below, which reads
        // its gameObject.
        AcGameObject.FindComponent<UITable>(gameObject, "Tb_MainGoods", ref _tbMainGoods);
        AcGameObject.FindComponent<AcUIL_BuffUI>(gameObject, "BuffUI", ref _buffUI);

        AcGameObject.FindComponentsInchild<AcUIL_LobbyGlobalUI_GoodsItem>(_tbMainGoods.gameObject, ref _listMainGoods);

        AcGameObject.FindComponent<UISprite>(gameObject, "Spr_BackGround", ref _sprBG);
        
        AcGameObject.FindComponent<AcNotchAnchor>(gameObject, ref _notch, true);

        // Each call binds the click handler, sets the localized label and registers the entry's
        // red dot (hidden) so RefreshRedDot can toggle it later.
        SetHamburgerButtonInfo("BTN_Notify", "LOBBY_COLLAPSED_01", OnClick_Btn_Notify);
        SetHamburgerButtonInfo("BTN_Evnet", "LOBBY_COLLAPSED_02", OnClick_Btn_Evnet);
        SetHamburgerButtonInfo("BTN_MailBox", "LOBBY_COLLAPSED_03", OnClick_Btn_MailBox);
        SetHamburgerButtonInfo("BTN_Community", "LOBBY_COLLAPSED_04", OnClick_Btn_Community);
        SetHamburgerButtonInfo("BTN_LiveTV", "LOBBY_COLLAPSED_05", OnClick_Btn_LiveTV);
        SetHamburgerButtonInfo("BTN_Avatar", "LOBBY_COLLAPSED_06", OnClick_Btn_Avatar);
        SetHamburgerButtonInfo("BTN_Custom", "LOBBY_COLLAPSED_07", OnClick_Btn_Custom);
        SetHamburgerButtonInfo("BTN_Ranking", "LOBBY_COLLAPSED_08", OnClick_Btn_Ranking);
        SetHamburgerButtonInfo("BTN_Setting", "LOBBY_COLLAPSED_09", OnClick_Btn_Setting);

        // The hamburger button is kept so ChangeScene can hide it and so its own red dot can
        // summarize the menu's entries.
        _hamburgerBtnObj = AcUIButton.EventClick(gameObject, "BTN_Hamburger", OnClick_Btn_Hamburger, AcE_SOUND_FX_TYPE.UI_BTN);
        _goHamburgerRedDot = AcGameObject.FindChild(_hamburgerBtnObj, "Sprite_RedDot");
        // The open and close buttons share one toggle handler; the close button sits inside the
        // open window, so toggling there always closes it.
        AcUIButton.EventClick(gameObject, "Btn_HamburgerClose", OnClick_Btn_Hamburger, AcE_SOUND_FX_TYPE.UI_BTN);
        _goodsListBtnObj = AcUIButton.EventClick(gameObject, "BTN_GoodsList", OnClick_Btn_GoodsList, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(gameObject, "Btn_GoodsListClose", OnClick_Btn_GoodsList, AcE_SOUND_FX_TYPE.UI_BTN);
        _goBtnBack = AcUIButton.EventClick(gameObject, "BTN_Back", OnClick_Btn_Back, AcE_SOUND_FX_TYPE.UI_BTN);
        _goBtnHome = AcUIButton.EventClick(gameObject, "BTN_Home", OnClick_Btn_Home, AcE_SOUND_FX_TYPE.UI_BTN);
        _goProfile = AcUIButton.EventClick(gameObject, "Btn_Profile", OnClick_Btn_Profile, AcE_SOUND_FX_TYPE.UI_BTN);
        _goBtnRecord = AcUIButton.EventClick(gameObject, "BTN_Record", OnClick_Btn_Record, AcE_SOUND_FX_TYPE.UI_BTN);

        // Both windows start hidden; Update and OnBack rely on activeSelf to tell whether a menu
        // is open.
        AcGameObject.FindChild(gameObject, "BTN_DMM").SetActive(false);
        _goHamburgerWinodw = AcGameObject.FindChild(gameObject, "HamburgerWindow");
        _goHamburgerWinodw.SetActive(false);
        _goGoodsList = AcGameObject.FindChild(gameObject, "GoodsList");
        _goGoodsListWinodw = AcGameObject.FindChild(_goGoodsList, "GoodsListWindow");
        _goGoodsListWinodw.SetActive(false);
    }

    void Start()
    {
        // The "Btn_TabButton" child serves as a template that is cloned for every currency type.
        UITable tb = AcGameObject.FindComponent<UITable>(gameObject, "Table_GoodsList", false);
        GameObject btnObj = AcGameObject.FindChild(gameObject, "Btn_TabButton");

        foreach (AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE type in AcEnum.GetValues<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE>())
        {
            if (type == AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.None)
                continue;

            // Each clone is made while the template is still active, so clones start active; the
            // template is hidden only after the loop.
            GameObject cloner = GameObject.Instantiate(btnObj);
            AcUIUtill.SetParent(cloner, tb.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);

            AcUIL_LobbyGlobalUI_GoodsItem goodsItem = cloner.GetComponent<AcUIL_LobbyGlobalUI_GoodsItem>();
            goodsItem.SetData(type);
            _listGoods.Add(goodsItem);
        }

        btnObj.SetActive(false);
        // Reposition lays out the new children in the table after all clones are added.
        tb.Reposition();
    }

    GameObject _hamburgerBtnObj;
    GameObject _goodsListBtnObj;

    /// <summary>
    /// Defaults are applied first so leftovers from the previous scene never carry over, then the
    /// switch overrides them for particular scenes. For example, L_Lobby hides back and home, shows
    /// the buff UI and the profile, and raises the background alpha from 0.3 to 0.7.
    /// </summary>
    public void ChangeScene(AcE_UI_SCENE type, AcE_UI_PART part)
    {
        _goBtnBack.SetActive(true);
        _goBtnHome.SetActive(true);
        _goBtnRecord.SetActive(false);
        _goProfile.SetActive(false);
        _buffUI.gameObject.SetActive(false);
        _sprBG.alpha = 0.3f;
        _goodsListBtnObj.SetActive(true);
        _hamburgerBtnObj.SetActive(true);

        switch (type)
        {
            case AcE_UI_SCENE.L_Lobby:
                _goBtnBack.SetActive(false);
                _goBtnHome.SetActive(false);
                _buffUI.gameObject.SetActive(true);
                SetPlayerProfile();
                _sprBG.alpha = 0.7f;
                break;
            case AcE_UI_SCENE.L_TechnologyGacha:
            case AcE_UI_SCENE.L_TechnologyBearPoint:
            case AcE_UI_SCENE.L_GameWaiting:
                // For these scenes the whole bar is deactivated, but the steps after the switch
                // still run on the inactive objects.
                gameObject.SetActive(false);
                break;
            case AcE_UI_SCENE.L_Experiment_Perk_Edit:
                _goBtnHome.SetActive(false);
                _goodsListBtnObj.SetActive(false);
                _hamburgerBtnObj.SetActive(false);
                break;
            case AcE_UI_SCENE.L_AglaiaPass_Archive:
                _goBtnRecord.SetActive(false);
                break;
            case AcE_UI_SCENE.L_AglaiaPass_Detail:
                _goBtnRecord.SetActive(true);
                break;
        }
        
        // Main goods are chosen before the refresh so that newly assigned slots are redrawn in the
        // same call.
        SetMainGoodsList(type, part);
        GoodsListRefresh();
        // Close also calls RefreshRedDot, so every scene change resyncs the badges.
        Close();
        if (_notch != null)
        {
            _notch.UpdateAnchor();
        }

        // While matchmaking is waiting, both currency displays are hidden, which overrides
        // whatever SetMainGoodsList chose above.
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting())
        {
            ActiveGoods(false);
        }
    }

    public void UIActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>
    /// Outside-click dismissal: this runs only while either window is open and only on a
    /// left-button press.
    /// </summary>
    void Update()
    {
        if (!_goHamburgerWinodw.activeSelf && !_goGoodsListWinodw.activeSelf)
            return;

        if (gameObject.activeSelf && Input.GetMouseButtonDown(0))
        {
            // The screen position is converted through the UI root camera so it can be tested
            // against 2D colliders in world space.
            Vector3 tempMousePos = AcSingleton<AcUIManager>.Instance.p_uiRootCamera.ScreenToWorldPoint(Input.mousePosition);

            // 마우스 위치의 콜라이더가 있는지.
            Collider2D[] points = Physics2D.OverlapPointAll(new Vector2(tempMousePos.x, tempMousePos.y));

            if (points != null)
            {
                // A hit on any collider tagged "Navibar_Box" counts as a click inside the bar, and
                // the windows stay open.
                foreach (Collider2D col in points)
                {
                    // 콜라이더 태그로 구별
                    if (col.tag.Equals("Navibar_Box"))
                        return;
                }
            }

            Close();
        }
    }

    /// <summary>
    /// Closes at most one window per back press, the hamburger first; returning true tells the
    /// caller the press was consumed, and false lets normal back navigation go ahead.
    /// </summary>
    public bool OnBack()
    {
        if (_goHamburgerWinodw.activeSelf)
        {
            _goHamburgerWinodw.SetActive(false);
            return true;
        }
        else if (_goGoodsListWinodw.activeSelf)
        {
            _goGoodsListWinodw.SetActive(false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Toggles the menu and always closes the dropdown, so these two handlers keep at most one of
    /// the two windows open.
    /// </summary>
    void OnClick_Btn_Hamburger()
    {
        _goHamburgerWinodw.SetActive(!_goHamburgerWinodw.activeSelf);
        _goGoodsListWinodw.SetActive(false);
    }

    void OnClick_Btn_GoodsList()
    {
        _goGoodsListWinodw.SetActive(!_goGoodsListWinodw.activeSelf);
        _goHamburgerWinodw.SetActive(false);
    }

    void OnClick_Btn_Profile()
    {
        Close();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Profile, AcE_UI_PART.L_Profile_Profile);
    }

    public void OnClick_Btn_Back()
    {
        Close();
        // Close runs first so no menu stays open over the scene that the manager's back navigation
        // restores.
        AcSingleton<AcUIManager>.Instance.OnBack();
    }

    void OnClick_Btn_Home()
    {
        // The previous-scene state is reset before jumping to the lobby, so Home starts a fresh
        // path instead of pushing onto the back history.
        AcSingleton<AcUIManager>.Instance.ResetPrevScene();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
    }

    void OnClick_Btn_Notify()
    {
        AcSingleton<AcUIPopupManager>.Instance.p_notice.SetData();
        Close();
    }

    void OnClick_Btn_Evnet()
    {
        // With no event, a message box is shown and the method returns without calling Close, so
        // the hamburger menu stays open behind it.
        if (!IsExistEvent())
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("진행 중인 이벤트가 없습니다", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }
        AcSingleton<AcUIPopupManager>.Instance.p_event.SetData();
        Close();
    }

    void OnClick_Btn_MailBox()
    {
        // Each scene-changing menu handler calls SetReservationScene before ChangeScene, then
        // closes the menu.
        AcSingleton<AcUIManager>.Instance.SetReservationScene();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_MailBox, AcE_UI_PART.None);
        Close();
    }

    void OnClick_Btn_Community()
    {
        AcSingleton<AcUIManager>.Instance.SetReservationScene();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Community, AcE_UI_PART.L_Community_Friend);
        Close();
    }

    void OnClick_Btn_LiveTV()
    {
        Close();
        Lobby_Panel<BroadcastPanel>.inst.open();
    }

    void OnClick_Btn_Avatar()
    {
        AcSingleton<AcUIManager>.Instance.SetReservationScene();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_SDRoom, AcE_UI_PART.None);
        Close();
    }

    void OnClick_Btn_Custom()
    {
        AcSingleton<AcUIManager>.Instance.SetReservationScene();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_ResearchRoom, AcE_UI_PART.None);
        Close();
    }

    void OnClick_Btn_Ranking()
    {
        AcSingleton<AcUIManager>.Instance.SetReservationScene();
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Ranking, AcE_UI_PART.None);
        Close();
    }

    void OnClick_Btn_Setting()
    {
        // While matchmaking is waiting, settings do not open and the menu stays open.
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
        {
            return;
        }
        AcSingleton<AcUIPopupManager>.Instance.p_setting.SetData();
        Close();
    }

    void OnClick_Btn_Record()
    {
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_AglaiaPass_Archive, AcE_UI_PART.None);
    }

    /// <summary>
    /// Hides both windows and recomputes the badges; the UI manager can call it, and so can every
    /// handler that leaves the menu.
    /// </summary>
    public void Close()
    {
        _goHamburgerWinodw.SetActive(false);
        _goGoodsListWinodw.SetActive(false);
        RefreshRedDot();
    }

    /// <summary>
    /// Registers the red dot only on the first call for a given name; a button without a
    /// "Sprite_RedDot" child is still bound and labelled, but gets no dictionary entry.
    /// </summary>
    void SetHamburgerButtonInfo(string name, string text, Callback calll)
    {
        GameObject obj = AcUIButton.EventClick(gameObject, name, calll, AcE_SOUND_FX_TYPE.UI_BTN);
        
        AcSingleton<AcUIManager>.Instance.SetUILabel(obj, "Label", text, true);

        if (false == _dicHamburgerRedDot.ContainsKey(name))
        {
            GameObject redDot = AcGameObject.FindChild(obj, "Sprite_RedDot");
            if (null == redDot)
                return;
            
            _dicHamburgerRedDot.Add(name, redDot);

            redDot.SetActive(false);
        }
    }

    /// <summary>
    /// Indexes "BTN_MailBox" and "BTN_Setting" directly, so both buttons must have registered a red
    /// dot in Awake; otherwise the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public void RefreshRedDot()
    {
        // 우편함
        _dicHamburgerRedDot["BTN_MailBox"].SetActive(AcSingleton<AcPlayerInfo>.Instance.p_user.newPostArrived);
        // 설정
        _dicHamburgerRedDot["BTN_Setting"].SetActive(AcSingleton<AcPlayerInfo>.Instance.p_HelpshiftNotiCount > 0);

        // The hamburger badge is an OR of all entry badges: it is cleared first and then shown as
        // soon as one active entry dot is found.
        _goHamburgerRedDot.SetActive(false);
        foreach (GameObject obj in _dicHamburgerRedDot.Values)
        {
            if (obj.activeSelf)
            {
                _goHamburgerRedDot.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Redraws every dropdown entry and every main-strip slot from their own data; the parameter is
    /// not read.
    /// </summary>
    public void GoodsListRefresh(UserAsset userAsset = null)
    {
        _listGoods.ForEach(goods => { goods.RefreshUI(); });
        _listMainGoods.ForEach(goods => { goods.RefreshUI(); });        
    }

    /// <summary>
    /// Applies the change to every entry of the given type in both lists, so the dropdown and the
    /// strip stay in step.
    /// </summary>
    public void UpdateGoods(AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE goodsType, int changeGoodsCount)
    {
        _listGoods.ForEach(goods => { if (goods.p_type == goodsType) goods.UpdateGoods(changeGoodsCount); });
        _listMainGoods.ForEach(goods => { if (goods.p_type == goodsType) goods.UpdateGoods(changeGoodsCount); });
    }

    /// <summary>
    /// 해당 씬에서 메인 재화 보여줌.
    /// </summary>
    /// <param name="type">메인 씬 구분</param>
    void SetMainGoodsList(AcE_UI_SCENE type, AcE_UI_PART part)
    {
        // Default set for scenes not listed below. It also stays in place when an inner condition
        // does not match, for example L_Technology with part L_Technology_BearPoint, or L_Quest
        // with a part outside the four handled ones.
        List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
            AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gem, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gold, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.BearPoint }; // 공용

        switch (type)
        {
            case AcE_UI_SCENE.L_Character:
            case AcE_UI_SCENE.L_Character_Detail:
                typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                    AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gem, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gold };
                break;
            case AcE_UI_SCENE.L_Experiment:
                typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                    AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gold };
                break;
            case AcE_UI_SCENE.L_Technology:
                if (part != AcE_UI_PART.L_Technology_BearPoint)
                {
                    typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                        AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gem, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Mileage, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Credit };
                }
                break;
            case AcE_UI_SCENE.L_Collection:
            case AcE_UI_SCENE.L_Community:
            case AcE_UI_SCENE.L_Experiment_Perk_Edit:
            case AcE_UI_SCENE.L_Dictionary:
            case AcE_UI_SCENE.L_TournamentRank:
                // These scenes empty the list, which hides the whole strip in the check below.
                typeList.Clear();
                break;
            case AcE_UI_SCENE.L_GameReady:
                typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                    AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gem };
                break;
            case AcE_UI_SCENE.L_Tournament:
                typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                    AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gem, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Tournament_Tiket, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Tournament_Point };
                break;
            case AcE_UI_SCENE.L_TournamentShop:
                typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                    AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Tournament_Tiket, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Tournament_Point };
                break;
            case AcE_UI_SCENE.L_Quest:
                switch (part)
                {
                    case AcE_UI_PART.L_Quest_Daily:
                        typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                            AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.BearPoint };
                        break;
                    case AcE_UI_PART.L_Quest_Weekly:
                        typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                            AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Tournament_Tiket, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.BearPoint };
                        break;
                    case AcE_UI_PART.L_Quest_Aglaia:
                        typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                            AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gem };
                        break;
                    case AcE_UI_PART.L_Quest_Growth:
                        typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                            AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gem, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gold, AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.BearPoint};
                        break;
                }
                break;
            case AcE_UI_SCENE.L_MockTest:
                typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> {
                    AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Gem , AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.BearPoint
                };
                break;
            case AcE_UI_SCENE.L_AglaiaPass_Archive:
                typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> { AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Memory };
                break;
            case AcE_UI_SCENE.L_AglaiaPass_Detail:
                typeList = new List<AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE> { AcUIL_LobbyGlobalUI_GoodsItem.AcE_GOODS_TYPE.Memory };
                break;
        }

        // The strip is hidden when there is nothing to show or when the list needs more slots than
        // exist. For example, three types with only two slots hides the strip instead of showing a
        // partial set.
        if (typeList == null || typeList.Count > _listMainGoods.Count || typeList.Count <= 0)
        {
            _tbMainGoods.gameObject.SetActive(false);
            return;
        }

       // Every slot is deactivated first; then the first typeList.Count slots are assigned in list
       // order, and slots past that count keep the SetActive(false) from this line.
       _listMainGoods.ForEach(goods => { goods.SetActive(false); });
        for (int i = 0; i < typeList.Count; i++)
        {
            _listMainGoods[i].SetData(typeList[i]);
        }

        _tbMainGoods.gameObject.SetActive(true);
        _tbMainGoods.Reposition();
    }

    /// <summary>
    /// Fills the profile card shown in the lobby: nickname, researcher title and league rank, with
    /// the points label written last.
    /// </summary>
    public void SetPlayerProfile()
    {
         _goProfile.SetActive(true);

        UITable tb = AcGameObject.FindComponent<UITable>(_goProfile, "Table_NicName", false);
        UISprite sprTournament = AcGameObject.FindComponent<UISprite>(_goProfile, "Sprite_TournamentTitle", false);
        UISprite sprRank = AcGameObject.FindComponent<UISprite>(_goProfile, "Sprite_RankIcon", false);
        UISprite sprRankNumber = AcGameObject.FindComponent<UISprite>(_goProfile, "Sprite_RankNumber", false);
        StringBuilder sb = new StringBuilder();

        AcSingleton<AcUIManager>.Instance.SetUILabel(_goProfile, "Label_NickName", AcSingleton<AcPlayerInfo>.Instance.p_user.nickname, false);

        ResearcherTitleType title = GameDB.product.FindResearcherTitle(AcSingleton<AcPlayerInfo>.Instance.p_user.researcherTitleCode);
        // The title sprite is shown only when a title is found and its code is positive; a code of
        // 0 or less counts as no title.
        if (title != null && 0 < title.p_code)
        {
            sprTournament.gameObject.SetActive(true);
            sprTournament.spriteName = title.p_texture;
        }
        else
        {
            sprTournament.gameObject.SetActive(false);;
        }
        
        // The table is repositioned after the title toggles so the nickname row lays out again.
        tb.Reposition();

        sprRankNumber.gameObject.SetActive(!AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague);
        // During league placement the NONE league icon is used, the level mark is hidden, the
        // points label gets the localized placement text, and the method returns before any league
        // data is read.
        if (AcSingleton<AcPlayerInfo>.Instance.IsAssigningLeague)
        {
            sprRank.spriteName = League.NONE.GetIconName();
            sprRankNumber.gameObject.SetActive(false);;
            sb.Clear();
            sb.Append(LocalizationDB.Dynamic("배치"));
            AcSingleton<AcUIManager>.Instance.SetUILabel(_goProfile, "Label_RP", sb.ToString(), false);
            return;
        }
        else
        {
            sprRankNumber.gameObject.SetActive(true);
        }

        League league = AcSingleton<AcPlayerInfo>.Instance.p_user.league;
        LeagueData LeagueData = GameDB.league.Find(league);
        sprRank.spriteName = league.GetIconName();
        sprRankNumber.spriteName = LeagueData.GetLevelMarkSprite();

        // Herbivore leagues show "XP" and other leagues show "RP". The same test, negated, is
        // passed to GetPointFromServer, which converts the stored leaguePoint before it is
        // formatted with LocalizationDB.GetNumberComma.
        string prefix = AcSingleton<AcPlayerInfo>.Instance.p_user.league.IsHerbivoreLeague() ? "XP : {0}" : "RP : {0}";
        int leaguePoint = GameDB.league.GetPointFromServer(!league.IsHerbivoreLeague(), AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint);
        string score = string.Format(prefix, LocalizationDB.GetNumberComma(leaguePoint));
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goProfile, "Label_RP", score, false);
        
        // When upgrade-league info is present, the points label just written is replaced with "RP
        // :  - ".
        if (null == AcSingleton<AcPlayerInfo>.Instance.p_upgradeLeagueInfo)
            return;

        sb.Clear();
        sb.Append("RP :  - ");
        AcSingleton<AcUIManager>.Instance.SetUILabel(_goProfile, "Label_RP", sb.ToString(), false);
    }
    /// <summary>
    /// 재화 굿즈 아이템을 보이거나 숨깁니다.
    /// </summary>
    /// <param name="isActive"></param>
    public void ActiveGoods(bool isActive)
    {
        // Hides or shows both the main strip table and the whole dropdown root; ChangeScene uses
        // this to hide both while matchmaking is waiting.
        _tbMainGoods.gameObject.SetActive(isActive);
        _goGoodsList.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// True when either a gem event or a qualifying attendance event exists; the event menu handler
    /// uses this to decide between opening the event popup and showing a message.
    /// </summary>
    public bool IsExistEvent()
    {
        if (AcSingleton<AcLobbyQuestManager>.Instance.IsExistGemEvent() || IsExistAttendanceEvent())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsExistAttendanceEvent()
    {
        // Without records there are no attendance events.
        if (null == AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords)
            return false;

        // If any single record fails IsContainEventView, the whole check returns false, even if
        // other records would qualify.
        if (AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords.Exists(x => !x.IsContainEventView()))
            return false;
        
        // Otherwise any record that is not expired makes this true. For example, records [expired,
        // active] give true, [expired, expired] give false, and an empty list gives false because
        // Exists finds nothing.
        return AcSingleton<AcPlayerInfo>.Instance.p_attendanceEventRecords.Exists(x => !x.IsExpired());
    }
}
