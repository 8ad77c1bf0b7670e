// Stand-in for the BlackSurvival game server: what an account keeps of its collection (the matches it played, its
// perks and presets, friends' requests, the lab's goods).
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        // The matches this player finished, oldest first, as BattleHistory rows (gameMode, battleDtm, rank, isWin,
        // playerKill, monsterKill, playTimeSeconds, characterSkinType, ...) with the characterClass played: the end of a
        // match adds one, the records and the profile are counted from them.
        public List<JObject> battleHistories = new List<JObject>();

        public JObject OwnedCharacter(int characterClass)
        {
            foreach (JToken character in characters)
                if ((int)character["characterClass"] == characterClass)
                    return (JObject)character;
            return null;
        }
    }
}
