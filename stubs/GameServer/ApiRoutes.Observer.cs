// Stand-in for the BlackSurvival game server's HTTP API: the game data the battle socket's observer rooms and AI
// players read (items, mastery ranks).
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        public JArray Rows(string table)
        {
            return Table(table);
        }
    }
}
