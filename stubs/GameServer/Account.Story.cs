// Stand-in for the BlackSurvival game server: what an account holds of the scenarios (single play and tutorials).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public List<int> clearedScenarios = new List<int>();
        public List<int> startedScenarios = new List<int>();
    }
}
