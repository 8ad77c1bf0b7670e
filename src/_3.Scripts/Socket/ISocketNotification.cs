/*
 * Contract for a handler: a Notification coroutine and an EndSocketMessage call that takes a
 * socket message.
 */
using System.Collections;

public interface ISocketNotification
{
    IEnumerator Notification();

    void EndSocketMessage(WebSocketMessage webSocketMsg);
}
