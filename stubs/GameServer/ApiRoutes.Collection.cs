// Stand-in for the BlackSurvival game server: the routes of the player's own collection (characters and their
// grades, the lab's perks and presets, friends, records, rankings, the research room's goods).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class ApiRoutes
    {
        private const int ExpPerTicket = 25;

        partial void CollectionRoutes()
        {
            On("GET", @"/characters/(\d+)/record", (p, a, b) => Ok(CharacterRecord(a, int.Parse(p.Groups[1].Value))));
            On("PUT", @"/characters/(\d+)/enhance/(\d+)", (p, a, b) => Enhance(a, int.Parse(p.Groups[1].Value), int.Parse(p.Groups[2].Value)));
            On("PUT", @"/characters/(\d+)/enhance", (p, a, b) => Promote(a, int.Parse(p.Groups[1].Value)));
            On("PUT", @"/characters/(\d+)/grade/(\d+)", (p, a, b) => WithCharacter(a, int.Parse(p.Groups[1].Value), c => c["characterGrade"] = int.Parse(p.Groups[2].Value)));
            On("PUT", @"/characters/(\d+)/recover", (p, a, b) => WithCharacter(a, int.Parse(p.Groups[1].Value), c => c["characterStatus"] = "NORMAL"));
            On("PUT", @"/characters/(\d+)/dead", (p, a, b) =>
            {
                JToken active = a.characters.FirstOrDefault(x => (int)x["characterNum"] == a.activeCharacterNum);
                if (active == null)
                    return Error(ErrorCodes.NO_USER_EXISTS, "no active character");
                active["characterStatus"] = "DEAD";
                active["reviveDtm"] = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeMilliseconds();
                return Ok("dead");
            });
        }

        // Every character of the game as the player has it: those not owned with no purchase and their default skin.
        private JArray AllCharacters(Account account)
        {
            var all = new JArray();
            foreach (JToken row in Table("character"))
            {
                int characterClass = (int)(row["characterClass"] ?? row["characterNum"]);
                JObject character = (JObject)account.OwnedCharacter(characterClass)?.DeepClone() ?? new JObject
                {
                    ["characterNum"] = 0, ["characterClass"] = characterClass, ["characterGrade"] = "NONE", ["enhanceExp"] = 0,
                    ["characterStatus"] = "NORMAL", ["characterPurchaseType"] = "NONE"
                };
                if (character["activeCharacterSkinType"] == null)
                    character["activeCharacterSkinType"] = row["defaultSkinCode"];
                all.Add(character);
            }
            return all;
        }

        private JObject WithCharacter(Account account, int characterClass, Action<JObject> change)
        {
            JObject character = account.OwnedCharacter(characterClass);
            if (character == null)
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "character not owned");
            change(character);
            return Ok(new JObject { ["character"] = character });
        }

        private int MaxExp(JObject character)
        {
            JToken grade = Table("characterGrade").ElementAtOrDefault((int)character["characterGrade"]);
            return grade == null ? 0 : (int)grade["p_maxExp"];
        }

        // Adaptation bought with gold: the server keeps no exp tickets, so each one used is bought at the product's price.
        private JObject Enhance(Account account, int characterClass, int amount)
        {
            JObject character = account.OwnedCharacter(characterClass);
            JToken product = Table("product").FirstOrDefault(x => (string)x["goods"]?["goodsType"] == "INSTANT" && (string)x["goods"]["subType"] == "CHARACTER_EXP_25");
            if (character == null || product == null || amount <= 0)
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not enhanceable");
            long price = (long)product["price"] * amount;
            if (account.gold < price)
                return Error(ErrorCodes.RACK_OF_GOLD, "not enough GOLD");
            account.gold -= price;
            character["enhanceExp"] = Math.Min((int)character["enhanceExp"] + ExpPerTicket * amount, MaxExp(character));
            return Ok(new JObject { ["character"] = character });
        }

        // Promotion: a character whose adaptation is full goes up a grade and starts the next one empty.
        private JObject Promote(Account account, int characterClass)
        {
            JObject character = account.OwnedCharacter(characterClass);
            if (character == null || (int)character["characterGrade"] >= 5 || (int)character["enhanceExp"] < MaxExp(character))
                return Error(ErrorCodes.NOT_PURCHASABLE_GOODS, "not promotable");
            character["characterGrade"] = (int)character["characterGrade"] + 1;
            character["enhanceExp"] = 0;
            return Ok(new JObject { ["character"] = character });
        }

        // The experiment diary of a character: plays, kills, wins, top-three finishes and plays again (the interview),
        // counted from the matches played with it; a record is complete once its count reaches the diary's factor.
        private JObject CharacterRecord(Account account, int characterClass)
        {
            List<JObject> played = account.battleHistories.Where(x => (int?)x["characterClass"] == characterClass).ToList();
            long[] values =
            {
                played.Count, played.Sum(x => (int?)x["playerKill"] ?? 0), played.Count(x => (bool?)x["isWin"] == true),
                played.Count(x => ((int?)x["rank"] ?? 99) <= 3), played.Count
            };
            JToken diaries = Table("character").FirstOrDefault(x => (int)(x["characterClass"] ?? x["characterNum"]) == characterClass)?["diary"]?["characterDiaries"];
            var completed = new JArray();
            for (int i = 0; diaries != null && i < diaries.Count() && i < values.Length; i++)
                if (values[i] >= (long)diaries[i]["factor"])
                    completed.Add(i);
            return new JObject { ["values"] = new JArray(values), ["completedTypes"] = completed };
        }
    }
}
