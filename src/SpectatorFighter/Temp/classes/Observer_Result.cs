/*
 * Runs the spectator result panel and the way back to the lobby. Show marks the panel static,
 * re-arms the leave guard, resets the back-key state and opens the player results. The back key
 * asks for confirmation, and only OK reaches OnClickLeft. OnClickLeft shows loading and starts
 * GoToLobby, which waits half a second before it leaves the room or changes scene, then destroys
 * the Spectator.
 */
using BlackSurvival.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Observer_Result : Ingame_Panel<Observer_Result>
{
    private bool isClickedGoToLobby;
    public void Show()
    {
        AddOption(Options.Static);
        isClickedGoToLobby = false;
        AcSingleton<AcPlayerInfo>.Instance.BackKeyStatusInScence = BackKeyStatus.NONE;
        Ingame_Result_Players.inst.open();
    }

    public void OnClickBackKey()
    {
        AcSingleton<AcUIManager>.Instance.p_messageBox.ShowMessage(LocalizationDB.Dynamic("로비로 이동하시겠습니까?"), LocalizationDB.Dynamic("종료"), AcE_MESSAGE_BOX_TYPE.OK_CANCEL, (Callback_MESSAGE_BOX)delegate (AcE_MESSAGE_BOX_CONFIRM_TYPE type)
        {
            if (type == AcE_MESSAGE_BOX_CONFIRM_TYPE.OK){
                OnClickLeft();
            }
        });
    }

    public void OnClickLeft()
    {
        // isClickedGoToLobby lets only the first click start leaving. Show resets it.
        if (isClickedGoToLobby)
            return;

        isClickedGoToLobby = true;

        if (MonoBehaviourInstance<SpectatorUIManager>.inst != null)
            MonoBehaviourInstance<SpectatorUIManager>.inst.OpenLoading();

        StartCoroutine(GoToLobby());
    }

    private IEnumerator GoToLobby()
    {
        yield return new WaitForSeconds(0.5f);

        // Without a socket instance, the code switches straight to the start scene.
        if (Ingame_Socket.Instance != null)
            Ingame_Socket.Instance.LeftRoom(false);
        else
            AcSingleton<AcGameManager>.Instance.ChangeScene(AcE_GAMESCENE_TYPE.StartScene);

        if (Spectator.inst != null)
            Spectator.inst.Destroy();

    }

    public void OnClickChatBtn()
    {

    }
}
