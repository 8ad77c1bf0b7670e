/*
 * Requests for characters and skins. Plain builders return an HttpRequest for the caller to send.
 * The Request methods send theirs through RequestDelegate and handle errors in one shared way:
 * they log the error message and never call the callback. On success most of them first write the
 * result into shared state, then call the callback, so the callback already sees the update. All
 * characters go to the player info, all skins to the product manager, and an enhanced character
 * replaces its entry in the player info. Character records are passed straight through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackSurvival.Model;
using Neptune.Http;

public static class CharacterApi
{
    public static HttpRequest characters()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/characters"));
    }

    public static HttpRequest skins()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/characters/skins"));
    }

    public static HttpRequest activeCharacter()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/characters/active"));
    }

    public static HttpRequest deadCharacter(long userNum)
    {
        // Marks the given user's character as dead.
        return HttpRequestFactory.Put(ApiConstants.Url("/characters/{0}/dead", userNum));
    }

    public static HttpRequest Recover(int characterClass)
    {
        return HttpRequestFactory.Put(ApiConstants.Url("/characters/{0}/recover", characterClass));
    }

    public static HttpRequest CharacterEdit(int characterGrade, int characterClass)
    {
        // The path takes the class first and then the grade, the reverse of the parameter order.
        return HttpRequestFactory.Put(ApiConstants.Url("/characters/{0}/grade/{1}", characterClass, characterGrade));
    }

    public static HttpRequest characterBanList()
    {
        return HttpRequestFactory.Get(ApiConstants.Url("/characters/ban"));
    }

    public static void RequestAllCharacterList(Action<CharactersResult> resCallback)
    {
        RequestDelegate.request<CharactersResult>(characters(), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // Replaces the player's whole character list before the callback runs.
            AcSingleton<AcPlayerInfo>.Instance.p_characters = res.characters;
            resCallback(res);
        });
    }

    public static void RequestAllCharacterSkinList(Action<SkinsResult> resCallback)
    {
        RequestDelegate.request<SkinsResult>(skins(), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // Stores the full skin list in the product manager before the callback runs.
            AcSingleton<AcProductManager>.Instance.SetAllSkinList(res.skins);
            resCallback(res);
        });
    }

    public static void RequestCharacterEnhance(int characterClass, Action<EnhanceResult> resCallback)
    {
        // Enhances without a count in the path, while the next method adds a purchase amount. Both
        // share RequestEnhance.
        RequestEnhance(HttpRequestFactory.Put(ApiConstants.Url("/characters/{0}/enhance", characterClass)), resCallback);
    }

    public static void RequestCharacterEnhancePurchaseAmount(int characterClass, int amount, Action<EnhanceResult> resCallback)
    {
        RequestEnhance(HttpRequestFactory.Put(ApiConstants.Url("/characters/{0}/enhance/{1}", characterClass, amount)), resCallback);
    }

    private static void RequestEnhance(HttpRequest req, Action<EnhanceResult> resCallback)
    {
        RequestDelegate.request<EnhanceResult>(req, (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // Updates just the enhanced character in the player info before the callback runs.
            AcSingleton<AcPlayerInfo>.Instance.ChangeCharacterData(res.character);
            resCallback(res);
        });
    }

    public static void RequestCharacterRecord(int characterClass, Action<CharacterRecord> resCallback)
    {
        RequestDelegate.request<CharacterRecord>(HttpRequestFactory.Get(ApiConstants.Url("/characters/{0}/record", characterClass)), (err, res) =>
        {
            if (err != null)
            {
                AcLogger.LogError(err.message);
                return;
            }
            // Only forwards the record; no shared state is changed.
            resCallback(res);
        });
    }

    public class CharactersResult
    {
        public List<Character> characters;
    }

    public class SkinsResult
    {
        public List<CharacterSkin> skins;
        /// <summary>
        /// The tournament start time sent along with the skin list.
        /// </summary>
        public DateTime tournamentStartDtm;
    }

    public class ActiveCharacterResult
    {
        public Character activeCharacter;
        public DateTime tournamentStartDtm;
    }

    public class CharacterEditResult
    {
        public Character character;
    }

    public class RecoverResult
    {
        public Character character;
    }

    /// <summary>
    /// Banned play modes and banned character classes.
    /// </summary>
    public class BanListResult
    {
        public List<PlayMode> banModes;
        public List<int> banCharacters;

        public string GetModeBanDesc()
        {
            // Localized mode names joined with ", ". An empty list gives an empty string.
            return string.Join(", ", banModes.Select(x => LocalizationDB.Dynamic(x.ToString())));
        }

        public string GetCharacterBanDesc(int characterClass)
        {
            // The character's name when its class is banned, otherwise an empty string.
            return banCharacters.Contains(characterClass) ? GameDB.character.Find(characterClass).Name : string.Empty;
        }
    }

    /// <summary>
    /// Result of an enhance: the updated character plus the goods and assets that came with it.
    /// </summary>
    public class EnhanceResult
    {
        public Character character;
        public InvenGoods invenGoods;
        public UserAsset userAsset;
    }
}
