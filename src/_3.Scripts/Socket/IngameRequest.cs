/*
 * Tracks one socket request as an enumerator that keeps running until the request settles. The
 * constructor records the request, the type its result should have and the start time. State is
 * derived from whichever of Response and Exception has been set from outside: a response with code
 * 200 is Done, any other response is Failed, an exception is Failed, and neither is Waiting. Each
 * MoveNext call turns a wait of more than ten seconds into a TimeoutException, which ends the
 * enumeration. Result<T> then reads the "result" field from the response's JSON text.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;

// A request sent on a socket: a coroutine that lasts until its answer comes, it fails or it times out.
public class IngameRequest : IEnumerator
{
    public enum States
    {
        Waiting,
        Done,
        Failed
    }

    /// <summary>
    /// Measured from RequestTime, which the constructor sets and callers may move.
    /// </summary>
    private const double TIMEOUT_SECONDS = 10;

    public WebSocketRequest Request { get; private set; }
    public Type ResultType { get; private set; }
    public DateTime RequestTime { get; set; }
    public WebSocketMessage Response { get; set; }
    public Exception Exception { get; set; }

    public IngameRequest(WebSocketRequest request, Type resultType)
    {
        Request = request;
        ResultType = resultType;
        RequestTime = DateTime.UtcNow;
    }

    public long RequestId
    {
        get { return Request.id; }
    }

    public TimeSpan Elasped
    {
        get { return DateTime.UtcNow - RequestTime; }
    }

    public States State
    {
        get
        {
            // A response wins over an exception, so a late answer after a timeout still decides
            // the state.
            if (Response != null)
                return Response.code == 200 ? States.Done : States.Failed;
            return Exception != null ? States.Failed : States.Waiting;
        }
    }

    /// <summary>
    /// Gives -1 while no response has come.
    /// </summary>
    public int getCode()
    {
        return Response != null ? Response.code : -1;
    }

    /// <summary>
    /// Needs Response to be set. A missing "result" or {"result":null} gives null rather than
    /// throwing.
    /// </summary>
    public T Result<T>() where T : class
    {
        JToken result = JObject.Parse(Response.json)["result"];
        return result == null || result.Type == JTokenType.Null ? null : result.ToObject<T>();
    }

    public bool MoveNext()
    {
        // The timeout is only recorded while Waiting. For example, sent at 0 s and polled at 10.5
        // s, it sets the exception, State turns Failed and this returns false.
        if (State == States.Waiting && Elasped.TotalSeconds > TIMEOUT_SECONDS)
            Exception = new TimeoutException(Request.method);
        return State == States.Waiting;
    }

    public object Current
    {
        get { return null; }
    }

    public void Reset()
    {
    }
}
