// Where a battle or matching socket is, as the HTTP API hands it out: its address, the seat key and the room.
public class IngameServerInfo
{
    public string address;
    public string battleSeatKey;
    public string roomKey;
}
