/*
 * Keeps the lobby's client-side state for live broadcast rooms and for ready rooms, and fetches or
 * changes that state through HTTP requests sent with RequestDelegate. Each request shows the
 * loading indicator, hides it again in its response handler, and logs and returns early on an
 * error. List refreshes replace the cached lists and raise OnUpdate so that subscribed views can
 * redraw. The Delay variants wait on a coroutine before refreshing. SetReadyRoomInfo has to be
 * called before RequestCreateReadyRoom, because that request and the bound room are both built
 * from the stored tuple.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using BlackSurvival.Model;
using Neptune.Http;
using UnityEngine;

// 방송 정보를 관리하는 매니저
public class AcBroadcastManager : AcSingleton<AcBroadcastManager>
{
    //방송 관련

    private List<BroadcastRoom> _roomList = new List<BroadcastRoom>();
    /// <summary>
    /// Exposes the list object itself, and LoadMyBroadcastRoom removes entries through it.
    /// BroadcastListAll may swap in a new list or clear this one in place, so a reference held
    /// across a refresh can go stale.
    /// </summary>
    public List<BroadcastRoom> p_roomList
    {
        get { return _roomList; }
    }

    // 각 유저들은 방을 가질수 있으며, 방의 세팅을 저장하는 변수입니다.
    private BroadcastRoom _savedMyRoom = null;
    /// <summary>
    /// Only LoadMyBroadcastRoom sets this. It stays null until that request succeeds with a room,
    /// and CreateRoom() uses it as the template for a new room.
    /// </summary>
    public BroadcastRoom p_savedMyRoom
    {
        get { return _savedMyRoom; }
    }

    // 스트리머의 경우 해당 정보가 포함되어 있습니다.
    private BroadcastInfo _streamerInfo = null;
    /// <summary>
    /// LoadMyBroadcastRoom sets or clears this depending on whether the response carries
    /// broadcastInfo. IsStreamer only tests it for null.
    /// </summary>
    public BroadcastInfo p_streamerInfo
    {
        get { return _streamerInfo; }
    }

    // 방이 존재하는지 여부를 나타냅니다.
    public bool IsExistMyRoom => _roomList.Exists(room => room.userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
    public bool IsStreamer => _streamerInfo != null;

    // Updated 에 Callback 을 선언함으로써 데이터가 갱신되었을때 호출할 부분을 지정해줄수 있습니다.
    public delegate void UpdateHandler();
    public event UpdateHandler OnUpdate;

    // 갱신을 수행합니다.
    public void Updated()
    {
        // With no subscribers the event is null and nothing is called.
        if (OnUpdate != null)
            OnUpdate();
    }

    /// <summary>
    /// broadcastListAll의 파라미터 부분은 새로 고침/방송정보/채팅두곳에서 다르게 요청하기에..2개로 나누었습니다.
    /// Recommand   해당 함수를 바로 호출하지 마시고 아래 BroadcastListAllDelay를 사용하시길 권장합니다.
    /// </summary>
    private void Request(System.Action callback, float delayTime, bool loading = true)
    {
        // When loading is true, the indicator is shown before the wait starts, so it covers the
        // delay as well as the request that the callback sends.
        if (loading)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        }
        // The coroutine runs on the AcGlobalObject instance, so the wait continues only while that
        // object is active.
        AcGlobalObject.Instance.StartCoroutine(DelayStart(callback, delayTime));
    }

    /// <summary>
    /// broadcastListAll의 파라미터 부분은 새로 고침/방송정보/채팅두곳에서 다르게 요청하기에..2개로 나누었습니다.
    /// 파라미터로 서버에서 늦게 내려오는 문제를 방지하기 위해 delayTime을 설정합니다.
    /// </summary>
    /// <param name="delayTime"> 파라미터로 서버에서 늦게 내려오는 문제를 방지하기 위해 delayTime을 설정합니다. </param>
    public void BroadcastListAllDelay(float delayTime = 1f, System.Action callback = null , bool loading = true)
    {
        Request(()=>
        {
            BroadcastListAll();
        }, delayTime,loading);
        
        // The callback runs right after the refresh is scheduled. That is before the delayed
        // BroadcastListAll is sent or answered, so the callback cannot rely on updated room data.
        if (callback != null)
            callback();        
    }

    /// <summary>
    /// Waits delayTime seconds of scaled game time, then calls the callback if one was given.
    /// </summary>
    IEnumerator DelayStart(System.Action callback, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (callback != null) callback();
    }

    /// <summary>
    /// Fetches every live room. On success the cached list is replaced and OnUpdate fires; on error
    /// the list is left as it was and no update is raised.
    /// </summary>
    public void BroadcastListAll()
    {
        HttpRequest request = BroadcastApi.allLiveRoom();
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request<BroadcastApi.BroadcastResult>(request, (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            // A null or empty result clears the existing list in place instead of assigning it, so
            // _roomList never becomes null here.
            if (res.broadcastRoomList != null && res.broadcastRoomList.Count > 0)
            {
                _roomList = res.broadcastRoomList;
                
            }
            else
            {
                _roomList.Clear();
            }

            Updated();
        });
    }

    /// <summary>
    /// With no cached room, this first loads the user's room and then retries with a copy of it. If
    /// the load still yields no room, it logs and stops. If LoadMyBroadcastRoom fails, its callback
    /// never runs and no room is created.
    /// </summary>
    public void CreateRoom()
    {
        if (p_savedMyRoom == null)
        {
            LoadMyBroadcastRoom(()=> {
                if (p_savedMyRoom == null)
                {
                    AcLogger.LogError("[BroadcastManager.CreateRoom] savedMyRoom is Null");
                    return;
                }
                CreateRoom(p_savedMyRoom.CopyBroadcastRoom());
            });
            return;
        }

        CreateRoom(p_savedMyRoom.CopyBroadcastRoom());
    }

    /// <summary>
    /// Sends the given room settings for the current user. Only the NOT_CONTAIN_ESSENTIAL_TEXT
    /// error gets a user message; other errors are only logged.
    /// </summary>
    public void CreateRoom( BroadcastRoom room , System.Action callback = null)
    {
        HttpRequest request = BroadcastApi.RequestCreateLiveRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, room);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request<BroadcastApi.BroadcastResult>(request, (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                switch (err.errorType)
                {
                    case ErrorType.NOT_CONTAIN_ESSENTIAL_TEXT:
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_BSLive_BCSetting_Popup_Rejected_URL2", AcE_MESSAGE_BOX_TYPE.OK);
                        break;
                }

                return;
            }

            string message = string.Empty;
            // IsExistMyRoom reads the cached list from before this request. A user who already had
            // a listed room therefore sees the ConfirmB text, and a first-time creator sees
            // ConfirmA.
            if (IsExistMyRoom == true)
            {
                //기존 방이 있는경우
                message = LocalizationDB.Dynamic("BSBC_BSLive_BCSetting_Popup_ConfirmB");
            }
            else
            {
                //기존 방이 없는경우
                message = LocalizationDB.Dynamic("BSBC_BSLive_BCSetting_Popup_ConfirmA");
            }

            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(
                message,
                AcE_MESSAGE_BOX_TYPE.OK,
                (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
                {
                    // Confirming the box closes the big popup and schedules a list refresh after
                    // the default one-second delay.
                    Lobby_Panel<BigPopupControl>.inst.close();
                    BroadcastListAllDelay();
                });
            // Unlike in ReleaseRoom, the callback here runs as soon as the message box is shown,
            // not when it is confirmed.
            if (callback != null)
                callback();
        });
    }

    /// <summary>
    /// Destroys the current user's live room on the server. A NO_EXIST_BROADCAST_ROOM error shows a
    /// localized message; any other error is only logged.
    /// </summary>
    public void ReleaseRoom(System.Action callback = null)
    {
        HttpRequest request = BroadcastApi.RequestDestroyLiveRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request<BroadcastApi.BroadcastResult>(request, (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                switch (err.errorType)
                {
                    case ErrorType.NO_EXIST_BROADCAST_ROOM:
                        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("방이 존재하지 않습니다."), AcE_MESSAGE_BOX_TYPE.ERROR_OK);
                        break;
                }

                return;
            }

            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_BSLive_BCSetting_Popup_Remove", AcE_MESSAGE_BOX_TYPE.OK, (AcE_MESSAGE_BOX_CONFIRM_TYPE type) =>
            {
                Lobby_Panel<BigPopupControl>.inst.close();
                BroadcastListAllDelay();

                if (callback != null)
                    callback();
            });
        });
    }

    // 마이 라이브 _savedMyRoom를 가져옵니다.
    public void LoadMyBroadcastRoom(System.Action callback = null)
    {
        HttpRequest request = BroadcastApi.streamerLiveRoom(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request<BroadcastApi.BroadcastResult>(request, (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            // On an error, neither cached value is touched and the callback is not invoked. A null
            // response closes the big popup instead, also without calling the callback.
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            if (res == null)
            {
                Lobby_Panel<BigPopupControl>.inst.OnClickClose();
                return;
            }

            //2. 스트리머 정보 확인
            if (res.broadcastInfo == null)
            {
                AcLogger.Log("[BroadcastPanel.Init] : User is Not Active Streamer");

                _streamerInfo = null;
            }
            else
            {
                AcLogger.Log("[BroadcastPanel.Init] : User is Active Streamer");

                _streamerInfo = res.broadcastInfo;
            }
            //3. 방 정보 확인
            if (res.broadcastRoom == null)
            {
                _savedMyRoom = null;
            }
            else
            {
                _savedMyRoom = res.broadcastRoom;
                //date time이 now 보다 방 만료 시간이 길 경우만 방 정보 남김
                var diff = DateTime.Now - _savedMyRoom.endDtm;
                if (diff.TotalMinutes >= 0)
                {
                    p_roomList.RemoveAll(room => room.userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
                }
            }

            if (callback != null)
                callback();
        });
    }


    // 대결 준비방
    private List<BroadcastReadyRoom> _readyRoomList = new List<BroadcastReadyRoom>();
    public List<BroadcastReadyRoom> p_readyRoomList => _readyRoomList;
    /// <summary>
    /// True when no ready rooms are cached, including before the first ReadyRoomListAll.
    /// </summary>
    public bool p_readyRoomEmpty => _readyRoomList.Count <= 0;

    // BroadcastReadyRoom 을 엳결하는데 사용된 BroadcastReadyRoomInfo
    private BroadcastReadyRoom _bindJoinReadyRoom;
    /// <summary>
    /// RequestCreateReadyRoom sets this to the room it builds, and IsBindRoomPrize reads its
    /// enablePrize.
    /// </summary>
    public BroadcastReadyRoom p_bindJoinReadyRoom
    {
        get
        {
            return _bindJoinReadyRoom;
        }
        set
        {
            _bindJoinReadyRoom = value;
        }
    }

    // 방생성 여부
    private bool _createReadyRoom = false;
    public bool p_createReadyRoom
    {
        get
        {
            return _createReadyRoom;
        }
        set
        {
            _createReadyRoom = value;
        }
    }
    // 방입장 / 방관전 여부
    private bool _enterReadyRoom = false;
    public bool p_enterReadyRoom
    {
        get
        {
            return _enterReadyRoom;
        }
        set
        {
            _enterReadyRoom = value;
        }
    }

    // 참여시 비밀번호
    private string _joinRoomPass = string.Empty;
    public string p_joinRoomPass
    {
        get
        {
            return _joinRoomPass;
        }
        set
        {
            _joinRoomPass = value;
        }
    }
    //(입장 OR 생성) AND (방관전 OR 아님)
    public bool IsReadyRoomProgress
    {
        get
        {
            // True while either flag is set. The setter writes both flags, so assigning false
            // clears creation and entry together.
            if (_createReadyRoom == false && _enterReadyRoom == false)
                return false;
            else
                return true;
        }
        set
        {
            _createReadyRoom = value;
            _enterReadyRoom = value;
        }
    }

    public bool IsBindRoomPrize
    {
        get
        {
            // With no bound room there is no prize, so false is returned.
            if (_bindJoinReadyRoom == null)
                return false;
            else
                return _bindJoinReadyRoom.enablePrize;
        }
    }

    public void ReadyRoomListAllDelay(float delayTime = 1f, System.Action callback = null , bool loading = true)
    {
        Request(()=>{ ReadyRoomListAll(); }, delayTime, loading);

        // As with BroadcastListAllDelay, the callback runs immediately, before the delayed
        // ReadyRoomListAll.
        if (callback != null)
            callback();
    }

    public void ReadyRoomListAll()
    {
        HttpRequest request = ReadyRoomApi.RequestAllReadyRoom();
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request<ReadyRoomApi.ReadyRoomResult>(request, (err, res) =>
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }

            // A null openRoomList leaves the cached list unchanged and raises no update. An empty
            // list is accepted and replaces the cached one.
            if (res.openRoomList == null)
            {
                AcLogger.LogError("[BroadcastManager.ReadyRoomListAll] res is Null");
                return;
            }

            _readyRoomList = res.openRoomList;
            Updated();
        });
    }

    /// <summary>
    /// Holds the settings last passed to SetReadyRoomInfo. Until then every field has its default
    /// value.
    /// </summary>
    private (string title, string titleWarning, bool observerCanOpen, PlayMode playMode, Dictionary<int, int>reward, bool isChatRestricted) readyRoomInfo;
    public (string title, string titleWarning, bool observerCanOpen, PlayMode playMode, Dictionary<int,int> reward, bool isChatRestricted) GetReadyRoom => readyRoomInfo;

    public void SetReadyRoomInfo((string title, string titleWarning, bool observerCanOpen, PlayMode playMode, Dictionary<int,int> reward , bool isChatRestricted) readyRoomInfo)
    {
        this.readyRoomInfo = readyRoomInfo;
        // Marks creation as in progress, so IsReadyRoomProgress becomes true before any request is
        // sent.
        _createReadyRoom = true;
    }

    public void RequestCreateReadyRoom()
    {
        // Builds host battle options whose observer flag comes from the stored observerCanOpen
        // value, and sends them with the stored play mode.
        HttpRequest request = ReadyRoomApi.RequestCreateReadyRoom(
                                CreateBattleOptionParm(true, GetReadyRoom.observerCanOpen),
                                GetReadyRoom.playMode);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request(request, delegate (RequestDelegateError err, IngameApi.IngameRequestResult res)
        {
            if (err != null)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message, LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                return;
            }

            if (res.ingameServerInfo == null)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                AcLogger.LogError("[BroadcastManager.RequestCreateReadyRoom] ingameServerInfo is Null");
                return;
            }

            // The loading indicator is hidden here only when the server gave no address. With an
            // address, it stays shown while the socket step runs.
            if (string.IsNullOrEmpty(res.ingameServerInfo.address))
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);

            // The bound room combines the server's roomKey and address, the stored settings, and
            // the current user's number, nickname and league point.
            p_bindJoinReadyRoom = new BroadcastReadyRoom(
                                      res.ingameServerInfo.roomKey, res.ingameServerInfo.address,
                                      GetReadyRoom.title, AcSingleton<AcPlayerInfo>.Instance.p_user.userNum, AcSingleton<AcPlayerInfo>.Instance.p_user.nickname, GetReadyRoom.observerCanOpen,
                                      GetReadyRoom.titleWarning, GetReadyRoom.playMode, AcSingleton<AcPlayerInfo>.Instance.p_user.leaguePoint,
                                      GetReadyRoom.reward, GetReadyRoom.isChatRestricted, false, 0, 0, 0);
            //ingameServerInfo is nullable...from server
            AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = GetReadyRoom.playMode;
            // The room key is stored on the network manager, and the play mode on the player info,
            // before the socket is created.
            AcSingleton<AcNetworkManager>.Instance.secretRoomKey = res.ingameServerInfo.roomKey;

            if (p_bindJoinReadyRoom == null)
            {
                AcLogger.LogError("[BroadcastManager.RequestCreateReadyRoom] BindJoinReadyRoom is NULL");
            }
            AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingmae_Socket_ReadyRoom").CreateReadyRoom(
                                p_bindJoinReadyRoom, res.ingameServerInfo, AcSingleton<AcPlayerInfo>.Instance.p_PlayMode, res.isChatRestricted);
        });
    }

    /// <summary>
    /// Joins as a non-host without the observer option. A blank or whitespace password is sent as
    /// "0".
    /// </summary>
    public void RequestJoinReadyRoom(PlayMode playMode, string roomKey, string pass)
    {
        HttpRequest request = ReadyRoomApi.RequestJoinReadyRoom(
                                CreateBattleOptionParm(false, false),
                                playMode, roomKey, string.IsNullOrWhiteSpace(pass) ? "0" : pass);
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request(request, delegate (RequestDelegateError err, IngameApi.IngameRequestResult res)
        {
            if (err != null)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(err.message, LocalizationDB.Dynamic("실패"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
                return;
            }

            // Unlike creation, this also checks for a null response. Both failure cases hide the
            // loading indicator and stop.
            if (res == null || res.ingameServerInfo == null)
            {
                AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
                AcLogger.LogError("[BroadcastManager.RequestJoinReadyRoom] res is Null");
                return;
            }

            AcSingleton<AcNetworkManager>.Instance.CreateSocket("Ingame_Socket_ReadyRoom").JoinReadyRoom(
                 res.ingameServerInfo, roomKey, playMode, res.isChatRestricted);
        });
    }

    /// <summary>
    /// Builds battle options from the player's chosen supplies, boosters and perks, sorting each
    /// chosen product by whether the inventory still holds it.
    /// </summary>
    public BattleOptionParam CreateBattleOptionParm(bool ishost, bool isObserver = false)
    {
        BattleOptionParam param;
        List<Product> noSupplyList = new List<Product>();
        List<Goods> supplyList = new List<Goods>();
        List<int> perks = new List<int>();
        
        if (AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList != null)
        {
            foreach (string id in AcSingleton<AcPlayerInfo>.Instance.p_SupplyIdList)
            {
                Goods goods = GameDB.product.Find(id).goods;
                InvenGoods invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(goods.goodsType, goods.subType);
                // Example: supply ids "a" and "b" with inventory amounts 2 and 0 put a's goods in
                // supplyList and product b in noSupplyList. Boosters are sorted the same way into
                // the same two lists.
                if (invenGoods == null || invenGoods.amount <= 0)
                {
                    noSupplyList.Add(GameDB.product.Find(id));
                    continue;
                }
                supplyList.Add(goods);
            }
        }

        if (AcSingleton<AcPlayerInfo>.Instance.p_BoosterIdList != null)
        {
            foreach (string id in AcSingleton<AcPlayerInfo>.Instance.p_BoosterIdList)
            {
                Goods goods = GameDB.product.Find(id).goods;
                InvenGoods invenGoods = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoods(goods.goodsType, goods.subType);
                if (invenGoods == null || invenGoods.amount <= 0)
                {
                    noSupplyList.Add(GameDB.product.Find(id));
                    continue;
                }
                supplyList.Add(goods);
            }
        }

        if (AcSingleton<AcPlayerInfo>.Instance.p_perkList != null)
        {
            // Assigns the player's own list rather than a copy. When there is no player list, the
            // empty list created above is sent.
            perks = AcSingleton<AcPlayerInfo>.Instance.p_perkList;
        }



        param = BattleOptionParam.createFromProductIds(noSupplyList, supplyList, perks)
                .SetLocationList(SingletonMonoBehaviour<ArchPingChecker>.Instance.p_pingServerList);
        
        // An explicit location is set only when the location type is not GO. The ping server list
        // is attached in every case.
        if (!ApiConstants.getLocationType().Equals(LocationType.GO))
        {
            param.SetLocation(ApiConstants.getLocationType().ToString());
        }
       
        param.SetUseObserver(isObserver);
        param.host = ishost;
        return param;
    }
}
