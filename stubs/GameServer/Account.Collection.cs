// Stand-in for the BlackSurvival game server: what an account keeps of its collection (the matches it played, its
// perks and presets, friends' requests, the lab's goods).
using System;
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

        // The lab's perk presets (PerkPreset rows: pnm, unm, pnn, cat, fst, snd, act) and navigation preset groups.
        public JArray perkPresets;
        public JArray navPresetGroups;

        // The player's labs (LabGoods rows: labNum, labType, bgSubType, labComponentList): the lobby's own and the avatar labs.
        public JArray labs;

        // When the player last signed in, since when each friend is one, when each friend request it sent was sent, and the
        // invitations to a waiting room it received (RequestInformation rows of GAME_INVITE).
        public DateTime lastLogin;
        public Dictionary<long, DateTime> friendSince = new Dictionary<long, DateTime>();
        public Dictionary<long, DateTime> requestedAt = new Dictionary<long, DateTime>();
        public JArray invites = new JArray();
    }
}
