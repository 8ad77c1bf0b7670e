using Newtonsoft.Json;

// A message from the game server's socket: the answer to a request (its id, code and result) or a notification
// (id 0, its method and param). json keeps the whole text for the typed reads.
public class WebSocketMessage
{
    public long id;
    public string method;
    public int code;
    public string msg;

    [JsonIgnore]
    public string json;

    [JsonIgnore]
    public bool IsNotification
    {
        get { return id == 0; }
    }
}
