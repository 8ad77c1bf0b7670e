// Stand-in for the BlackSurvival game server: one player's account as the server keeps it (a guest made at sign-in).
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Account
    {
        public long userNum;
        public string playerId;
        public int authProvider;
        public string sessionKey;
        public string nickname = string.Empty;
        public string watchword = string.Empty;
        public string lastword = string.Empty;
        public long gold;
        public long gem;
        public int activeCharacterNum;
        public int activatedPotentialSkillId = 6001;    // every player starts with the basic potential
        public JArray characters = new JArray();
        public JArray skins = new JArray();
        public List<long> friends = new List<long>();
        public List<long> sentRequests = new List<long>();
        public List<string> hackReports = new List<string>();

        public JObject User()
        {
            var user = new JObject
            {
                ["userNum"] = userNum, ["nickname"] = nickname, ["watchword"] = watchword, ["lastword"] = lastword,
                ["gold"] = gold, ["gem"] = gem, ["bearPoint"] = Asset("BEARPOINT"), ["mileage"] = Asset("MILEAGE"), ["credit"] = Asset("CREDIT"),
                ["experimentMemory"] = Asset("EXPERIMENT_MEMORY"), ["lastFreeBpRouletteDtm"] = lastFreeBpRoulette, ["activeCharacterNum"] = activeCharacterNum,
                ["activatedPotentialSkillId"] = activatedPotentialSkillId, ["league"] = league, ["leaguePoint"] = leaguePoint, ["researcherExp"] = researcherExp,
                ["tournamentPoint"] = Asset("TOURNAMENT_POINT"), ["tournamentTicket"] = InvenGoods("TICKET", "TOURNAMENT")?["amount"] ?? 0,
                ["newPostArrived"] = NewPostArrived()
            };
            user.Merge(settings);
            return user;
        }

        public JObject Identity()
        {
            return new JObject { ["userNum"] = userNum, ["authProvider"] = authProvider };
        }

        public JObject Friend()
        {
            return new JObject { ["friendUserNum"] = userNum, ["nickname"] = nickname };
        }

        public JToken ActiveCharacter()
        {
            foreach (JToken character in characters)
                if ((int)character["characterNum"] == activeCharacterNum)
                {
                    JToken seated = character.DeepClone();
                    seated["userNickname"] = nickname;
                    seated["userNum"] = userNum;
                    seated["league"] = league;
                    return seated;
                }
            return null;
        }

        // A dead character whose revival time has passed is alive again.
        public void Revive()
        {
            long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            foreach (JToken character in characters)
                if ((string)character["characterStatus"] == "DEAD" && ((long?)character["reviveDtm"] ?? 0) <= now)
                {
                    character["characterStatus"] = "NORMAL";
                    character["reviveDtm"] = 0;
                }
        }

        public JObject ChangeCharacter()
        {
            return new JObject { ["character"] = ActiveCharacter(), ["perkIdList"] = new JArray(), ["titleCode"] = 0 };
        }
    }
}
