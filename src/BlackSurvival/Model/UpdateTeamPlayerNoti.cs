/*
 * Holds the full list of team players in one update.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    public class UpdateTeamPlayerNoti
    {
        public List<TeamPlayer> teamPlayers;
    }
}
