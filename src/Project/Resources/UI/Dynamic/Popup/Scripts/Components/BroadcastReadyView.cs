/*
 * Drives a popup that either lets a streamer create a custom game room or shows an existing room's
 * settings so a player can join it. Awake wires the four combo boxes (mode, reward, spectator,
 * private) and the reward input rows. SetRoomInformation must run before the popup opens: it fills
 * the fields from a room, or clears them, and sets the join/create flag that OnOpen reads through
 * SwitchView. setOptionList holds each box's selected index, and CheckRewardTable, CheckPrivate
 * and CheckMode re-lay out the rows from it. On confirm, EnterReadyRoom or CreateReadyRoom copies
 * the result into the broadcast, player and network singletons and moves on.
 */
using BlackSurvival.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BroadcastReadyView : BigPopUpView
{
    [Header("TitlePart")]
    public UILabel titleLabel;

    public UILabel topLabel;

    public UILabel subTitleLabel;

    public UILabel titleCountLabel;

    public UIInput titleInput;

    public UISprite titleBackground;

    [Header("MasterPart")]

    public GameObject MasterName;

    public UILabel masterNameLabel;

    public UISprite masterLeague;

    public UISprite masterLeagueCount;

    [Header("SetingPart")]
    public UILabel settingLabel;

    public ArchComboBox modeComboBox;

    public ArchComboBox rewardComboBox;

    public ArchComboBox observerComboBox;

    public ArchComboBox privateComboBox;

    public GameObject privatePassInput;

    public UISprite privateBackground;

    public UIInput passInput;

    /// <summary>
    /// Indexed by each combo box's BoxNumber when a list opens or closes. SetListEnable walks this
    /// list's count and uses the same index into closeDecoList, so closeDecoList must be at least
    /// as long.
    /// </summary>
    public List<GameObject> openDecoList = new List<GameObject>();

    public List<GameObject> closeDecoList = new List<GameObject>();

    [Header("ObserverPart")]
    public UILabel observerLable;

    public UISprite observerSelectBox;

    [Header("RewardPart")]

    public UILabel rewardLabel;

    public UISprite rewardDisablePanel;

    public UILabel totalJamLabel;

    public UILabel totalNeedGemLabel;

    public UILabel bottomLabel;

    /// <summary>
    /// Each entry must contain "Input", "Label" and "Background/InputBackground" children; Awake
    /// turns them into the four parallel lists below, which share one index per reward row.
    /// </summary>
    public List<GameObject> rewardGemList = new List<GameObject>();

    /// <summary>
    /// A row's label alpha doubles as its enabled flag: OnChangeRewardInput stops summing at the
    /// first label whose alpha equals ALPHA_HALF.
    /// </summary>
    private List<UILabel> rewardLabelList = new List<UILabel>();

    private List<UIInput> rewardInputList = new List<UIInput>();

    private List<UISprite> rewardBackgroundList = new List<UISprite>();

    private List<Collider2D> rewardColliderList = new List<Collider2D>();

    [Header("Button")]
    public ArchTweenButton confirmButton;

    public UILabel confirmLabel;

    private readonly string[] modeItemKeyList =
    {
        "BSBC_CustomGameLobby_CGCreate_Mode_Option1",
        "BSBC_CustomGameLobby_CGCreate_Mode_Option2"
    };

    private readonly string[] rewardItemKeyList =
    {
        "BSBC_CustomGameLobby_CGCreate_Prize_Option1",
        "BSBC_CustomGameLobby_CGCreate_Prize_Option2"
    };

    private readonly string[] observerItemKeyList =
    {
        "BSBC_CustomGameLobby_CGCreate_Spectator_Option1",
        "BSBC_CustomGameLobby_CGCreate_Spectator_Option2"
    };

    private readonly string[] privateItemKeyList =
{
        "BSBC_CustomGameLobby_CGCreate_Private_Option1",
        "BSBC_CustomGameLobby_CGCreate_Private_Option2"
    };

    /// <summary>
    /// Filled in mode, reward, spectator, private order.
    /// </summary>
    private List<ArchComboBox> comboBoxList = new List<ArchComboBox>();

    /// <summary>
    /// Slot 0 is mode (0 classic, 1 team), 1 is reward (1 means prizes on), 2 is spectator and 3 is
    /// private (1 means a password is needed). OnClickComboBoxItem writes a box's slot by its
    /// BoxNumber, and EnterReadyRoom casts slots 0 and 3 to RoomMode and OpenType.
    /// </summary>
    private List<int> setOptionList = new List<int>() { 0, 0, 0, 0 };

    /// <summary>
    /// Holds the title input's collider followed by one selection-box collider per combo box, so
    /// SetListEnable can lock every editable control at once.
    /// </summary>
    private List<Collider2D> comboBoxColliderList = new List<Collider2D>();

    /// <summary>
    /// Besides dimming rows, this exact value marks a reward row as disabled, so rows must be
    /// dimmed with this constant and not a similar number.
    /// </summary>
    private readonly float ALPHA_HALF = 0.5f;

    private readonly float ALPHA_FULL = 1.0f;

    /// <summary>
    /// Upper limit for a single reward row; larger input is clamped and written back.
    /// </summary>
    private readonly int MAX_REWARD = 1000;

    /// <summary>
    /// Number of reward rows opened in classic mode, so rewardGemList needs at least this many
    /// entries; team mode opens TEAM_MAX_REWARD rows.
    /// </summary>
    private readonly int CLASSIC_MAX_REWARD = 10;

    private readonly int TEAM_MAX_REWARD = 2;

    private readonly string REWARD_MAX = "1000";

    private readonly string REWARD_ZERO = "0";

    /// <summary>
    /// Text shown in closed reward rows and in the total while prizes are off.
    /// </summary>
    private readonly string REWARD_EMPTY = "-";

    private readonly string TITLE_DEFAULT_FORMAT = "BSBC_CustomGameLobby_CGCreate_Title_Guide";

    private readonly string PASS_DEFAULT_FORMAT = "BSBC_CustomGameLobby_CGCreate_Private_Password_Guide";

    private readonly Color32 COMBOBOX_DEFAULT_TEXT_COLOR = new Color32(124, 124, 124, 255);

    private BroadcastReadyRoom bindReadyRoom;

    /// <summary>
    /// True for the join view. SetRoomInformation sets it and OnClose clears it.
    /// </summary>
    private bool isRoomInformation = false;

    private Collider2D observerComboBoxCollider;

    /// <summary>
    /// Never assigned, so it stays at the float default of 0.
    /// </summary>
    private readonly float ALPHA_ZERO;

    void Awake()
    {
        // SetRoomInformation can call Awake before Unity does, and without this guard the
        // delegates, colliders and combo entries would be added a second time.
        if (rewardInputList.Count > 0)
        {
            return;
        }

        // The same order is used for the selection-box colliders added further down.
        comboBoxList.Add(modeComboBox);
        comboBoxList.Add(rewardComboBox);
        comboBoxList.Add(observerComboBox);
        comboBoxList.Add(privateComboBox);

        observerComboBoxCollider = observerSelectBox.GetComponent<BoxCollider2D>();

        // The title collider goes first, so the join view's SetListEnable(false) also makes the
        // title read-only.
        comboBoxColliderList.Add(titleInput.GetComponent<Collider2D>());

        for (int i = 0; i < rewardGemList.Count; i++)
        {
            var obj = rewardGemList[i];

            var input = AcGameObject.FindComponent<UIInput>(obj.transform, "Input");

            // Recomputes the gem total on every edit, not just on submit.
            input.onChange.Add(new EventDelegate(this.OnChangeRewardInput));
            input.onSubmit.Add(new EventDelegate(this.OnSumbitRewardInput));
            rewardInputList.Add(input);
            rewardColliderList.Add(input.GetComponent<Collider2D>());

            var label = AcGameObject.FindComponent<UILabel>(obj.transform, "Label");
            rewardLabelList.Add(label);

            var sprite = AcGameObject.FindComponent<UISprite>(obj.transform, "Background/InputBackground");
            rewardBackgroundList.Add(sprite);
        }

        passInput.defaultText = LocalizationDB.Dynamic(PASS_DEFAULT_FORMAT);
        passInput.onChange.Add(new EventDelegate(this.OnChangePassInput));

        comboBoxList.ForEach(x => comboBoxColliderList.Add(AcGameObject.FindComponent<Collider2D>(x.transform, "SeletedBox")));

        // Each callback stores the new index first, because CheckRewardTable and CheckMode read
        // setOptionList. A mode change can switch between 10 and 2 reward rows and lock the
        // spectator box.
        SetComboBox(modeComboBox, modeItemKeyList, () =>
        {
            OnClickComboBoxItem(modeComboBox);
            CheckRewardTable();
            CheckMode();
        });

        SetComboBox(rewardComboBox, rewardItemKeyList, () =>
        {
            OnClickComboBoxItem(rewardComboBox);
            CheckRewardTable();
        });

        SetComboBox(observerComboBox, observerItemKeyList, () =>
        {
            OnClickComboBoxItem(observerComboBox);
        });

        SetComboBox(privateComboBox, privateItemKeyList, () =>
        {
            OnClickComboBoxItem(privateComboBox);
            CheckPrivate();
        });
    }

    /// <summary>
    /// No data has to be fetched, so success is reported at once.
    /// </summary>
    public override void RequestData(Action<bool> responsedCallback)
    {
        responsedCallback(true);
    }

    private void InitInformation(BroadcastReadyRoom room = null)
    {
        // Resets every box before a room's values, if any, are applied.
        comboBoxList.ForEach(x => x.SelectItem(0));

        if (room != null)
        {
            // Records the room as the one being joined; EnterReadyRoom later checks that its key
            // still matches this one.
            AcSingleton<AcBroadcastManager>.Instance.p_bindJoinReadyRoom = room;
            passInput.value = string.Empty;
            titleInput.value = room.title;
            masterNameLabel.text = room.hostUserNick;
            // The league comes from the host's points and sets both the league icon and its level
            // mark.
            var league = (League)GameDB.league.GetLeagueByPoint(room.leaguePoint);
            masterLeague.spriteName = league.GetIconName();
            masterLeagueCount.gameObject.SetActive(true);
            masterLeagueCount.spriteName = GameDB.league.GetLevelMarkSprite(league);
            modeComboBox.SelectItem(room.playMode.ConvertPlayMode());
            // The option slot is copied from the box so both agree, whatever SelectItem itself
            // does.
            setOptionList[0] = modeComboBox.SelectedItemIndex;
            observerComboBox.SelectItem(room.hostObserver.ConvertObserver());
            setOptionList[2] = observerComboBox.SelectedItemIndex;

            // A room counts as private when it has any password that is not blank or whitespace.
            if (string.IsNullOrWhiteSpace(room.password))
            {
                setOptionList[3] = 0;
            }
            else
            {
                setOptionList[3] = 1;
            }
            privateComboBox.SelectItem(setOptionList[3]);

            // Prize amounts are loaded only when the room has prizes enabled; otherwise the reward
            // slot stays 0 and the rows are closed later.
            if (room.enablePrize)
            {
                setOptionList[1] = 1;
                SetRewardList(room.prizeMap);
            }
            else
            {
                setOptionList[1] = 0;
            }
            rewardComboBox.SelectItem(setOptionList[1]);
            bindReadyRoom = room;
            // Returning here skips the clearing below, which only the create path uses.
            return;
        }

        titleInput.value = string.Empty;
        masterNameLabel.text = string.Empty;
        rewardInputList.ForEach(x => x.value = string.Empty);
        passInput.value = string.Empty;
        totalNeedGemLabel.text = REWARD_EMPTY;

        comboBoxList.ForEach(x => x.SelectItem(0));
        for (int i = 0; i < setOptionList.Count; i++)
        {
            setOptionList[i] = 0;
        }
        // With no argument this only logs and returns; the reward inputs were already emptied
        // above.
        SetRewardList();

        bindReadyRoom = null;
    }

    public void SetRoomInformation(BroadcastReadyRoom room = null, bool isRoomInformation = false)
    {
        // An empty input list means Awake's setup has not run yet, and InitInformation needs those
        // inputs.
        if (rewardInputList == null || rewardInputList.Count <= 0)
        {
            Awake();
        }
        this.isRoomInformation = isRoomInformation;
        InitInformation(room);
    }

    protected override void OnOpen()
    {
        // Clears the broadcast manager's in-progress flag each time the popup opens.
        AcSingleton<AcBroadcastManager>.Instance.IsReadyRoomProgress = false;

        SwitchView();
    }

    /// <summary>
    /// Resets the private slot and the view flag, so the next open defaults to the create view
    /// unless SetRoomInformation is called again.
    /// </summary>
    protected override void OnClose()
    {
        setOptionList[3] = 0;
        isRoomInformation = false;
    }

    private void SwitchView()
    {
        // Join view: read-only, with the host's name shown and the title centred.
        if (isRoomInformation == true)
        {
            titleLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGJoin_Head");
            topLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGJoin_Info");
            confirmLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Join");

            rewardLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGJoin_Price");
            totalJamLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGJoin_Price_Board_Total");
            bottomLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Pricing_Warning");

            titleInput.label.alignment = NGUIText.Alignment.Center;
            // Mirrors the left inset on the right so the centred title is symmetric; for example a
            // left anchor of 20 gives a right anchor of -20.
            titleInput.label.rightAnchor.absolute = -titleInput.label.leftAnchor.absolute;
            titleBackground.leftAnchor.absolute = 150;
            subTitleLabel.alpha = ALPHA_FULL;
            titleCountLabel.alpha = ALPHA_ZERO;
            settingLabel.alpha = ALPHA_ZERO;

            MasterName.SetActive(true);

            SetListEnable(false);
        }
        else
        {
            // The create view starts with the first option in every box.
            comboBoxList.ForEach(x => x.SelectItem(0));

            titleLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Head");
            topLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Title");
            confirmLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Createbtn");

            rewardLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Pricing");
            totalJamLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_RequiredGem");
            bottomLabel.text = LocalizationDB.Dynamic("BSBC_CustomGameLobby_CGCreate_Prize_guide");

            titleInput.label.alignment = NGUIText.Alignment.Left;
            titleInput.label.rightAnchor.absolute = -110;
            titleBackground.leftAnchor.absolute = 30;
            subTitleLabel.alpha = ALPHA_ZERO;
            titleCountLabel.alpha = ALPHA_FULL;
            settingLabel.alpha = ALPHA_FULL;

            MasterName.SetActive(false);

            // This turns both decoration lists on; the two lines after it leave only the
            // closed-state ones visible.
            SetListEnable(true);

            closeDecoList.ForEach(x => x.SetActive(true));
            openDecoList.ForEach(x => x.SetActive(false));
        }
        // Both run for either view, so the password row and the reward rows always match
        // setOptionList.
        CheckPrivate();
        CheckRewardTable();
    }

    private void SetListEnable(bool isEnabled)
    {
        for (int i = 0; i < openDecoList.Count; i++)
        {
            openDecoList[i].SetActive(isEnabled);
            closeDecoList[i].SetActive(isEnabled);
        }

        for (int i = 0; i < comboBoxColliderList.Count; i++)
        {
            comboBoxColliderList[i].enabled = isEnabled;
        }

        for (int i = 0; i < rewardColliderList.Count; i++)
        {
            rewardColliderList[i].enabled = isEnabled;
        }
    }

    private void CheckPrivate()
    {
        // A private room moves the background's bottom from -55 to -100, making room for the
        // password field.
        if (setOptionList[3] == 1)
        {
            privateBackground.bottomAnchor.absolute = -100;
            privatePassInput.SetActive(true);
        }
        else
        {
            privateBackground.bottomAnchor.absolute = -55;
            privatePassInput.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the first itemCount reward rows and closes the rest. Prizes on gives 10 rows in
    /// classic or 2 in team, and prizes off gives 0. For example, prizes on in team mode opens rows
    /// 0 and 1, and every later row is emptied, shows "-" and is dimmed.
    /// </summary>
    private void CheckRewardTable()
    {
        int itemCount = 0;
        if (setOptionList[1] == 1)
        {
            rewardDisablePanel.alpha = ALPHA_ZERO;
            totalJamLabel.alpha = ALPHA_FULL;
            totalNeedGemLabel.alpha = ALPHA_FULL;

            switch (setOptionList[0])
            {
                case 0: itemCount = CLASSIC_MAX_REWARD; break;
                case 1: itemCount = TEAM_MAX_REWARD; break;
            }
        }
        else
        {
            itemCount = 0;
            rewardDisablePanel.alpha = ALPHA_HALF;
            totalJamLabel.alpha = ALPHA_HALF;
            totalNeedGemLabel.alpha = ALPHA_HALF;
            totalNeedGemLabel.text = REWARD_EMPTY;
            // With prizes off every row is dimmed and its collider turned off before the shared
            // clean-up below.
            for (int i = 0; i < rewardGemList.Count; i++)
            {
                rewardLabelList[i].alpha = ALPHA_HALF;
                rewardInputList[i].label.alpha = ALPHA_HALF;
                rewardColliderList[i].enabled = false;
            }
        }

        for (int i = 0; i < itemCount; i++)
        {
            rewardLabelList[i].alpha = ALPHA_FULL;
            rewardInputList[i].label.alpha = ALPHA_FULL;
            rewardBackgroundList[i].alpha = 0.8f;
            // A row that was closed before and still shows "-" starts at "0" once it is opened.
            if (rewardInputList[i].label.text.Equals(REWARD_EMPTY))
            {
                rewardInputList[i].label.text = REWARD_ZERO;
            }

            // In the join view open rows still only show amounts and can't be edited.
            if (isRoomInformation)
            {
                rewardColliderList[i].enabled = false;
            }
            else
            {
                rewardColliderList[i].enabled = true;
            }
        }

        for (int i = itemCount; i < rewardGemList.Count; i++)
        {
            rewardLabelList[i].alpha = ALPHA_HALF;
            rewardInputList[i].value = string.Empty;
            rewardInputList[i].label.text = REWARD_EMPTY;
            rewardInputList[i].label.alpha = ALPHA_HALF;
            rewardBackgroundList[i].alpha = ALPHA_HALF;
            if (rewardInputList[i].enabled)
            {
                rewardColliderList[i].enabled = false;
            }
        }

        // Recomputes the total after the row changes, because closed rows have just lost their
        // values.
        OnChangeRewardInput();
    }

    private void CheckMode()
    {
        // Team mode forces the first spectator option and locks the box; classic unlocks it but
        // leaves the current choice.
        if (setOptionList[0] == 1)
        {
            observerLable.alpha = ALPHA_HALF;
            observerSelectBox.alpha = ALPHA_HALF;
            observerComboBoxCollider.enabled = false;
            setOptionList[2] = 0;
            observerComboBox.SelectItem(0);
        }
        else
        {
            observerLable.alpha = ALPHA_FULL;
            observerSelectBox.alpha = ALPHA_FULL;
            observerComboBoxCollider.enabled = true;
        }
    }

    private void SetComboBox(ArchComboBox box, string[] itemList, Action callback = null)
    {
        box.Init();
        box.SetMaxRow(4);
        box.SetFontSize(20);
        box.SetFontColor(COMBOBOX_DEFAULT_TEXT_COLOR);
        // Opening a box hides the others and swaps its decoration; closing swaps the decoration
        // back.
        box.SetSubEvent(() => OpenComboBox(box), () => CloseComboBox(box));

        for (int i = 0; i < itemList.Length; i++)
        {
            // Every item runs the same callback, which reads the box's selected index and not the
            // item that was clicked.
            box.tool.AddItem(LocalizationDB.Dynamic(itemList[i]), () =>
            {
                callback?.Invoke();
            }, NGUIText.Alignment.Center);
        }
    }

    private void OpenComboBox(ArchComboBox box)
    {
        // Hides every box first so that only one list is open at a time.
        comboBoxList.ForEach(x => x.Hide());
        closeDecoList[box.BoxNumber].SetActive(false);
        openDecoList[box.BoxNumber].SetActive(true);
    }

    private void CloseComboBox(ArchComboBox box)
    {
        closeDecoList[box.BoxNumber].SetActive(true);
        openDecoList[box.BoxNumber].SetActive(false);
    }

    /// <summary>
    /// Reads the map by consecutive keys 0 to Count-1 and fills row i from key i; for example
    /// {0:100, 1:50} puts "100" and "50" into the first two rows.
    /// </summary>
    private void SetRewardList(Dictionary<int, int> rewardList = null)
    {
        if (rewardList == null || rewardList.Count <= 0)
        {
            AcLogger.Log("[BroadcastReadyView.SetRewardList] rewardList is Null or Count 0");
            return;
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            rewardInputList[i].value = rewardList[i].ToString();
        }
    }

    /// <summary>
    /// Returns null only when no reward inputs exist. With prizes off every row maps to 0. With
    /// prizes on, rows are read until the first one whose collider is off, and blank rows count as
    /// 0; for example team rows "30" and "" give {0:30, 1:0}.
    /// </summary>
    private Dictionary<int, int> MakeRewardList()
    {
        if (rewardInputList == null || rewardInputList.Count <= 0)
        {
            AcLogger.LogError("[BroadcastReadyView.MakeRewardList] rewardInputList is Empty");
            return null;
        }

        var rewardList = new Dictionary<int, int>();

        if (setOptionList[1] == 0)
        {
            for (int i = 0; i < rewardInputList.Count; i++)
            {
                rewardList.Add(i, 0);
            }
            return rewardList;
        }

        for (int i = 0; i < rewardInputList.Count; i++)
        {
            if (!rewardColliderList[i].enabled)
            {
                break;
            }

            int reward;
            if (string.IsNullOrWhiteSpace(rewardInputList[i].value))
            {
                reward = int.Parse(REWARD_ZERO);
            }
            else
            {
                reward = int.Parse(rewardInputList[i].value);
            }

            rewardList.Add(i, reward);
        }

        return rewardList;
    }

    private void OnClickComboBoxItem(ArchComboBox selectComboBox)
    {
        // Assumes each box's BoxNumber matches its slot in setOptionList (0 to 3).
        setOptionList[selectComboBox.BoxNumber] = selectComboBox.SelectedItemIndex;
    }

    /// <summary>
    /// Sums the open rows from the top, skips blank ones, resets any value containing "-" to "0",
    /// and clamps values above MAX_REWARD and writes them back. For example "1500" and "200" become
    /// "1000" and "200", for a total of 1200.
    /// </summary>
    private void OnChangeRewardInput()
    {
        var totalNeedGem = 0;

        for (int i = 0; i < rewardInputList.Count; i++)
        {
            if (rewardLabelList[i].alpha == ALPHA_HALF)
            {
                break;
            }

            if (string.IsNullOrWhiteSpace(rewardInputList[i].value))
            {
                continue;
            }
            if (rewardInputList[i].value.Contains("-"))
            {
                rewardInputList[i].value = REWARD_ZERO;
            }

            int reward = Int32.Parse(rewardInputList[i].value);
            if (reward > MAX_REWARD)
            {
                rewardInputList[i].value = MAX_REWARD.ToString();
                reward = MAX_REWARD;
            }
            totalNeedGem += reward;
        }

        // With prizes off the total is left at the "-" set by CheckRewardTable.
        if (setOptionList[1] == 1)
        {
            totalNeedGemLabel.text = totalNeedGem.ToString();
        }
    }

    private void OnChangePassInput()
    {
        // Any "-" clears the whole password rather than just removing the character.
        if (passInput.value.Contains("-"))
        {
            passInput.value = string.Empty;
        }
    }

    private void OnSumbitRewardInput()
    {
        OnChangeRewardInput();
    }

    public void OnClickConfirmButton()
    {
        if (isRoomInformation)
        {
            EnterReadyRoom();
        }
        else
        {
            CreateReadyRoom();
        }
    }

    /// <summary>
    /// Needs bindReadyRoom, which only InitInformation sets when it is given a room.
    /// </summary>
    private void EnterReadyRoom()
    {
        if (string.IsNullOrWhiteSpace(bindReadyRoom.roomKey))
        {
            AcLogger.LogError("[BroadcastReadyView.OnClickConfirmButton] Room Key is Null");
            return;
        }

        var privateType = (OpenType)setOptionList[3];

        if (privateType == OpenType.Private)
        {
            // For a private room the typed password must exactly match the room's password;
            // otherwise a message box is shown and nothing changes.
            if (string.IsNullOrWhiteSpace(passInput.value) ||
                string.Equals(passInput.value, bindReadyRoom.password) == false)
            {
                AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_CustomGameLobby_CGJoin_Popup_Wrong_Password", AcE_MESSAGE_BOX_TYPE.OK);
                return;
            }
        }

        // Stops if the manager's joined room has changed since InitInformation recorded it.
        if (AcSingleton<AcBroadcastManager>.Instance.p_bindJoinReadyRoom.roomKey != bindReadyRoom.roomKey)
        {
            AcLogger.LogError("[BroadcastReadyView.OnClickConfirmButton] RoomKey Not Equals");
            return;
        }

        AcSingleton<AcBroadcastManager>.Instance.p_enterReadyRoom = true;
        AcSingleton<AcNetworkManager>.Instance.secretRoomKey = bindReadyRoom.roomKey;

        // Classic maps to HIDDEN and team maps to TEAM_PRIVATE; any other slot value leaves the
        // play mode unchanged.
        switch ((RoomMode)setOptionList[0])
        {
            case RoomMode.Classic:
                AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = PlayMode.HIDDEN;
                break;
            case RoomMode.Team:
                AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = PlayMode.TEAM_PRIVATE;
                break;
        }
        AcSingleton<AcPlayerInfo>.Instance.p_Invited = true;
        AcSingleton<AcBroadcastManager>.Instance.p_bindJoinReadyRoom = bindReadyRoom;
        // The typed password is passed on for the join, and the popup then switches to the
        // matching view.
        AcSingleton<AcBroadcastManager>.Instance.p_joinRoomPass = passInput.value;

        Lobby_Panel<BigPopupControl>.inst.close();
        Lobby_Panel<BigPopupControl>.inst.open(BigPopupCategory.MatchingReadyView);
    }

    private void CreateReadyRoom()
    {
        // Only streamers may create rooms; other users get a log entry and nothing happens.
        if (!AcSingleton<AcBroadcastManager>.Instance.IsStreamer)
        {
            AcLogger.LogError("[BroadcastReadyView.OnClickConfirmButton] User is Not Streamer");
            return;
        }

        var inputTitle = titleInput.value;
        // Spectator and mode values are read straight from the boxes, not from setOptionList.
        var observer = observerComboBox.SelectedItemIndex.ConvertObserver();
        var playMode = modeComboBox.SelectedItemIndex.ConvertPlayMode();

        if (setOptionList[3] == 1 && string.IsNullOrEmpty(passInput.value))
        {
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_CustomGameLobby_CGCreate_Private_Password_Guide", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        // An empty title is rejected with the same message as a title that fails the swear-word
        // check.
        if (SingletonMonoBehaviour<SwearWordManager>.Instance.IsSwearWordChat(inputTitle) || inputTitle.Equals(string.Empty))
        {
            AcLogger.Log("[BroadcastReadyView.OnClickConfirmButton] inputTitle Swear Word Catch");
            AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("BSBC_CustomGameLobby_CGCreate_Popup_Rejected_Title", AcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        var rewardList = MakeRewardList();

        if (rewardList == null)
        {
            AcLogger.LogError("[BroadcastReadyView.OnClickConfirmButton] rewardList is Null");
            return;
        }

        // The tuple holds title, password (sent only when private), spectator, play mode, reward
        // map and whether prizes are on.
        AcSingleton<AcBroadcastManager>.Instance.SetReadyRoomInfo((inputTitle, setOptionList[3] == 1 ? passInput.value : string.Empty, observer, playMode, rewardList, setOptionList[1] == 1));
        AcSingleton<AcPlayerInfo>.Instance.p_PlayMode = playMode;
        // Clears any room key left over from joining, because this path creates a new room.
        AcSingleton<AcNetworkManager>.Instance.secretRoomKey = string.Empty;

        // With the second spectator option the room is requested through the broadcast manager;
        // otherwise the popup moves straight to the matching view.
        if(setOptionList[2] == 1)
        {
            AcSingleton<AcBroadcastManager>.Instance.RequestCreateReadyRoom();
        }
        else
        {
            Lobby_Panel<BigPopupControl>.inst.close();
            Lobby_Panel<BigPopupControl>.inst.open(BigPopupCategory.MatchingReadyView);
        }
    }
}
