/*
 * Holds an experience update with the field character and the team player list.
 */
using System.Collections.Generic;

namespace BlackSurvival.Model
{
    public class UpdateTeamExpNoti
    {
        public FieldCharacter fieldCharacter;
        public List<TeamPlayer> teamPlayers;
    }
}
