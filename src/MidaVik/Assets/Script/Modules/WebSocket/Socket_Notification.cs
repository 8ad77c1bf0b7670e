/*
 * Runs, while the IngameClient on this GameObject is connected, a coroutine loop that drains its
 * pending notifications each time it resumes and turns each message's method name into a
 * capitalized Unity message name. Each message is then either queued with
 * NotificationsQueueMananger or sent straight away through SendMessage to a same-named method on
 * this GameObject. The payload comes from DeserializeParam, which subclasses override, typically
 * using GetNotificationParam. Awake must have cached the client before Notification or
 * EndSocketMessage runs.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System;

public class Socket_Notification : MonoBehaviour, ISocketNotification
{
    protected IngameClient ingameClientComp;

    void Awake()
    {
        ingameClientComp = GetComponent<IngameClient>();
    }

    /// <summary>
    /// Returns null when the JSON cannot be parsed or has no top-level wrapper, so callers must
    /// handle a missing param.
    /// </summary>
    protected T GetNotificationParam<T>(WebSocketMessage webSocketMsg) where T : class
    {
        WebSocketParam<T> webSocketParam = null;
        try
        {
            webSocketParam = JsonConvert.DeserializeObject<WebSocketParam<T>>(webSocketMsg.json);
        }
        catch (System.Exception e)
        {
            AcLogger.LogException(e);
            return default(T);
        }
        return webSocketParam != null ? webSocketParam.param : default;
    }

    public IEnumerator Notification()
    {
        if (ingameClientComp.State == IngameClientStates.Connected)
        {
            // Unity's overloaded null check on this ends the loop once the component is destroyed.
            while (
                this != null
                && ingameClientComp != null
                && !ingameClientComp.State.IsClosed()
                )
            {
                WebSocketMessage webSocketMsg;
                while (ingameClientComp != null && ingameClientComp.TryGetNextNotification(out webSocketMsg))
                {

                    string message = webSocketMsg.method;
                    // Example: "chatReceived" becomes "ChatReceived", matching a handler method
                    // name.
                    message = char.ToUpper(message[0]) + message.Substring(1);
                    AcSingleton<AcNetworkManager>.Instance.DelNotiMessage();
                    try
                    {
                        // "Que" routes the message through the shared queue instead of dispatching
                        // it now.
                        if (ingameClientComp.GetExecuteType(message).Equals("Que") == true)
                        {
                            NotificationsQueueMananger.Model noti = new NotificationsQueueMananger.Model(gameObject, message, DeserializeParam(webSocketMsg));
                            SingletonMonoBehaviour<NotificationsQueueMananger>.Instance.EnqueueNoti(noti);
                        }
                        else
                        {
                            // With DontRequireReceiver, a message that no component handles is
                            // dropped silently.
                            SendMessage(message, DeserializeParam(webSocketMsg), SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    catch (System.Exception err)
                    {
                        // A failing message is logged and the loop moves on to the next one.
                        AcLogger.Debug(err.ToString());
                    }
                }
                yield return null;
            }
        }
        else
        {
            AcLogger.Log("[Notification] Invalid statement :" + ingameClientComp.State);
        }
        yield break;
    }

    public void EndSocketMessage(WebSocketMessage webSocketMsg)
    {
        string message = webSocketMsg.method;

        // One-character names are sent unchanged.
        if (message.Length > 1)
            message = char.ToUpper(message[0]) + message.Substring(1);

        SendMessage(message, DeserializeParam(webSocketMsg), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Returns null here, so handlers get no argument unless a subclass overrides this.
    /// </summary>
    protected virtual object DeserializeParam(WebSocketMessage webSocketMsg)
    {
        return null;
    }
}
