/*
 * Runs the team room panel of the game ready screen, showing the room code, a chat box and the
 * other members of a private room. UpdateData reads the room key and member list from
 * AcNetworkManager, sets the owner flag, refreshes the parent screen's buttons and fills the two
 * member slots. MatchingStart begins team matching through MatchingSocket once a room key and a
 * socket exist. The close button asks for confirmation with a host or guest message, then marks
 * the exit and cancels any pending match.
 */
using System.Linq;
using UnityEngine;

public class AcUIL_GameReadyPart_TeamRoom : AcUIPart
{
    private UILabel _roomCodeLabel = null;
    private AcUIL_Chat_Matching _chat = null;

    /// <summary>
    /// Slots for the other room members, filled in list order by UpdateData.
    /// </summary>
    private AcUIL_GameReady_TeamRoom_Player_Item[] _playerItems = new AcUIL_GameReady_TeamRoom_Player_Item[2];

    public AcUIL_Chat_Matching p_chat { get { return _chat; } }
    /// <summary>
    /// When set, _ChangePart starts matching right away and MatchingStart skips the solo prompt;
    /// _ClosePart clears it.
    /// </summary>
    public bool p_isImmediatelyStart { get; set; } = false;
    public bool p_isOwner { get; set; } = false;
    /// <summary>
    /// Set when the user confirms leaving, and reset each time the part is shown.
    /// </summary>
    public bool p_isExit { get; set; } = false;

    void Awake()
    {
        AcUIButton.EventClick(gameObject, "Btn_Close", OnClick_Btn_Close, AcE_SOUND_FX_TYPE.UI_BTN);

        AcGameObject.FindComponent<UILabel>(gameObject, "Label_RoomCode", ref _roomCodeLabel);

        AcGameObject.FindComponent<AcUIL_Chat_Matching>(gameObject, "Chat", ref _chat);
        // The chat component is initialized as soon as it is found, before the part is first
        // shown.
        _chat.Init();

        AcGameObject.FindComponent<AcUIL_GameReady_TeamRoom_Player_Item>(gameObject, "User_01", ref _playerItems[0]);
        AcGameObject.FindComponent<AcUIL_GameReady_TeamRoom_Player_Item>(gameObject, "User_02", ref _playerItems[1]);
    }

    public override void _ChangePart()
    {
        p_isExit = false;
        if (p_isImmediatelyStart)
        {
            MatchingStart();
        }

        // The game ready screen's tab objects are hidden while the room panel is open.
        AcSingleton<AcUIManager>.Instance.p_gameReadyUI.ActiveTabObj(false);
    }

    public override void _ClosePart()
    {
        p_isImmediatelyStart = false;
        p_isOwner = false;
    }

    public override bool _OnBack()
    {
        OnClick_Btn_Close();
        return true;
    }

    public void UpdateData()
    {
        _roomCodeLabel.text = LocalizationDB.StringFormat("방 코드 : {0}", AcSingleton<AcNetworkManager>.Instance.secretRoomKey);

        var userInfo = AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Find(x => x.userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
        // The owner flag is true only when the local user is in the list and marked as host; a
        // missing entry counts as not owner.
        if (userInfo != null && userInfo.isHost)
        {
            p_isOwner = userInfo.isHost;
        }
        else
        {
            p_isOwner = false;
        }
        AcSingleton<AcUIManager>.Instance.p_gameReadyUI.UpdateButton();
        
        // Only members other than the local user fill the slots: with three members including self
        // both slots are filled; with two, slot 0 gets the other member and slot 1 is cleared with
        // null; members past the second are not shown.
        var usrList = AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList
            .Where(x => x.userNum != AcSingleton<AcPlayerInfo>.Instance.p_user.userNum)
            .ToList();
        for (int i = 0; i < _playerItems.Length; i++)
        {
            if (i < usrList.Count)
            {
                _playerItems[i].SetData(usrList[i]);
            }
            else
            {
                _playerItems[i].SetData(null);
            }
        }
    }

    private bool IsAvailableStart()
    {
        // Matching needs a non-empty room key and an existing MatchingSocket instance; otherwise
        // MatchingStart does nothing.
        if (string.IsNullOrEmpty(AcSingleton<AcNetworkManager>.Instance.secretRoomKey) || AcSingleton<AcNetworkManager>.Instance.secretRoomKey.Length < 1)
        {
            return false;
        }
        if (MatchingSocket.inst == null)
        {
            return false;
        }

        return true;
    }

    public void MatchingStart()
    {
        if (IsAvailableStart())
        {
            if (p_isImmediatelyStart)
            {
                MatchingSocket.inst.StartTeamMatching(AcSingleton<AcNetworkManager>.Instance.secretRoomKey);
            }
            else
            {
                // With one entry in the member list a yes/no prompt appears first, and matching
                // starts only if the answer is YES.
                if (AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Count == 1)
                {
                    AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessageFromGameText("LOBBY_START_READY_TEAM_SP_03", AcE_MESSAGE_BOX_TYPE.YES_NO, (type) =>
                    {
                        if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.YES)
                        {
                            MatchingSocket.inst.StartTeamMatching(AcSingleton<AcNetworkManager>.Instance.secretRoomKey);
                        }
                    });
                }
                else
                {
                    MatchingSocket.inst.StartTeamMatching(AcSingleton<AcNetworkManager>.Instance.secretRoomKey);
                }
            }
        }
    }

    private void OnClick_Btn_Close()
    {
        // If the local user is not in the member list, the close button does nothing.
        var userInfo = AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Find(x => x.userNum == AcSingleton<AcPlayerInfo>.Instance.p_user.userNum);
        if (userInfo == null)
            return;

        // The host and a guest get different confirmation titles.
        var titleLocalTag = userInfo.isHost ? "SB_FM_022" : "SB_FM_021";

        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic(titleLocalTag), LocalizationDB.Dynamic("나가기"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) =>
        {
            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
            {
                p_isExit = true;
                // p_isExit is set first, and a match is cancelled only if the matching UI reports
                // it is waiting.
                if (AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.IsWaiting(false))
                {
                    AcSingleton<AcUIManager>.Instance.p_lobbyGlobalUI.p_matchingUI.CancelMatch();
                }
            }
        });
    }
}
