/*
 * When the lobby animation ends, runs the static onFinish delegates and turns mouse and touch back
 * on for the first UI camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Lobby_Animation_Manager : MonoBehaviour
{
    public static List<EventDelegate> onFinish = new List<EventDelegate>();

    private bool finishCalled = false;

    public void OnFinishLobbyAnimation()
    {
        EnableInput(true);
        EventDelegate.Execute(onFinish);
        finishCalled = true;
    }

    void Awake()
    {
        StartCoroutine(KeyBlockSafety());
    }

    /// <summary>
    /// Fallback: if OnFinishLobbyAnimation hasn't run within four seconds of Awake, input is turned
    /// back on anyway.
    /// </summary>
    private IEnumerator KeyBlockSafety()
    {
        yield return new WaitForSeconds(4.0f);
        if (UICamera.first != null && finishCalled == false)
        {
            EnableInput(true);
        }
    }

    private void EnableInput(bool enable)
    {
        if (UICamera.first != null)
        {
            UICamera.first.useMouse = enable;
            UICamera.first.useTouch = enable;
        }
    }

}
