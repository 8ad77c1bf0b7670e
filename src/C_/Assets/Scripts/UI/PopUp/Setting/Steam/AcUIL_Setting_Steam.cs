/*
 * PC settings page covering screen resolution, the overlay option, a game-rating popup, cache
 * clearing and keyboard shortcut remapping. Awake builds a fixed grid of 27 rows, made of category
 * headers and key rows. Each Show reloads the stored bindings through SetKeys into _dicNewKeys and
 * fills two parallel lists of original and edited keys, one entry per key row. OnGUI writes a
 * pressed key into the selected row after CheckOverlap clears duplicates in that row's category.
 * Apply validates the edited list, rewrites the matching entries in _dicNewKeys, serializes them
 * to PlayerPrefs under _keySetting and has the input manager reload them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class AcUIL_Setting_Steam : AcUIL_SettingBase
{
    UIScrollView _sc;
    UIGrid _grid;
    AcUIComboBox _combo;
    AcUIToggleOnOff _toggleOverlay;

    GameObject _goBtnOverlayInfo;
    GameObject _goBtnGameRating;
    GameObject _goOrgCatagoryItem;
    GameObject _goOrgSettingItem;

    /// <summary>
    /// PlayerPrefs key for the serialized bindings; it is also the name passed to
    /// ArchInputManager.LoadSettingFile whenever bindings are reloaded.
    /// </summary>
    const string _keySetting = "keySetting";
    /// <summary>
    /// Total grid rows: 4 category headers plus 23 key rows. The 23 must equal the number of AddKey
    /// calls in SetItemInfo (9 + 3 + 8 + 3 = 23), or no row gets filled.
    /// </summary>
    const int _itemCount = 27;

    /// <summary>
    /// AddKey skips any key code whose KeyCode enum value is at or above this, so only codes below
    /// it can be shown as a row's key.
    /// </summary>
    const int _joystickStartIndex = 330;
       
    AcUIL_GameRatingPopup _ratingPopup;

    /// <summary>
    /// Edited key per row, index-aligned with _listOriKeyInfo and _listKeySettingItem.
    /// </summary>
    List<KeyInfo> _listNewKeyInfo = new List<KeyInfo>();
    /// <summary>
    /// Key per row as it was loaded; on apply it tells which entry in _dicNewKeys to replace.
    /// </summary>
    List<KeyInfo> _listOriKeyInfo = new List<KeyInfo>();

    List<CatagoryInfo> _listCatagoryInfo = new List<CatagoryInfo>();
    /// <summary>
    /// Every KeyCode name, used to reject stored codes that are not KeyCode members before
    /// Enum.Parse runs on them.
    /// </summary>
    List<String> _listCachedCode = new List<string>( Enum.GetNames(typeof(KeyCode)));

    /// <summary>
    /// All key codes per action except NONE, rebuilt by SetKeys. Apply edits these lists in place
    /// and then serializes the whole dictionary.
    /// </summary>
    Dictionary<ArchActionCode, List<String>> _dicNewKeys = new Dictionary<ArchActionCode, List<String>>();
    /// <summary>
    /// Key rows only, in grid order; header rows are not in this list.
    /// </summary>
    List<AcUIL_Setting_SteamKeyItem> _listKeySettingItem = new List<AcUIL_Setting_SteamKeyItem>();

    public enum AcE_RESOLUTION_TYPE
    {
        None,
        _1920X1080_FULL,
        _1280X720_FULL,
        _1920X1080_WINDOW,
        _1280X720_WINDOW,
        Count
    }

    class KeyInfo
    {
        public KeyInfo(ArchActionCode archActionCode, string catagory, string key)
        {
            p_actionCode = archActionCode;
            p_catagory = catagory;
            Key = key;
        }
        public ArchActionCode p_actionCode { get; set; }
        public String p_catagory { get; set; }
        public string Key { get; set; }
    }

    /// <summary>
    /// A header row's grid position and its localized title; p_index is the row index at which
    /// CreateItem places that header.
    /// </summary>
    class CatagoryInfo
    {
        public CatagoryInfo(int index, string name)
        {
            p_index = index;
            p_name = LocalizationDB.Dynamic(name);
        }
        public int p_index { get; set; }
        public string p_name { get; set; }
    }

    public override AcUIL_SettingPopup.AcE_SettingType GetSettingType() 
    {
        return AcUIL_SettingPopup.AcE_SettingType.Steam;
    }

    /// <summary>
    /// Finds the widgets and wires the buttons, hides the two row templates so only their clones
    /// appear, then builds the rows once. The templates must be found before CreateItem clones
    /// them.
    /// </summary>
    void Awake()
    {
        AcGameObject.FindComponent<AcUIComboBox>(gameObject, "ComboBox", ref _combo);
        AcGameObject.FindComponent<AcUIToggleOnOff>(gameObject, "Toggle_Overlay", ref _toggleOverlay);
        AcGameObject.FindComponent<UIScrollView>(gameObject, "ScrollView_Key", ref _sc);

        AcGameObject.FindComponent<UIGrid>(_sc.gameObject, "Grid_Key", ref _grid);

        GameObject go = null;
        
        go = AcUIButton.EventClick(gameObject, "Btn_Cache", OnClick_Btn_Cache, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "캐시삭제");
        go = AcUIButton.EventClick(gameObject, "Btn_Reset", OnClick_Btn_Reset, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "단축키 리셋");
        go = AcUIButton.EventClick(gameObject, "Btn_Apply", OnClick_Btn_Apply, AcE_SOUND_FX_TYPE.UI_BTN);
        AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label", "적용");
        
        {
            _goBtnGameRating = AcUIButton.EventClick(gameObject, "Btn_GameRating", OnClick_Btn_GameRating, AcE_SOUND_FX_TYPE.UI_BTN);
            AcSingleton<AcUIManager>.Instance.SetUILabel(_goBtnGameRating, "Label", "심의등급");
        }
        
        {
            _goBtnOverlayInfo = AcUIButton.EventClick(gameObject, "Btn_OverlayInfo", OnClick_Btn_OverlayInfo, AcE_SOUND_FX_TYPE.UI_BTN);
        }

        _goOrgCatagoryItem = AcGameObject.FindChild(gameObject, "CatagoryItem");
        _goOrgSettingItem = AcGameObject.FindChild(gameObject, "SettingItem");
        _goOrgCatagoryItem.SetActive(false);
        _goOrgSettingItem.SetActive(false);
	
        CreateItem();
    }

    /// <summary>
    /// A screen shorter than 720 pixels is switched to a 1280x720 window. The combo then lists the
    /// four fixed modes, preselects the one matching the current screen and uses ChangeResolution
    /// as its selection callback.
    /// </summary>
    void Start()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject,"Label_Aspect", "해상도");
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_KeySetting", "키 설정");       
        
        _toggleOverlay.SetData(AcSingleton<AcUserConfig>.Instance.GetOverlayOption(), OnClick_Btn_Overlay, LocalizationDB.Dynamic("오버레이"));

        if (Screen.height < 720)
        {
            Screen.SetResolution(1280, 720, false);
        }

        List<AcUIComboBox.AcDropDownData> l = new List<AcUIComboBox.AcDropDownData>();
        l.Add(new AcUIComboBox.AcDropDownData(AcE_RESOLUTION_TYPE._1920X1080_FULL, GetResolutionDesc(AcE_RESOLUTION_TYPE._1920X1080_FULL)));
        l.Add(new AcUIComboBox.AcDropDownData(AcE_RESOLUTION_TYPE._1280X720_FULL, GetResolutionDesc(AcE_RESOLUTION_TYPE._1280X720_FULL)));
        l.Add(new AcUIComboBox.AcDropDownData(AcE_RESOLUTION_TYPE._1920X1080_WINDOW, GetResolutionDesc(AcE_RESOLUTION_TYPE._1920X1080_WINDOW)));
        l.Add(new AcUIComboBox.AcDropDownData(AcE_RESOLUTION_TYPE._1280X720_WINDOW, GetResolutionDesc(AcE_RESOLUTION_TYPE._1280X720_WINDOW)));

        _combo.SetData(GetNowResolutionType(), l, ChangeResolution);
    }
    
    /// <summary>
    /// The rating button appears only when both the system language and the localization language
    /// are Korean. SetKeySetting then rebuilds the rows from the stored bindings, which discards
    /// any edits that were not applied.
    /// </summary>
    public override void Show()
    {
        _goBtnGameRating.SetActive(SupportLanguageExtension.FromSystemLanguage() == SupportLanguage.Korean && LocalizationDB.language == SupportLanguage.Korean);
        _grid.repositionNow = true;
        SetKeySetting();
    }

    public override void Close()
    {
    }

    /// <summary>
    /// Reports the back press as handled while the rating popup exists and is active; this method
    /// does not close the popup.
    /// </summary>
    protected override bool _OnBack()
    {
        if (_ratingPopup != null && _ratingPopup.gameObject.activeSelf)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Types without dimensions, such as None or Count, return early. Full screen is taken from the
    /// enum name: _1280X720_WINDOW gives 1280, 720, windowed. After the change the cursor is
    /// unlocked, and confirming the message returns to the start scene.
    /// </summary>
    void ChangeResolution(Enum type)
    {
        AcE_RESOLUTION_TYPE nType = (AcE_RESOLUTION_TYPE)type;
        int width = 0, height = 0;
        bool fullscreen = false;

        if (!GetResolutionValue(nType, ref width, ref height))
        {
            return;
        }

        fullscreen = nType.ToString().Contains("FULL");

        _combo.SetSelectItem(nType);
        Screen.SetResolution(width, height, fullscreen);
        Cursor.lockState = CursorLockMode.None;
        
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.StringFormat("{0}로 변경되었습니다.\\n게임을 재시작 합니다.", GetResolutionDesc(nType)), LocalizationDB.Dynamic("알림"), AcE_MESSAGE_BOX_TYPE.ERROR_OK, 
        delegate(AcE_MESSAGE_BOX_CONFIRM_TYPE confirm)
        {
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);
        }
        );
    }
   
    // 오버레이 설정
    void OnClick_Btn_OverlayInfo()
    {
        AcSingleton<AcUIManager>.Instance.p_tooltipBox.ShowMessageFromGameText("인게임 메뉴에서 지정된 단축키를 표시해줍니다.",
            _goBtnOverlayInfo, E_DIRECTION.Bottom);
    }
    /// <summary>
    /// Flips the stored overlay flag and sets the toggle to the new value before telling the user.
    /// </summary>
    void OnClick_Btn_Overlay()
    {
        bool isOverlayOption = !AcSingleton<AcUserConfig>.Instance.GetOverlayOption();
        AcSingleton<AcUserConfig>.Instance.SetOverlayOption(isOverlayOption);
        _toggleOverlay.SetUI(isOverlayOption);
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("오버레이 설정이 변경되었습니다.", AcE_MESSAGE_BOX_TYPE.OK);
    }

    /// <summary>
    /// Creates the rating popup once, under this page at the world origin, and reuses it on later
    /// clicks.
    /// </summary>
    void OnClick_Btn_GameRating()
    {
        if (_ratingPopup == null)
        {
            _ratingPopup = AcSingleton<AcUIManager>.Instance.CreateUI<AcUIL_GameRatingPopup>(gameObject.transform, "UIL_GameRatingPopup");
            _ratingPopup.gameObject.transform.position = Vector3.zero;
        }

        _ratingPopup.Open();
    }

    /// <summary>
    /// Only on OK: every PlayerPrefs entry is deleted, the stored key bindings included, and then
    /// the application quits.
    /// </summary>
    void OnClick_Btn_Cache()
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("캐시를 삭제하시겠습니까?게임 재시작이 필요합니다.", "알림", AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) =>
        {
            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
            {
                UnityEngine.PlayerPrefs.DeleteAll();
                AcSingleton<AcGameManager>.Instance.QuitApplication();
            }
        }
        );
    }

    /// <summary>
    /// Replaces the stored bindings with the text of BaseKeySetting.dat from streaming assets, then
    /// reloads the rows from it. No Apply is needed afterwards.
    /// </summary>
    void OnClick_Btn_Reset()
    {
        StreamReader r = new StreamReader(Application.streamingAssetsPath + "/BaseKeySetting.dat");
        
        string content = r.ReadToEnd();
        PlayerPrefs.SetString(_keySetting, content);
        SetKeySetting();

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("단축키가 변경되었습니다.", AcE_MESSAGE_BOX_TYPE.OK);
    }

    /// <summary>
    /// Validation runs before the confirmation box. Any row still holding the unassigned marker, or
    /// a C key in the Item category, stops the save with a warning.
    /// </summary>
    void OnClick_Btn_Apply()
    {
       for (int i = 0; i < _listNewKeyInfo.Count; ++i)
       {
            if (_listNewKeyInfo[i].Key == LocalizationDB.Dynamic("단축키 미지정"))
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("미지정 상태인 단축키가 있습니다.", "경고", AcE_MESSAGE_BOX_TYPE.OK);
                return;
            }

            if (_listNewKeyInfo[i].Key == "C" || _listNewKeyInfo[i].Key == "c")
            {
                if (_listNewKeyInfo[i].p_catagory == "Item")
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("단축키 사용불가", "경고", AcE_MESSAGE_BOX_TYPE.OK);
                    return;
                }
            }
        }
       
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("변경 내용을 저장하시겠습니까?", "알림", AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) =>
        {
            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
            {
                // Inside each action's list in _dicNewKeys, the row's original key is replaced by
                // its edited key; the action's other codes are left as they are.
                for (int i = 0; i < _listNewKeyInfo.Count; ++i)
                {
                    ArchActionCode actionCode = _listNewKeyInfo[i].p_actionCode;
                    string oriKey = _listOriKeyInfo[i].Key;
                    string newKey = _listNewKeyInfo[i].Key;

                    ChangeKey(actionCode, oriKey, newKey);
                }

                // Paired actions follow their opener. For example, MINI_MAP_CLOSE has no row of
                // its own, so it gets the same replacement as the BASIC_OPEN_MINIMAP row.
                ChangeConnectKey(ArchActionCode.BASIC_OPEN_MINIMAP, ArchActionCode.MINI_MAP_CLOSE);
                ChangeConnectKey(ArchActionCode.BASIC_OPEN_ALIVELIST, ArchActionCode.ALIVELIST_CLOSE);
                ChangeConnectKey(ArchActionCode.BASIC_OPEN_CHARACTER, ArchActionCode.CHARACTER_CLOSE);
                ChangeConnectKey(ArchActionCode.BASIC_OPEN_MEMORY_BOX, ArchActionCode.REMEMBER_BOX_CLOSE);
                ChangeConnectKey(ArchActionCode.BASIC_OPEN_REST, ArchActionCode.REST_CLOSE);
                ChangeConnectKey(ArchActionCode.ITEM_POPUP_USE, ArchActionCode.CHARACTER_UNEQUIP);

                // Writes one line per action except NONE: the enum name, '=', then each code
                // followed by a comma, and a newline. An action with codes F and G becomes
                // ACTION=F,G, and an action with no codes becomes ACTION=.
                StringBuilder sb = new StringBuilder();
                sb.Length = 0;
                foreach (KeyValuePair<ArchActionCode, List<string>> keyValue in _dicNewKeys)
                {
                    if (keyValue.Key == ArchActionCode.NONE)
                    {
                        continue;
                    }

                    sb.Append(keyValue.Key);
                    sb.Append("=");

                    if (keyValue.Value != null && 0 < keyValue.Value.Count)
                    {
                        foreach (string code in keyValue.Value)
                        {
                            sb.Append(code);
                            sb.Append(",");
                        }
                    }

                    sb.Append("\n");
                }

                PlayerPrefs.SetString(AcUIL_Setting_Steam._keySetting, sb.ToString());

                // The input manager reloads from the saved key, then the rows are rebuilt, so the
                // new keys become the originals for the next edit.
                SingletonMonoBehaviour<ArchInputManager>.Instance.LoadSettingFile(_keySetting);
                SetKeySetting();
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("단축키가 변경되었습니다.", AcE_MESSAGE_BOX_TYPE.OK);
            }
        });

    }

    /// <summary>
    /// Walks rows 0 to 26. Rows 0, 10, 14 and 23 become headers and the rest become key rows,
    /// giving groups of 9, 3, 8 and 3 key rows in the same order in which SetItemInfo adds keys.
    /// </summary>
    void CreateItem()
    {
        _listCatagoryInfo.Clear();
        _listKeySettingItem.Clear();

        _listCatagoryInfo.Add(new CatagoryInfo(0, "기본"));
        _listCatagoryInfo.Add(new CatagoryInfo(10, "조우"));
        _listCatagoryInfo.Add(new CatagoryInfo(14, "아이템"));
        _listCatagoryInfo.Add(new CatagoryInfo(23, "휴식"));
        
        for (int i = 0; i < _itemCount; i++)
        {
            GameObject go = null;
            if (_listCatagoryInfo.Exists(x => x.p_index == i))
            {
                go = Instantiate(_goOrgCatagoryItem);
                AcSingleton<AcUIManager>.Instance.SetUILabel(go, "Label_Title", _listCatagoryInfo.Find(x => x.p_index == i).p_name, false);
            }
            else
            {
                go = Instantiate(_goOrgSettingItem);
                _listKeySettingItem.Add(go.GetComponent<AcUIL_Setting_SteamKeyItem>());
            }

            AcUIUtill.SetParent(go, _grid.gameObject.transform, AcUIUtill.AcE_InitializeType.ZeroPositionStays);
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the selection first so no row is left waiting for a key. SetKeys must run before
    /// SetItemInfo because it makes the input manager reload the stored bindings that AddKey then
    /// reads.
    /// </summary>
    void SetKeySetting()
    {
        foreach(var b in _listKeySettingItem)
        {
            b.Selected(false);
        }

        SetKeys();
        SetItemInfo();
    }

    // 아이템 정보 넣기
    void SetItemInfo()
    {
        _listNewKeyInfo.Clear();
        _listOriKeyInfo.Clear();

        AddKey("Basic", ArchActionCode.BASIC_SEARCH);
        AddKey("Basic", ArchActionCode.BASIC_OPEN_MINIMAP);
        AddKey("Basic", ArchActionCode.BASIC_OPEN_ALIVELIST);
        AddKey("Basic", ArchActionCode.BASIC_OPEN_CHARACTER);
        AddKey("Basic", ArchActionCode.BASIC_OPEN_MEMORY_BOX);
        AddKey("Basic", ArchActionCode.BASIC_OPEN_REST);
        AddKey("Basic", ArchActionCode.BASIC_OPEN_STANCE);
        AddKey("Basic", ArchActionCode.BASIC_USE_FIELD_SKILL);
        AddKey("Basic", ArchActionCode.BASIC_USE_POTENTIAL);

        AddKey("Battle", ArchActionCode.BATTLE_ATTACK);
        AddKey("Battle", ArchActionCode.BATTLE_COMBAT_ATTACK);
        AddKey("Battle", ArchActionCode.BATTLE_RUNAWAY);

        AddKey("Item", ArchActionCode.ITEM_POPUP_USE);
        AddKey("Item", ArchActionCode.ITEM_POPUP_MAKE);
        AddKey("Item", ArchActionCode.ITEM_POPUP_ABANDON);
        AddKey("Item", ArchActionCode.ITEM_MAKE_SELECT_1);
        AddKey("Item", ArchActionCode.ITEM_MAKE_SELECT_2);
        AddKey("Item", ArchActionCode.ITEM_MAKE_SELECT_3);
        AddKey("Item", ArchActionCode.ITEM_MAKE_SELECT_4);
        AddKey("Item", ArchActionCode.ITEM_MAKE_CONFIRM);

        AddKey("Rest", ArchActionCode.REST_SELECT_SLEEP);
        AddKey("Rest", ArchActionCode.REST_SELECT_RECOVERY);
        AddKey("Rest", ArchActionCode.REST_SELECT_FIRST_AID);
        

        // If any AddKey found no usable code, the lists are shorter than the 23 key rows and no
        // row is filled, because rows are matched to keys by index.
        if (_listKeySettingItem.Count != _listNewKeyInfo.Count)
        {
            return;
        }

        for (int i = 0; i < _listNewKeyInfo.Count; i++)
        {
            // Row titles come from localization keys numbered by row index. The click callback
            // selects a row only when no row is already selected, so at most one row waits for
            // input at a time.
            _listKeySettingItem[i].SetData(_listNewKeyInfo[i].p_catagory, LocalizationDB.Dynamic("Lobby_UI/KeySetting/" + i.ToString()), _listNewKeyInfo[i].Key,
                (AcUIL_Setting_SteamKeyItem select) =>
            {
                foreach (var keyItem in _listKeySettingItem)
                {
                    if (keyItem.isSelected())
                    {
                        return;
                    }
                }

                select.Selected(true);
            }
                );
        }
    }

    /// <summary>
    /// Takes the first bound code that is a KeyCode name below _joystickStartIndex and records it
    /// in both lists. A null code list logs an error and adds nothing, and so does a list with no
    /// such code. The name check comes first so Enum.Parse only ever sees valid names.
    /// </summary>
    void AddKey(string catagory, ArchActionCode archActionCode)
    {
        List<string> l = SingletonMonoBehaviour<ArchInputManager>.Instance.GetInput(archActionCode).GetKeyCodes();
        
        if (l == null)
        {
            AcLogger.LogError("[SettingView.keySetting.AddKey] keyName is null");
            return; 
        }

        for (int i = 0; i < l.Count; i++)
        {
            if (!_listCachedCode.Contains(l[i]) || _joystickStartIndex <= (int)Enum.Parse(typeof(KeyCode), l[i]))
            {
                continue;
            }

            _listOriKeyInfo.Add(new KeyInfo(archActionCode,catagory, l[i]));
            _listNewKeyInfo.Add(new KeyInfo(archActionCode, catagory, l[i]));
            break;
        }   
    }

    /// <summary>
    /// Carries the change made on standardCode's row over to AimCode's code list, using that row's
    /// original and edited keys.
    /// </summary>
    void ChangeConnectKey(ArchActionCode standardCode, ArchActionCode AimCode)
    {
        for (int i = 0; i < _listNewKeyInfo.Count; ++i)
        {
            if (_listNewKeyInfo[i].p_actionCode == standardCode)
            {
                ChangeKey(AimCode, _listOriKeyInfo[i].Key, _listNewKeyInfo[i].Key);
            }
        }
    }

    /// <summary>
    /// Replaces every occurrence of oriKey in the action's list. Actions missing from _dicNewKeys
    /// are ignored, and an unchanged row simply replaces a key with itself.
    /// </summary>
    void ChangeKey(ArchActionCode actionCode, string oriKey, string newKey)
    {
        if (!_dicNewKeys.ContainsKey(actionCode))
        {
            return;
        }

        for (int i = 0; i < _dicNewKeys[actionCode].Count; i++)
        {
            if (_dicNewKeys[actionCode][i] == oriKey)
            {
                _dicNewKeys[actionCode][i] = newKey;
            }
        }
    }

    /// <summary>
    /// Reloads the stored bindings into the input manager, then rebuilds _dicNewKeys from every
    /// action code except NONE and actions that have no input.
    /// </summary>
    void SetKeys()
    {
        if(SingletonMonoBehaviour<ArchInputManager>.Instance == null || _dicNewKeys == null)
        {
            return;
        }

        SingletonMonoBehaviour<ArchInputManager>.Instance.LoadSettingFile(AcUIL_Setting_Steam._keySetting);
        _dicNewKeys.Clear();

        ArchActionCode[] origin = (ArchActionCode[])Enum.GetValues(typeof(ArchActionCode));
        
        for(int i = 0; i < origin.Length; i++)
        {
            if(origin[i] == ArchActionCode.NONE)
            {
                continue;
            }

            if(SingletonMonoBehaviour<ArchInputManager>.Instance.GetInput(origin[i]) == null)
            {
                continue;
            }

            _dicNewKeys.Add(origin[i],  SingletonMonoBehaviour<ArchInputManager>.Instance.GetInput(origin[i]).GetKeyCodes());
        }
    }
    
    /// <summary>
    /// Only the first selected row takes the key, and it is deselected before the overlap check.
    /// The callback runs synchronously inside CheckOverlap, so i still holds the selected row's
    /// index when it writes the key name; pressing 1, for example, stores Alpha1.
    /// </summary>
    void OnGUI()
    {
        Event ev = Event.current;

        if (ev.isKey)
        {
            if (ev.keyCode == KeyCode.None)
            {
                return;
            }

            for (int i = 0; i < _listKeySettingItem.Count; ++i)
            {
                if (_listKeySettingItem[i].isSelected())
                {
                    _listKeySettingItem[i].Selected(false);
                    CheckOverlap(ev.keyCode, i, () =>
                    {
                        _listNewKeyInfo[i].Key = ev.keyCode.ToString();
                        _listKeySettingItem[i].SetKey(_listNewKeyInfo[i].Key);
                        _listKeySettingItem[i].Selected(false);
                    }
                        );
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Rows in the selected row's category that already hold this key are set to the unassigned
    /// marker, and Apply rejects that marker until they are reassigned. If the selected row itself
    /// matches, it is cleared here and then overwritten by the callback. Rows in other categories
    /// may share a key.
    /// </summary>
    void CheckOverlap(KeyCode keyCode, int selectedIndex, System.Action callback = null )
    {
        for (int i =0; i < _listNewKeyInfo.Count; ++i)
        {
            if(_listNewKeyInfo[i].Key == keyCode.ToString() && _listKeySettingItem[i].p_catagory == _listKeySettingItem[selectedIndex].p_catagory)
            {
                _listNewKeyInfo[i].Key = LocalizationDB.Dynamic("단축키 미지정");
                _listKeySettingItem[i].SetKey(_listNewKeyInfo[i].Key);
            }
        }

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Each FULL and WINDOW pair shares the same dimensions. None and Count return false and leave
    /// width and height unchanged.
    /// </summary>
    bool GetResolutionValue(AcE_RESOLUTION_TYPE type, ref int width, ref int height)
    {
        switch (type)
        {
            case AcE_RESOLUTION_TYPE._1920X1080_FULL:
                width = 1920;
                height = 1080;
                return true;
            case AcE_RESOLUTION_TYPE._1280X720_FULL:
                width = 1280;
                height = 720;
                return true;
            case AcE_RESOLUTION_TYPE._1920X1080_WINDOW:
                width = 1920;
                height = 1080;
                return true;
            case AcE_RESOLUTION_TYPE._1280X720_WINDOW:
                width = 1280;
                height = 720;
                return true;
        }

        return false;
    }

    /// <summary>
    /// Produces width x height followed by a localized full-screen or window label, or an empty
    /// string for types without dimensions.
    /// </summary>
    string GetResolutionDesc(AcE_RESOLUTION_TYPE type)
    {
        int width = 0, height = 0;

        if(!GetResolutionValue(type, ref width, ref height))
        {
            return string.Empty;
        }

        return string.Format("{0}x{1}({2})", width, height, type.ToString().Contains("FULL") ? LocalizationDB.Dynamic("전체 화면") : LocalizationDB.Dynamic("창 모드"));
    }

    /// <summary>
    /// Returns the first enum value whose size equals the screen's. In full screen the WINDOW
    /// values are skipped. When windowed nothing is skipped, so a 1920x1080 window matches
    /// _1920X1080_FULL, which comes first in the enum.
    /// </summary>
    AcE_RESOLUTION_TYPE GetNowResolutionType()
    {
        List<AcE_RESOLUTION_TYPE> l = AcEnum.GetValues<AcE_RESOLUTION_TYPE>();

        for(int i = 0; i < l.Count; ++i)
        {
            int width = 0, height = 0;

            if (!GetResolutionValue(l[i], ref width, ref height))
            {
                continue;
            }

            if (Screen.fullScreen && !l[i].ToString().Contains("FULL"))
            {
                continue;
            }

            if(Screen.width != width || Screen.height != height)
            {
                continue;
            }

            return l[i];
        }

        // 없는 경우는 기본값으로 변경
        return AcE_RESOLUTION_TYPE._1280X720_FULL;
    }
}
