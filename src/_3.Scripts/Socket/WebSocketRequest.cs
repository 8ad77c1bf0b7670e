using System.Collections.Generic;

// A request on the game server's socket: its method, id and the named parameters given as name, value pairs.
public class WebSocketRequest
{
    public long id;
    public string method;
    public int timeout;
    public Dictionary<string, object> param = new Dictionary<string, object>();

    public WebSocketRequest(string method, long id, int timeout, params object[] nameValues)
    {
        this.method = method;
        this.id = id;
        this.timeout = timeout;
        for (int i = 0; i + 1 < nameValues.Length; i += 2)
            param[(string)nameValues[i]] = nameValues[i + 1];
    }
}
