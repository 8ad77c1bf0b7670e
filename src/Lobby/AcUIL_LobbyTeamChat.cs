/*
 * Team chat panel in the lobby: Init sets up the user slots and the chat, and UpdateData fills the
 * slots with the team room's other members.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class AcUIL_LobbyTeamChat : MonoBehaviour
{
    #region UI Methods
    public void Init()
    {
        AcSingleton<AcUIManager>.Instance.SetUILabel(gameObject, "Label_Title", "LOBBY_CHAT_TEAM_TITLE_01");

        AcUIButton.EventClick(gameObject, "Btn_Close", Close);

        gameObject.FindComponentsInchild(out _lobbyTeamChatUserItemList);
        _lobbyTeamChatUserItemList.ForEach(x => x.Init());

        gameObject.FindComponent("Chat", out _chat);
        _chat.Init();
    }
    #endregion


    #region Methods
    public void UpdateData()
    {
        // The local user is filtered out by userNum, so only teammates take slots.
        List<MatchingUser> roomUserList = AcSingleton<AcNetworkManager>.Instance.p_teamRoomUserList.Where(x => x.userNum != AcSingleton<AcPlayerInfo>.Instance.p_user.userNum).ToList();
        // Slots are filled in order and the rest are cleared with null: four slots and two
        // teammates fill slots 0 and 1 and empty 2 and 3. Teammates beyond the slot count are not
        // shown.
        for(int i = 0; i < _lobbyTeamChatUserItemList.Count; i++)
        {
            if(i < roomUserList.Count)
            {
                _lobbyTeamChatUserItemList[i].SetData(roomUserList[i]);
            }
            else
            {
                _lobbyTeamChatUserItemList[i].SetData(null);
            }
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
	#endregion


    #region Member
    private List<AcUIL_LobbyTeamChat_User_Item> _lobbyTeamChatUserItemList = new List<AcUIL_LobbyTeamChat_User_Item>();
    #endregion


    #region Property
    private AcUIL_Chat_Matching _chat;

    public AcUIL_Chat_Matching p_chat { get { return _chat; } }
    #endregion
}
