/*
 * Runs the avatar research-room scene. _Awake finds the children, _Start wires the buttons, and
 * _ChangeScene resets to room 1 and loads the labs. The avatar labs are cached sorted by labNum,
 * and _selectRoomType, read as a 1-based index into that cache, picks the current lab. The combo
 * box lists one entry per lab, plus a "+" entry while fewer than nine exist. Choosing a room
 * reloads background, furniture and SD characters and refills the item viewer. "+" opens a
 * purchase popup whose OK sends the add-lab request. The screenshot button toggles the navigation
 * UI, using the background collider as its state.
 */
using System;
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

public class AcUIL_SDRoom : AcUIScene
{
    /// <summary>
    /// Caps the number of rooms. The same cap appears as the literal 9 in UpdateCombobox and
    /// AddLab, and as the bound 10 in the index checks.
    /// </summary>
    private const int MAX_ROOM_COUNT = 9;

    private GameObject _sdRoomNaviBar;

    private AcUIL_ResearchRoomItemViewer _itemViewer;

    private GameObject _reverseButton;

    private GameObject _leftAnchor;

    private GameObject _rightAnchor;

    private AcUIL_SimpleComboBox _roomComboBox;

    private UITexture _roomBackgroundTexture;

    /// <summary>
    /// Enabled only in screenshot mode. OnClickScreenShotButton reads it to tell which way to
    /// toggle.
    /// </summary>
    private BoxCollider2D _backgroundCollider;

    /// <summary>
    /// Avatar labs sorted ascending by labNum. Entry i belongs to room type i + 1.
    /// </summary>
    private List<LabGoods> _cacheLabGoodsList = new List<LabGoods>();

    private List<AcUIL_DropDown_Panel.DropDownData> _comboBoxItemList = new List<AcUIL_DropDown_Panel.DropDownData>();

    private List<FurnitureType> _cacheFurnitureTypeList = new List<FurnitureType>();

    private List<InvenGoods> _cacheAvatarList = new List<InvenGoods>();

    /// <summary>
    /// Its integer value is a 1-based index into _cacheLabGoodsList. ROOM_EMPTY is never stored
    /// here by OnClickComboBox.
    /// </summary>
    private AcE_AVATAR_ROOM_TYPE _selectRoomType;

    public Transform p_backwardFurniture;

    public Transform p_forwardFurniture;

    public override void _Awake()
    {
        AcGameObject.FindComponent<AcUIL_ResearchRoomItemViewer>(base.gameObject, "SDRoomItemViwer", ref _itemViewer, false);
        _sdRoomNaviBar = AcGameObject.FindChild(base.gameObject, "NaviBar");
        AcGameObject.FindComponent<AcUIL_SimpleComboBox>(_sdRoomNaviBar, "RoomComboBox", ref _roomComboBox, false);
        AcGameObject.FindComponent<UITexture>(base.gameObject, "Room", ref _roomBackgroundTexture, false);
        _backgroundCollider = _roomBackgroundTexture.GetComponent<BoxCollider2D>();
        _reverseButton = AcGameObject.FindChild(base.gameObject, "Btn_Reverse");
        _leftAnchor = AcGameObject.FindChild(base.gameObject, "Anchor_L");
        _rightAnchor = AcGameObject.FindChild(base.gameObject, "Anchor_R");
    }

    public override void _Start()
    {
        AcUIButton.EventClick(_sdRoomNaviBar, "Avatar", OnClickAvatarButton, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(_sdRoomNaviBar, "Furniture", OnClickFurnitureButton, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(_sdRoomNaviBar, "Screenshot", OnClickScreenShotButton, AcE_SOUND_FX_TYPE.UI_BTN);
        _reverseButton.GetComponent<AcUIButton>().EventClick(OnClickReverseButton, AcE_SOUND_FX_TYPE.UI_BTN);
        AcUIButton.EventClick(base.gameObject, "BTN_Back", OnClickCloseButton, AcE_SOUND_FX_TYPE.UI_BTN);
        // Taps on the room picture go to the screenshot toggle. Since the collider is enabled only
        // in screenshot mode, those taps bring the UI back.
        _roomBackgroundTexture.GetComponent<AcUIButton>().EventClick(OnClickScreenShotButton, AcE_SOUND_FX_TYPE.UI_BTN);
        _roomComboBox.Init(true);
        _itemViewer.Init(_leftAnchor, _rightAnchor);
    }

    public override void _ChangeScene(AcE_UI_PART partType)
    {
        AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_lobbyNaviBar.UIActive(false);
        // Every entry starts outside screenshot mode, with the room picture not clickable.
        _backgroundCollider.enabled = false;
        _selectRoomType = AcE_AVATAR_ROOM_TYPE.ROOM_1;
        SetReverseButton(isActive: false);
        // Passes isInitSelect false through to the combo box, and the label is then set to room 1
        // explicitly.
        SetData(isInitSelect: false);
        _roomComboBox.SetSelectedLabel(AcE_AVATAR_ROOM_TYPE.ROOM_1);
    }

    public override void _CloseScene()
    {
        // Returns to the lobby music only when a sound manager exists and the matching UI is not
        // waiting.
        if (AcSingleton<AcSoundManager>.Instance != null && !AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
        {
            AcSingleton<AcSoundManager>.Instance.PlayBgm(AcSingleton<AcPlayerInfo>.Instance.p_invenManager.LobbyBGM);
        }
        _itemViewer.Close();
    }

    /// <summary>
    /// Returns true when the back press was used. It first closes an open viewer, and otherwise
    /// restores a hidden navigation bar.
    /// </summary>
    public override bool _OnBack()
    {
        if (_itemViewer.isActiveAndEnabled)
        {
            _itemViewer.Close();
            return true;
        }
        if (!_sdRoomNaviBar.activeSelf)
        {
            SetActiveUI(isActive: true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reloads the lab list. With no labs it hides the combo box and loads nothing. Otherwise it
    /// always loads the first lab, which matches the ROOM_1 that _ChangeScene sets.
    /// </summary>
    private void SetData(bool isInitSelect = true)
    {
        SetGoodsList();
        if (_cacheLabGoodsList.Count > 0)
        {
            UpdateCombobox(_cacheLabGoodsList, isInitSelect);
        }
        else
        {
            _roomComboBox.gameObject.SetActive(value: false);
        }
        if (AcSingleton<AcSoundManager>.Instance != null && !AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
        {
            AcSingleton<AcSoundManager>.Instance.PlayBgm(AcE_LOBBY_BGM_TYPE.AVATAR);
        }
        if (_cacheLabGoodsList.Count > 0)
        {
            InitLab(_cacheLabGoodsList[0]);
            SetViewerInfoList();
        }
    }

    private void SetGoodsList()
    {
        _cacheLabGoodsList = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetLabsByLabType(LabType.AVATAR);
        // Sorting by labNum keeps each combo index tied to the same lab across reloads.
        _cacheLabGoodsList.Sort((LabGoods x, LabGoods y) => x.labNum.CompareTo(y.labNum));
    }

    private void SetViewerInfoList()
    {
        // Rebuilds the furniture types from the FURNITURE inventory goods by looking up each
        // subType. A null inventory list leaves the cache empty.
        _cacheFurnitureTypeList?.Clear();
        AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(GoodsType.FURNITURE)?.ForEach(delegate (InvenGoods x)
        {
            _cacheFurnitureTypeList?.Add(GameDB.product.FindFurniture(x.subType));
        });
        _cacheAvatarList.Clear();
        _cacheAvatarList = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetInvenGoodsList(GoodsType.AVATAR);
        // The viewer gets the lab chosen by GetCurrentLab, so _selectRoomType must be set before
        // this call.
        _itemViewer.InitList(null, _cacheFurnitureTypeList, _cacheAvatarList, GetCurrentLab().labNum);
    }

    /// <summary>
    /// Example: three labs give entries ROOM_1 to ROOM_3 plus "+", four in all, while nine labs
    /// give nine entries and no "+". updateIndex is the 0-based entry to show.
    /// </summary>
    private void UpdateCombobox(List<LabGoods> avatarGoods, bool isInitSelect = true, int updateIndex = 0)
    {
        _comboBoxItemList.Clear();
        for (int i = 0; i < avatarGoods.Count; i++)
        {
            _comboBoxItemList.Add(new AcUIL_DropDown_Panel.DropDownData
            {
                type = AcEnum.ConvertInt<AcE_AVATAR_ROOM_TYPE>(i + 1),
                text = $"{LocalizationDB.Dynamic("아바타 연구실")} {i + 1}"
            });
        }
        if (avatarGoods.Count < 9)
        {
            _comboBoxItemList.Add(new AcUIL_DropDown_Panel.DropDownData
            {
                type = AcE_AVATAR_ROOM_TYPE.ROOM_EMPTY,
                text = "+"
            });
        }
        _roomComboBox.SetData(_comboBoxItemList, OnClickComboBox, isInitSelect, NGUIText.Alignment.Center, updateIndex);
    }

    /// <summary>
    /// Loads one lab's background texture, its furniture, and the SD characters from its AVATAR
    /// components.
    /// </summary>
    private void InitLab(LabGoods lab)
    {
        _roomBackgroundTexture.mainTexture = lab.BackGroundResource.GetTexture("");
        AcSingleton<AcPlayerInfo>.Instance.p_furnitureManager.InitAvatarRoomFurniture(lab.labNum);
        List<LabComponentGoods> components = lab.GetComponents(GoodsType.AVATAR);
        SingletonMonoBehaviour<SDCharacterManager>.Instance.Replace(lab.labNum, components);
    }

    private void AddLab()
    {
        // The loading overlay stays up until the response callback hides it.
        AcSingleton<AcUIManager>.Instance.p_loading.Show(true, 10f);
        RequestDelegate.request(InvenApi.AddLab(AcSingleton<AcPlayerInfo>.Instance.p_user.userNum), delegate (RequestDelegateError err, InvenApi.AddLabResult res)
        {
            AcSingleton<AcUIManager>.Instance.p_loading.Show(false, 10f);
            if (err != null)
            {
                AcLogger.LogError(err.message);
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("상품 구매 오류 발생"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, null);
            }
            else
            {
                AcSingleton<AcPlayerInfo>.Instance.p_invenManager.AddLab(res.labInfo);
                // UpdateCombobox uses only the count and position of this list, so the unsorted
                // copy gives the same entries as the sorted cache.
                List<LabGoods> labsByLabType = AcSingleton<AcPlayerInfo>.Instance.p_invenManager.GetLabsByLabType(LabType.AVATAR);
                SetGoodsList();
                // Selects the last room by count: going from 3 labs to 4 stores room 4 and shows
                // combo index 3.
                _selectRoomType = AcEnum.ConvertInt<AcE_AVATAR_ROOM_TYPE>(Math.Min(9, _cacheLabGoodsList.Count));
                UpdateCombobox(labsByLabType, isInitSelect: true, Math.Max(0, (int)_selectRoomType - 1));
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("상품 구매 성공", AcE_MESSAGE_BOX_TYPE.OK, null);
            }
        });
    }

    public void SetActiveUI(bool isActive)
    {
        _sdRoomNaviBar.SetActive(isActive);
    }

    public void SetReverseButton(bool isActive)
    {
        _reverseButton.SetActive(isActive);
    }

    public void RefreshViewer(AcE_VIEWER_TYPE type)
    {
        SetViewerInfoList();
        _itemViewer.SetData(type, false);
    }

    /// <summary>
    /// Returns the lab for _selectRoomType when its value is from 1 to 9 and within the cache, and
    /// falls back to the first lab otherwise. For example, room 5 with three labs gives index 0.
    /// With an empty cache the list indexer throws.
    /// </summary>
    public LabGoods GetCurrentLab()
    {
        int num = (int)_selectRoomType;
        if (num != 0 && num < 10 && num - 1 < _cacheLabGoodsList.Count)
        {
            return _cacheLabGoodsList[num - 1];
        }
        return _cacheLabGoodsList[0];
    }

    private void OnClickCloseButton()
    {
        // Restores the navigation bar before leaving, so it is visible when the scene is opened
        // again.
        SetActiveUI(isActive: true);
        AcSingleton<AcUIManager>.Instance.ChangeScene(AcE_UI_SCENE.L_Lobby, AcE_UI_PART.None);
    }

    private void OnClickAvatarButton()
    {
        // IsWaiting(true) blocks the action while matching is in progress.
        if (!AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
        {
            if (_cacheAvatarList.Count <= 0)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("배치할 아바타가 없습니다", "경고", AcE_MESSAGE_BOX_TYPE.OK, null);
            }
            else if (_itemViewer != null)
            {
                _itemViewer.SetData(AcE_VIEWER_TYPE.AVATAR, true);
            }
        }
    }

    private void OnClickFurnitureButton()
    {
        if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
        {
            return;
        }
        if (_cacheFurnitureTypeList == null || _cacheFurnitureTypeList.Count <= 0)
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("배치할 가구가 없습니다", "경고", AcE_MESSAGE_BOX_TYPE.OK, null);
            return;
        }
        if (_itemViewer != null)
        {
            _itemViewer.SetData(AcE_VIEWER_TYPE.FURNITURE, true);
        }
        // Opening the furniture viewer also resets the SD character manager's current selection.
        SingletonMonoBehaviour<SDCharacterManager>.Instance.ResetCurrent();
    }

    private void OnClickScreenShotButton()
    {
        // Leaving screenshot mode is always allowed. Entering it is refused while matching is
        // waiting, and it hides the navigation bar and reverse button.
        if (_backgroundCollider.enabled)
        {
            SetActiveUI(isActive: true);
            _backgroundCollider.enabled = false;
        }
        else if (!AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(true))
        {
            SetActiveUI(isActive: false);
            SetReverseButton(isActive: false);
            _backgroundCollider.enabled = true;
        }
    }

    private void OnClickComboBox(Enum roomType, bool isForceSelect)
    {
        // Ignores the room that is already selected unless the call is forced, and ignores any
        // enum that is not a room type.
        if (object.Equals(_selectRoomType, roomType) && !isForceSelect || !(roomType is AcE_AVATAR_ROOM_TYPE avatarRoomType))
        {
            return;
        }
        if (avatarRoomType != AcE_AVATAR_ROOM_TYPE.ROOM_EMPTY)
        {
            _selectRoomType = avatarRoomType;
            // Math.Max maps a 0 value to index 0. For example, ROOM_3 loads _cacheLabGoodsList[2].
            int num = Math.Max(1, (int)avatarRoomType);
            if (num < 10)
            {
                InitLab(_cacheLabGoodsList[num - 1]);
                SetViewerInfoList();
            }
        }
        else if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
        {
            AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.ShowBlockingPopUp(null);
        }
        else
        {
            // Opens the purchase popup with AddLab as its OK action and no cancel action.
            AcSingleton<AcUIPopupManager>.Instance.p_sdRoomPurchase.SetData(new Tuple<Product, string, Action, Action>(GameDB.product.Find("ALE001"), LocalizationDB.Dynamic("아바타 연구실 확장") + "\n" + Korean.ReplaceJosa(LocalizationDB.StringFormat("{0}(을)를 구매하시겠습니까?", LocalizationDB.Dynamic("아바타 연구실"))), AddLab, null));
        }
    }

    private void OnClickReverseButton()
    {
        if (_itemViewer.isActiveAndEnabled)
        {
            _itemViewer.SwapPosition();
        }
        // The position is saved before reparenting and overwritten afterwards, so SetParent's
        // change to localPosition does not matter. The condition is read before SetParent runs.
        Vector3 localPosition = _reverseButton.transform.localPosition;
        _reverseButton.transform.SetParent((_reverseButton.transform.localPosition.x > 0f) ? _rightAnchor.transform : _leftAnchor.transform);
        // Example: the button at x 80 moves under the right anchor and is placed at x -80.
        _reverseButton.transform.localPosition = new Vector3(0f - localPosition.x, localPosition.y, localPosition.z);
    }
}
