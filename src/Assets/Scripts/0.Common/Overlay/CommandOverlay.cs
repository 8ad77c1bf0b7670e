/*
 * Shows, as text labels over the in-game UI, the key or pad button bound to each game action, and
 * switches those labels between keyboard and pad form whenever a key from the other device is
 * pressed. Awake registers panels, labels and per-state popups by child path, builds a per-device
 * cache of display strings from the input manager, and fills every label once. Start then moves
 * some popups and item labels under other in-game panels. Each frame, Update re-checks the device
 * only when a key went down, and syncs the overlay panels' visibility with the basic in-game panel
 * and the shared popup. Other code picks the visible popup through SelectInputType or
 * SetActivePopup and places the inventory highlight through the SetInvenFrame methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

public class CommandOverlay : MonoBehaviour
{
    //핸들러
    private static CommandOverlay instance;

    /// <summary>
    /// Keyed by fixed names registered in Awake; GetPanel and GetLabel return null for any name not
    /// added there.
    /// </summary>
    private Dictionary<string, UIPanel> panelList = new Dictionary<string, UIPanel>();
    private Dictionary<string, UILabel> labelList = new Dictionary<string, UILabel>();

    /// <summary>
    /// One popup object per state. SetActivePopup leaves at most one of them active, the one whose
    /// key equals the requested state.
    /// </summary>
    private Dictionary<IngameState, GameObject> popupList = new Dictionary<IngameState, GameObject>();
    private GameObject popupMutiItem;
    private GameObject popupSingleItem;
    private GameObject itemFrameBasic;
    private GameObject fieldCommand;
	private GameObject popupCharItem;
    private GameObject popupCasting;
    private GameObject smartCommand;
	private GameObject popup;


    /// <summary>
    /// Panel of the shared PopUpControl object; its alpha is copied to OverlayPopupPanel each frame
    /// while that object is active.
    /// </summary>
    private UIPanel panelPopup;
    /// <summary>
    /// Highlight frame under SmartCommand that SetInvenFramePosition and SetInvenFrameAlpha move
    /// and fade.
    /// </summary>
    private Transform invenFrame;

    /// <summary>
    /// 라벨의 색깔에 따라 프레임의 색이 바뀌므로 이를 캐싱.
    /// </summary>
    private Dictionary<string, Color> cachedColor = new Dictionary<string, Color>();

    private delegate void ApplyDelegate(UILabel label, int type);

    /// <summary>
    /// One action-to-text dictionary per input type: index 0 holds keyboard text, index 1 holds pad
    /// text. CachedKeyCode fills it once in Awake, so bindings changed later are not reflected in
    /// the labels.
    /// </summary>
    private List<Dictionary<ArchActionCode, string>> keyCode = new List<Dictionary<ArchActionCode, string>>();
    
    /// <summary>
    /// Every KeyCode name, used by GetKeycode to tell Unity key names apart from custom input
    /// names.
    /// </summary>
    private List<string> cachedCode = new List<string>(Enum.GetNames(typeof(KeyCode)));

    private const float StandardAlphaValue = 0.9f;
    /// <summary>
    /// In Unity's KeyCode enum, JoystickButton0 is 330 and all joystick buttons follow it, while
    /// keyboard and mouse codes lie below, so a mouse click counts as keyboard input here.
    /// </summary>
    private const int joystickStartIndex = 330;                         // key code로부터 joystick button을 구분하기 위한 int 값
    /// <summary>
    /// Also the number of dictionaries created in keyCode; type 0 is keyboard, type 1 is pad.
    /// </summary>
    private const int inputTypeCount = 2;                               // 트리거류를 추가하게 되면 count를 변경해줘야함

    private bool isUsingPad = false;
    /// <summary>
    /// Starts true; UpdateActiveState writes the four basic panel alphas only when this value
    /// flips.
    /// </summary>
    private bool isVisible = true;


    public static CommandOverlay Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;

        // The dictionaries must exist before CachedKeyCode adds entries to them further down.
        for(int i = 0; i < inputTypeCount; i++)
            keyCode.Add(new Dictionary<ArchActionCode, string>());

        panelList.Add("OverlayBasicUIPanel", AcGameObject.FindComponent<UIPanel>(transform, "OverlayBasicUIPanel"));
        panelList.Add("OverlayBasicInnerUIPanel", AcGameObject.FindComponent<UIPanel>(transform, "OverlayBasicInnerUIPanel"));
        panelList.Add("OverlayTopPanel", AcGameObject.FindComponent<UIPanel>(transform, "OverlayTopPanel"));
        panelList.Add("OverlayCastingPanel", AcGameObject.FindComponent<UIPanel>(transform, "OverlayCastingPanel"));
        panelList.Add("OverlayResultPanel", AcGameObject.FindComponent<UIPanel>(transform, "OverlayResultPanel"));
        panelList.Add("OverlayWinLosePanel", AcGameObject.FindComponent<UIPanel>(transform, "OverlayWinLosePanel"));
        panelList.Add("OverlayPopupPanel", AcGameObject.FindComponent<UIPanel>(transform, "OverlayPopupPanel"));

        labelList.Add("map", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicUIPanel/FieldCommand/map"));
        labelList.Add("rest", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicUIPanel/FieldCommand/rest"));
        labelList.Add("stance", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicUIPanel/FieldCommand/stance"));
        labelList.Add("potential", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicUIPanel/FieldCommand/potential"));
        labelList.Add("memoryList", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicUIPanel/memoryList"));
        labelList.Add("aliveList", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicUIPanel/aliveList"));
        labelList.Add("skill", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicUIPanel/FieldCommand/skill"));
        labelList.Add("navigation", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicUIPanel/FieldCommand/navigation"));

        labelList.Add("charInfo_close", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupCharInfo/Label_00"));
        labelList.Add("charInfo_select_giveup", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupCharInfo/Label_01"));

        labelList.Add("skillCasting", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupSkillCasting/Label_00"));
        labelList.Add("casting", AcGameObject.FindComponent<UILabel>(transform, "OverlayCastingPanel/popupCasting/Label_00"));

        labelList.Add("remember_1", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupRemeber/Label_00"));
        labelList.Add("remember_2", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupRemeber/Label_01"));
        labelList.Add("remember_3", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupRemeber/Label_02"));
        labelList.Add("remember_4", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupRemeber/Label_03"));

        labelList.Add("rest_sleep", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupRest/Label_00"));
        labelList.Add("rest_recovery", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupRest/Label_01"));
        labelList.Add("rest_firstAid", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupRest/Label_02"));
        labelList.Add("rest_close", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupRest/Label_03"));

        labelList.Add("item_1", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupItem/Multi/Label_00"));
        labelList.Add("item_2", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupItem/Multi/Label_01"));
        labelList.Add("item_3", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupItem/Multi/Label_02"));
        labelList.Add("item_use", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupItem/Single/Label_00"));
        labelList.Add("item_make", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupItem/Single/Label_01"));
        labelList.Add("item_abandon", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupItem/Single/Label_02"));
        labelList.Add("item_share", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupItem/Single/Label_03"));
        labelList.Add("item_close", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupItem/Remember"));

        labelList.Add("battle_combat_attack", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupCombat/Label_00"));
        labelList.Add("battle_attack", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupCombat/Label_01"));
        labelList.Add("battle_runaway", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupCombat/Label_02"));

		labelList.Add("character_unequip", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupCharItem/Label_00"));
		labelList.Add("character_make", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupCharItem/Label_01"));
		labelList.Add("character_close", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupCharItem/Label_02"));

        labelList.Add("makeitem_confirm", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupMakeItem/Label_00"));
        labelList.Add("makeitem_close", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupMakeItem/Label_01"));
        labelList.Add("makeitem_back", AcGameObject.FindComponent<UILabel>(transform, "OverlayTopPanel/popupMakeItem/Label_02"));

        labelList.Add("inven_frame", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicInnerUIPanel/SmartCommand/InvenFrame/Panel/Label"));
        labelList.Add("inven_up", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicInnerUIPanel/SmartCommand/InvenCommand/Label_01"));
        labelList.Add("inven_down", AcGameObject.FindComponent<UILabel>(transform, "OverlayBasicInnerUIPanel/SmartCommand/InvenCommand/Label_02"));

        labelList.Add("popup_close", AcGameObject.FindComponent<UILabel>(transform, "OverlayPopupPanel/popupBasic/Label_00"));
        labelList.Add("popup_confirm", AcGameObject.FindComponent<UILabel>(transform, "OverlayPopupPanel/popupBasic/Label_01"));

        labelList.Add("result_view", AcGameObject.FindComponent<UILabel>(transform, "OverlayResultPanel/popupResult/Label_00"));
        labelList.Add("result_confirm", AcGameObject.FindComponent<UILabel>(transform, "OverlayResultPanel/popupResult/Label_01"));
        labelList.Add("result_win", AcGameObject.FindComponent<UILabel>(transform, "OverlayWinLosePanel/popupWinLose/Label_00"));
        labelList.Add("result_lose", AcGameObject.FindComponent<UILabel>(transform, "OverlayWinLosePanel/popupWinLose/Label_01"));

        popupMutiItem = transform.Find("OverlayTopPanel/popupItem/Multi").gameObject;
        popupSingleItem = transform.Find("OverlayTopPanel/popupItem/Single").gameObject;
        popupCharItem = transform.Find("OverlayTopPanel/popupCharItem").gameObject;

        fieldCommand = transform.Find("OverlayBasicUIPanel/FieldCommand").gameObject;
        // The active state of this frame on the item popup panel decides whether SelectInputType
        // shows the multi or the single item popup.
        itemFrameBasic = Ingame_Panel<Ingame_ItemPopup>.inst.transform.Find("ItemFrameBasic").gameObject;

        popupCasting = transform.Find("OverlayCastingPanel/popupCasting").gameObject;

        smartCommand = transform.Find("OverlayBasicInnerUIPanel/SmartCommand").gameObject;
		popup        = PopUpControl.inst.gameObject;

        panelPopup = PopUpControl.inst.GetComponent<UIPanel>();
        invenFrame = smartCommand.transform.Find("InvenFrame").transform;

        popupList.Add(IngameState.REMAMBER_BOX, transform.Find("OverlayTopPanel/popupRemeber").gameObject);
        popupList.Add(IngameState.MAKE_ITEM, transform.Find("OverlayTopPanel/popupMakeItem").gameObject);
        popupList.Add(IngameState.ITEMPOPUP, transform.Find("OverlayTopPanel/popupItem").gameObject);
        popupList.Add(IngameState.REST, transform.Find("OverlayTopPanel/popupRest").gameObject);
        popupList.Add(IngameState.BATTLE, transform.Find("OverlayTopPanel/popupCombat").gameObject);
        popupList.Add(IngameState.CHARACTER, transform.Find("OverlayTopPanel/popupCharInfo").gameObject);
        popupList.Add(IngameState.CASTRING, transform.Find("OverlayTopPanel/popupSkillCasting").gameObject);
        popupList.Add(IngameState.GAME_OVER, transform.Find("OverlayWinLosePanel/popupWinLose").gameObject);
        popupList.Add(IngameState.RESULT, transform.Find("OverlayResultPanel/popupResult").gameObject);

        // Starts in pad mode when Unity reports at least one joystick name.
        isUsingPad = Input.GetJoystickNames().Length == 0 ? false : true;
        // CachedColor and CachedKeyCode must run before Apply, which reads keyCode[type][action]
        // and cachedColor["Default"].
        CachedColor();
        CachedKeyCode();
        smartCommand.SetActive(isUsingPad);
        Apply(isUsingPad);

        // The user's overlay option only switches the basic, inner and top panels; result,
        // win/lose, casting and popup panels stay active.
        var overlayOption = AcSingleton<AcUserConfig>.Instance.GetOverlayOption();
        SetOverlay(overlayOption);
    }

    void Start()
    {
        // Reparenting happens after Awake has found every child by path under this transform; the
        // stored references keep pointing at the moved objects.
        SetParent();
    }

    void Update()
    {
        // 키입력이 들어왔을 때에만 체크
        if (Input.anyKeyDown)
        {
            SetCommandType();
        }
        // Visibility is synced every frame, whether or not a key was pressed.
        UpdateActiveState();
    }

    private void UpdateActiveState()
    {
        // OverlayPopupPanel follows the shared popup's own fade while it is shown and is fully
        // transparent otherwise.
        if (popup.activeSelf == true)
        {
            GetPanel("OverlayPopupPanel").alpha = panelPopup.alpha;
        }
        else
        {
            GetPanel("OverlayPopupPanel").alpha = 0f;
        }

        // Counts as visible only at full alpha, e.g. a basic panel fading at 0.99 already hides
        // the overlay.
        bool newState = Ingame_Panel<Ingame_Basic>.inst.GetComponent<UIPanel>().alpha >= 1f ? true : false;
        // Alphas change only on a flip, so a panel alpha zeroed elsewhere (as SelectInputType does
        // for GAME_OVER and RESULT) stays zero until the basic panel crosses the threshold again.
        if (isVisible != newState)
        {
            isVisible = newState;
            float targetAlpha = isVisible ? 1f : 0f;
            GetPanel("OverlayBasicUIPanel").alpha = targetAlpha;
            GetPanel("OverlayBasicInnerUIPanel").alpha = targetAlpha;
            GetPanel("OverlayTopPanel").alpha = targetAlpha;
            GetPanel("OverlayCastingPanel").alpha = targetAlpha;
        }
    }

    /// <summary>
    /// 전역에서 키 입력을 체크하여 커맨드의 입력방식을 바꿔줄 필요가 있을 때 이 함수가 실행되도록 세팅
    /// </summary>
    private void SetCommandType()
    {
        // Values are visited in ascending order, so in a frame where both a keyboard key and a
        // joystick button go down, joystick codes come last and the overlay ends in pad mode,
        // possibly after running Apply twice.
        foreach (KeyCode keyCode in Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(keyCode) == true)
            {
                bool isJoystck = (int)keyCode < joystickStartIndex ? false : true;
                if (isUsingPad != isJoystck)
                {
                    isUsingPad = isJoystck;
                    smartCommand.SetActive(isUsingPad);
                    // Rewrites every label's text and frame color for the newly chosen device.
                    Apply(isUsingPad);

                    if (isUsingPad == false)
                    {
                        // Leaving pad mode hides the in-game cursor.
                        Ingame_Cursor.inst.Hide();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the commands and popup that fit the given game state; BASIC and BATTLE switch the
    /// field command bar rather than just swapping popups.
    /// </summary>
    public void SelectInputType(IngameState state)
    {
        switch (state)
        {
            case IngameState.BASIC:
                // Returning to BASIC closes every registered popup and brings back the field
                // commands and memory list; SmartCommand only reappears in pad mode.
                foreach (KeyValuePair<IngameState, GameObject> item in popupList)
                    item.Value.SetActive(false);
                fieldCommand.SetActive(true);

                labelList["memoryList"].gameObject.SetActive(true);
                if(isUsingPad == true)
                    smartCommand.SetActive(true);

                break;
            case IngameState.BATTLE:
                // The combat popup is activated only in NormalAttack mode; other popups are left
                // as they are in this branch.
                if (BattleManager.Instance.GetBattleMode() == BattleMode.NormalAttack)
                    foreach (KeyValuePair<IngameState, GameObject> item in popupList)
                        if (item.Key == state)
                            item.Value.SetActive(true);
                fieldCommand.SetActive(false);
                labelList["memoryList"].gameObject.SetActive(false);
                if (isUsingPad == true)
                    smartCommand.SetActive(false);

                break;
            case IngameState.ITEMPOPUP:
                // Exactly one of the multi and single item popups is active, chosen by whether the
                // item frame is shown.
                popupMutiItem.SetActive(!itemFrameBasic.activeSelf);
                popupSingleItem.SetActive(itemFrameBasic.activeSelf);
                SetActivePopup(state);
                break;
            case IngameState.GAME_OVER:
                // Every registered panel, including the popup panel, is made transparent before
                // the state popup is activated.
                foreach (KeyValuePair<string, UIPanel> item in panelList)
                    item.Value.alpha = 0;
                SetActivePopup(state);
                break;
            case IngameState.RESULT:
                foreach (KeyValuePair<string, UIPanel> item in panelList)
                    item.Value.alpha = 0;
                SetActivePopup(state);
                break;
            default:
                SetActivePopup(state);
                break;
        }
    }

    public void SetActivePopup(IngameState state)
    {
        // A state with no entry in popupList deactivates every popup.
        foreach (KeyValuePair<IngameState, GameObject> item in popupList)
        {
            bool isActive = item.Key == state;
            item.Value.SetActive(isActive);
        }
    }

    public void CastingLabel(bool isOpen)
    {
        // The casting popup is not in popupList, so SetActivePopup never touches it.
        popupCasting.SetActive(isOpen);
    }

    /// <summary>
    /// 현재 입력매핑중인 키(플랫폼별, 전역)를 참조하여 UI에 띄울 키코드값으로 변경
    /// </summary>
    /// <param name="archActionCode"></param>
    /// <returns>UI에 띄울 keycode 문자열</returns>
    private string GetKeycode(ArchActionCode archActionCode, int inputType)
    {
        // Returns an empty string when the input manager is absent or has no input for this
        // action; Apply then hides the label's frame.
        if (!SingletonMonoBehaviour<ArchInputManager>.Instance || SingletonMonoBehaviour<ArchInputManager>.Instance.GetInput(archActionCode) == null)
            return string.Empty;
            
        List<string> input = SingletonMonoBehaviour<ArchInputManager>.Instance.GetInput(archActionCode).GetKeyCodes();
        if (input == null)
            return string.Empty;
        
        string keycode = string.Empty;
        // Each matching entry overwrites keycode, so the last match wins. Example: inputs
        // ["Alpha1", "JoystickButton0"] give "1" for type 0 and "A" for type 1.
        for (int i = 0; i < input.Count; i++)
        {
            if (cachedCode.Contains(input[i]) == true)
            {
                // Unity names are parsed back to their numeric value to sort them into keyboard
                // (below 330) and joystick (330 and up).
                int value = (int)Enum.Parse(typeof(KeyCode), input[i]);
                if (inputType == 0)
                {
                    keycode = value < joystickStartIndex ? RenameKeyCode(input[i]) : keycode;
                }
                else
                {
                    keycode = value >= joystickStartIndex ? RenameKeyCode(input[i]) : keycode;
                }
            }
            else if (inputType > 0) // custom keycode일때만 체크
            {
                // A name that is not a KeyCode is treated as a pad input and shown through the
                // fixed table in RenameCustomKeyCode, which returns empty text for actions it does
                // not list.
                keycode = RenameCustomKeyCode(archActionCode);
            }
            else
                continue;
        }  

        return keycode;
    }

    /// <summary>
    /// 키보드에서 사용하는 키코드들을 게임상에서 보여지는 값으로 바꿔줌
    /// </summary>
    /// <param name="keyCode"></param>
    /// <returns></returns>
    private string RenameKeyCode(string keyCode)
    {
        // Turns a number-row name into its digit, e.g. "Alpha3" becomes "3" by taking the sixth
        // character.
        if (keyCode.Contains("Alpha") == true)
            return keyCode.Substring(5, 1);
        else
        {
            switch(keyCode)
            {
                // Buttons 0 to 7 get face and shoulder names; their A, B, X and Y text also
                // selects the frame color in ApplyFrameColor.
                case "JoystickButton0": return "A";
                case "JoystickButton1": return "B";
                case "JoystickButton2": return "X";
                case "JoystickButton3": return "Y";
                case "JoystickButton4": return "LB";
                case "JoystickButton5": return "RB";
                case "JoystickButton6": return "Back";
                case "JoystickButton7": return "Start";
            }
        }

        // Any other name, such as "Space" or "JoystickButton8", is shown unchanged.
        return keyCode;
    }

    private string RenameCustomKeyCode(ArchActionCode archActionCode)
    {
        // Only these six actions have custom pad text; the arrows stand for directional input.
        switch(archActionCode)
        {
            case ArchActionCode.BASIC_DOWN_ITEM_SLOT:       return "LT";
            case ArchActionCode.BASIC_UP_ITEM_SLOT:         return "RT";
            case ArchActionCode.BASIC_OPEN_MINIMAP:         return "↑";
            case ArchActionCode.BASIC_OPEN_STANCE:          return "↓";
            case ArchActionCode.BASIC_OPEN_REST:            return "←";
            case ArchActionCode.BASIC_OPEN_NAVIGATION:      return "→";
        }

        return "";
    }

    /// <summary>
    /// 현재 입력매핑중인 키(플랫폼별, 전역)를 캐싱
    /// </summary>
    private void CachedKeyCode()
    {
        // Starts at 1, so enum value 0 gets no entry, and converts the index directly, which
        // covers the enum members only when their values run consecutively from 0.
        for (int i = 1; i < Enum.GetNames(typeof(ArchActionCode)).Length; i++)
        {
            ArchActionCode archActionCode = (ArchActionCode)Enum.ToObject(typeof(ArchActionCode), i);
            // Dictionary.Add throws on a repeated key, so this cache can only be built once per
            // instance, which Awake does.
            for(int x = 0; x < inputTypeCount; x++)
                keyCode[x].Add(archActionCode, GetKeycode(archActionCode, x));
        }
    }

    private void CachedColor()
    {
        // "Default" is the keyboard frame color; the other keys match the pad labels produced by
        // RenameKeyCode.
        cachedColor.Add("Default", new Color(0.41f, 0.42f, 0.42f, 1f));
        cachedColor.Add("X", new Color(0f, 0.66f, 1f, 1f));
        cachedColor.Add("B", new Color(1f, 0f, 0f, 1f));
        cachedColor.Add("A", new Color(0f, 1f, 0.33f, 1f));
        cachedColor.Add("Y", new Color(1f, 0.6f, 0f, 1f));
    }

    /// <summary>
    /// 전체 코드중 사용되는 키코드텍스트를 첨부시킴
    /// </summary>
    /// <param name="useJoystick">조이패드 사용 여부</param>
    private void Apply(bool useJoystick)
    {
        // All texts are cleared first, so any label not assigned below, such as a skill label the
        // player has no skill for, stays blank.
        ResetLabel();
        // Selects the keyCode dictionary: 0 for keyboard, 1 for pad.
        int type = useJoystick ? 1 : 0;
        ApplyDelegate callback = ApplyFrameColor;
        ApplyLabel(GetLabel("map"), type, ArchActionCode.BASIC_OPEN_MINIMAP, callback);
        ApplyLabel(GetLabel("rest"), type, ArchActionCode.BASIC_OPEN_REST, callback);
        ApplyLabel(GetLabel("stance"), type, ArchActionCode.BASIC_OPEN_STANCE, callback);
        ApplyLabel(GetLabel("memoryList"), type, ArchActionCode.BASIC_OPEN_MEMORY_BOX, callback);
        ApplyLabel(GetLabel("aliveList"), type, ArchActionCode.BASIC_OPEN_ALIVELIST, callback);
        ApplyLabel(GetLabel("navigation"), type, ArchActionCode.BASIC_OPEN_NAVIGATION, callback);

        // Only skill types the player actually has fill and activate their label; each matching
        // skill writes its label again, and continue moves on to the next skill.
        for (int i = 0; i < Ingame.inst.player.characterSkillContextList.Count; ++i)
        {
            switch (Ingame.inst.player.characterSkillContextList[i].GetActivateType())
            {
                case SkillActivateType.Field:
                    ApplyLabel(GetLabel("skill"), type, ArchActionCode.BASIC_USE_FIELD_SKILL, callback);
                    GetLabel("skill").gameObject.SetActive(true);
                    continue;
                case SkillActivateType.Combat:
                    ApplyLabel(GetLabel("battle_combat_attack"), type, ArchActionCode.BATTLE_COMBAT_ATTACK, callback);
                    GetLabel("battle_combat_attack").gameObject.SetActive(true);
                    continue;
                case SkillActivateType.Potential:
                    ApplyLabel(GetLabel("potential"), type, ArchActionCode.BASIC_USE_POTENTIAL, callback);
                    GetLabel("potential").gameObject.SetActive(true);
                    continue;
            }
        }

        ApplyLabel(GetLabel("remember_1"), type, ArchActionCode.REMEMBER_BOX_SELECT_1, callback);
        ApplyLabel(GetLabel("remember_2"), type, ArchActionCode.REMEMBER_BOX_SELECT_2, callback);
        ApplyLabel(GetLabel("remember_3"), type, ArchActionCode.REMEMBER_BOX_SELECT_3, callback);
        ApplyLabel(GetLabel("remember_4"), type, ArchActionCode.REMEMBER_BOX_SELECT_4, callback);

        ApplyLabel(GetLabel("item_1"), type, ArchActionCode.ITEM_POPUP_SELECT_1, callback);
        ApplyLabel(GetLabel("item_2"), type, ArchActionCode.ITEM_POPUP_SELECT_2, callback);
        ApplyLabel(GetLabel("item_3"), type, ArchActionCode.ITEM_POPUP_SELECT_3, callback);
        ApplyLabel(GetLabel("item_use"), type, ArchActionCode.ITEM_POPUP_USE, callback);
        ApplyLabel(GetLabel("item_make"), type, ArchActionCode.ITEM_POPUP_MAKE, callback);
        ApplyLabel(GetLabel("item_abandon"), type, ArchActionCode.ITEM_POPUP_ABANDON, callback);
        ApplyLabel(GetLabel("item_share"), type, ArchActionCode.ITEM_POPUP_SHARE, callback);
        ApplyLabel(GetLabel("item_close"), type, ArchActionCode.ITEM_POPUP_CLOSE, callback);

        ApplyLabel(GetLabel("makeitem_confirm"), type, ArchActionCode.ITEM_MAKE_CONFIRM, callback);
        ApplyLabel(GetLabel("makeitem_close"), type, ArchActionCode.ITEM_MAKE_CLOSE, callback);
        ApplyLabel(GetLabel("makeitem_back"), type, ArchActionCode.ITEM_MAKE_BACK_SELECT_GOAL, callback);

        ApplyLabel(GetLabel("rest_sleep"), type, ArchActionCode.REST_SELECT_SLEEP, callback);
        ApplyLabel(GetLabel("rest_recovery"), type, ArchActionCode.REST_SELECT_RECOVERY, callback);
        ApplyLabel(GetLabel("rest_firstAid"), type, ArchActionCode.REST_SELECT_FIRST_AID, callback);
        ApplyLabel(GetLabel("rest_close"), type, ArchActionCode.REST_CLOSE, callback);

        ApplyLabel(GetLabel("battle_attack"), type, ArchActionCode.BATTLE_ATTACK, callback);
        ApplyLabel(GetLabel("battle_runaway"), type, ArchActionCode.BATTLE_RUNAWAY, callback);

        ApplyLabel(GetLabel("character_unequip"), type, ArchActionCode.CHARACTER_UNEQUIP, callback);
        ApplyLabel(GetLabel("character_make"), type, ArchActionCode.CHARACTER_MAKE, callback);
        ApplyLabel(GetLabel("character_close"), type, ArchActionCode.CHARACTER_CLOSE, callback);

        // Both close labels show the same CHARACTER_CLOSE binding.
        ApplyLabel(GetLabel("charInfo_close"), type, ArchActionCode.CHARACTER_CLOSE, callback);
        ApplyLabel(GetLabel("charInfo_select_giveup"), type, ArchActionCode.CHARACTER_SELECT_GIVE_UP, callback);

        ApplyLabel(GetLabel("skillCasting"), type, ArchActionCode.CASTRING_CANCLE, callback);
        ApplyLabel(GetLabel("casting"), type, ArchActionCode.CASTRING_CANCLE, callback);

        ApplyLabel(GetLabel("inven_frame"), type, ArchActionCode.CURSOR_SELECT, callback);
        // Hidden right after filling; SetInvenFrameAlpha shows it once the frame is opaque enough.
        GetLabel("inven_frame").gameObject.SetActive(false);
        ApplyLabel(GetLabel("inven_up"), type, ArchActionCode.BASIC_UP_ITEM_SLOT, callback);
        ApplyLabel(GetLabel("inven_down"), type, ArchActionCode.BASIC_DOWN_ITEM_SLOT, callback);

        // The popup buttons share result bindings, so they show the same keys as the result
        // screen.
        ApplyLabel(GetLabel("popup_close"), type, ArchActionCode.RESULT_CLOSE, callback);
        ApplyLabel(GetLabel("popup_confirm"), type, ArchActionCode.RESULT_CONFIRM, callback);

        ApplyLabel(GetLabel("result_view"), type, ArchActionCode.RESULT_VIEW, callback);
        ApplyLabel(GetLabel("result_confirm"), type, ArchActionCode.RESULT_CONFIRM, callback);
        ApplyLabel(GetLabel("result_win"), type, ArchActionCode.GAMEOVER_CONFIRM, callback);
        ApplyLabel(GetLabel("result_lose"), type, ArchActionCode.GAMEOVER_CONFIRM, callback);
    }

    /// <summary>
    /// Overlay 자식 라벨에 할당
    /// </summary>
    /// <param name="label">할당할 라벨</param>
    /// <param name="type">디폴트 : 0, 조이패드 : 1</param>
    /// <param name="actionCode">라벨에 들어갈 키코드</param>
    /// <param name="callback">추가로 처리할 콜백</param>
    private void ApplyLabel(UILabel label, int type, ArchActionCode actionCode, ApplyDelegate callback = null)
    {
        // A missing label is logged and skipped, so one absent child does not stop the remaining
        // labels from being filled.
        if (label == null)
        {
            AcLogger.LogError("[CommandOverlay.ApplyLabel] label is null! actionCode : {0}", actionCode.ToString());
            return;
        }

        // Throws KeyNotFoundException for an action missing from the cache, such as enum value 0,
        // which CachedKeyCode skips.
        label.text = keyCode[type][actionCode];

        // The frame child is shown only when there is key text to show, so an unbound action
        // leaves no empty frame.
        bool isActive = label.text.Length > 0 ? true : false;
        label.transform.Find("Frame").gameObject.SetActive(isActive);

        if(callback != null)
            callback(label, type);
    } 

    private void ResetLabel()
    {
        // Only the text is cleared; frame visibility stays as it was until ApplyLabel sets it.
        foreach (KeyValuePair<string, UILabel> item in labelList)
        {
            item.Value.text = string.Empty;
        }
    }

    private void ResetLabel(UILabel label)
    {
        label.text = string.Empty;
        // Also hides the label's first child; GetChild throws if the label has no children.
        label.transform.GetChild(0).gameObject.SetActive(false);
    }

    private void ApplyFrameColor(UILabel label, int type)
    {
        if (type == 0)
        {
            // Keyboard frames always use the gray default color.
            AcGameObject.FindComponent<UISprite>(label.transform, "Frame").color = cachedColor["Default"];
        }
        else
        {
            // Pad frames are colored by their text, e.g. "B" turns the frame red; text with no
            // entry, such as "LB", leaves the current frame color unchanged.
            string colorType = label.text.ToString();
            if (cachedColor.ContainsKey(colorType))
                AcGameObject.FindComponent<UISprite>(label.transform, "Frame").color = cachedColor[colorType];
        }
    }

    public void SetInvenFramePosition(Vector3 position)
    {
        // Sets a world-space position, not a local one.
        invenFrame.position = position;
    }

    public void SetInvenFrameAlpha(float alpha)
    {
        invenFrame.GetComponent<UISprite>().alpha = alpha;

        GetLabel("inven_frame").gameObject.SetActive(true);
        // Below 0.9 the frame snaps back to the Inven_02 slot and its label hides, e.g. alpha 0.5
        // hides it while exactly 0.9 keeps it shown.
        if (alpha < StandardAlphaValue)
        {
            invenFrame.position = AcGameObject.FindComponent<Transform>(InventoryRotate.inst.transform, "InvenScroll/Inven_02").position;
            GetLabel("inven_frame").gameObject.SetActive(false);
        }
    }

    private void SetOverlay(bool value)
    {
        // Turns off the basic, inner and top panels only; the other overlay panels are not
        // affected.
        transform.Find("OverlayBasicUIPanel").gameObject.SetActive(value);
        transform.Find("OverlayBasicInnerUIPanel").gameObject.SetActive(value);
        transform.Find("OverlayTopPanel").gameObject.SetActive(value);
    }

    private void SetParent()
    {
        // SetParent keeps world scale by default, so local scale is reset to 1 to match the new
        // parent.
        popupMutiItem.transform.SetParent(Ingame_Panel<Ingame_ItemPopup>.inst.transform);
        popupMutiItem.transform.localScale = Vector3.one;

        popupSingleItem.transform.SetParent(Ingame_Panel<Ingame_ItemPopup>.inst.transform);
        popupSingleItem.transform.localScale = Vector3.one;

        // Each item label moves under item button 0 to 3 when that button exists; otherwise it
        // stays inside the single item popup.
        if (labelList.ContainsKey("item_use") == true && Ingame_Panel<Ingame_ItemPopup>.inst.GetItemButton(0) != null)
            labelList["item_use"].transform.SetParent(Ingame_Panel<Ingame_ItemPopup>.inst.GetItemButton(0).transform);
        if (labelList.ContainsKey("item_make") == true && Ingame_Panel<Ingame_ItemPopup>.inst.GetItemButton(1) != null)
            labelList["item_make"].transform.SetParent(Ingame_Panel<Ingame_ItemPopup>.inst.GetItemButton(1).transform);
        if (labelList.ContainsKey("item_abandon") == true && Ingame_Panel<Ingame_ItemPopup>.inst.GetItemButton(2) != null)
            labelList["item_abandon"].transform.SetParent(Ingame_Panel<Ingame_ItemPopup>.inst.GetItemButton(2).transform);
        if (labelList.ContainsKey("item_share") == true && Ingame_Panel<Ingame_ItemPopup>.inst.GetItemButton(3) != null)
            labelList["item_share"].transform.SetParent(Ingame_Panel<Ingame_ItemPopup>.inst.GetItemButton(3).transform);

        // Path lookups must happen before the move; afterwards this child is no longer under
        // OverlayTopPanel.
        Transform rest = transform.Find("OverlayTopPanel/popupRest");
        rest.SetParent(Ingame_Panel<Ingame_Rest>.inst.transform);
        rest.localScale = Vector3.one;

        Transform popupCharInfo = transform.Find("OverlayTopPanel/popupCharInfo");
        // The character info popup goes under the Info child of the character panel rather than
        // its root.
        popupCharInfo.SetParent(Ingame_Panel<Ingame_CharInfo>.inst.transform.Find("Info").transform);
        popupCharInfo.localScale = Vector3.one;
    }

    public bool IsUsingPad()
    {
        return isUsingPad;
    }

    public UILabel GetLabel(string key)
    {
        // Returns null for an unknown key; ApplyLabel logs and skips such a label.
        if (labelList.ContainsKey(key))
            return labelList[key];
        return null;
    }

    public UIPanel GetPanel(string key)
    {
        // Returns null for an unknown key; callers in this class only use names registered in
        // Awake.
        if (panelList.ContainsKey(key))
            return panelList[key];
        return null;
    }
}
