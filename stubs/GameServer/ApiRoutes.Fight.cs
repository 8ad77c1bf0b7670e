// Stand-in for the BlackSurvival game server: the game data the battle socket's fights and skills read.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        // The row of a game data table whose key has this number (null: none).
        public JToken GameRow(string table, string key, int value)
        {
            return Table(table).FirstOrDefault(x => (int?)x[key] == value);
        }

        public JArray GameTable(string table)
        {
            return Table(table);
        }
    }
}
