// Stand-in for the BlackSurvival game server: the two sockets it serves beside the HTTP API.
namespace GameServer
{
    public enum SocketKind
    {
        Battle,
        Matching
    }
}
