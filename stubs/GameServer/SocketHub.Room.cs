using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    // The waiting room before the battle: a player picks the character, skin, potential and perks it enters with.
    public partial class SocketHub
    {
        partial void RoomHandlers()
        {
            OnBattle("changeEnterCharacter", (s, p) =>
            {
                if (s.Match == null || s.Match.Started || s.Player == null)
                    return Refuse(UNSUPPORTED, "no waiting room to change the character in");
                MatchPlayer player = s.Player;
                int characterClass = (int?)p["characterClass"] ?? player.CharacterClass;
                if (characterClass != player.CharacterClass)
                {
                    JToken row = _server.Api.CharacterRow(characterClass);
                    player.SkillIds = row?["skillIds"]?.Values<int>().ToList() ?? new List<int>();
                    player.MasteryTypes = row?["randomMasteryType"]?.Values<string>().ToList() ?? new List<string>();
                }
                player.Character["characterClass"] = characterClass;
                player.Character["activeCharacterSkinType"] = p["skinType"] ?? player.Character["activeCharacterSkinType"];
                player.Character["characterGrade"] = p["grade"] ?? player.Character["characterGrade"];
                player.PotentialSkillId = (int?)p["potentialSkillId"] ?? player.PotentialSkillId;
                player.PerkIds = new[] { p["perkMain"], p["perkFirst"], p["perkSecond"] }.Select(x => (int?)x ?? 0).Where(x => x != 0).ToList();
                return Reply(new JObject { ["character"] = Listed(player) });
            });
            // The host of a private team room puts its players in the red (1) and blue (2) teams; the room sees the change.
            OnBattle("changeTeam", (s, p) =>
            {
                if (s.Match == null || s.Match.Started || !(s.Player?.Host ?? false) || !s.Match.IsTeamMode)
                    return Refuse(UNSUPPORTED, "no team room of the player's to change the teams of");
                JToken formation = p["teamFormationInfo"];
                foreach (MatchPlayer player in s.Match.Players)
                {
                    if (formation?["redUserNum"]?.Values<long>().Contains(player.UserNum) ?? false)
                        player.TeamNumber = 1;
                    else if (formation?["blueUserNum"]?.Values<long>().Contains(player.UserNum) ?? false)
                        player.TeamNumber = 2;
                }
                var changed = new JObject { ["characters"] = new JArray(s.Match.Players.Select(Listed)) };
                foreach (SocketSession member in Room(s.Match))
                    Tell(member, s, "changeTeamUser", changed);
                return Reply(new JObject());
            });
            // In a team mode, a laptop's hack that has run its time shuts the system down on the hacker's enemy teams.
            OnBattle("killEnemy", (s, p) =>
            {
                if (s.Player?.Hacking == null || s.Player.Dead || !s.Match.IsTeamMode || DateTime.Now - s.Player.Hacking < HACK_TIME)
                    return Refuse(UNSUPPORTED, "no hack done");
                if (s.Match.HackedBy != null)
                    return Refuse(ALREADY_HACKED, "already hacked");
                s.Player.Hacking = null;
                s.Match.HackedBy = s.Player.Nickname;
                ShutDown(s);
                return Reply(new JObject { ["me"] = Me(s) });
            });
        }
    }
}
