/*
 * One character row deserialized from JSON. Localized text is fetched on each property read from
 * keys of the form Character/{characterNum}/{name}. Textures and skills are resolved through
 * GameDB.character, so that table must be loaded before they are read. Ability entry 0 serves both
 * as the fallback for unknown grades and as the base for main weapon familiarities.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 캐릭터 (GameDB character 테이블의 한 행). 이름과 소개 글은 LocalizationDB 의 Character/{번호}/... 키.
/// </summary>
public class CharacterClassData
{
    /// <summary>
    /// The JSON field characterClass fills characterNum, which every key and lookup here uses.
    /// </summary>
    [JsonProperty("characterClass")] public int characterNum;
    public int defaultSkinCode;
    public string Code;
    public string GuideLink;
    public List<CharacterStat> ability = new List<CharacterStat>();
    public List<AcE_WEAPON_TYPE> randomMasteryType = new List<AcE_WEAPON_TYPE>();
    /// <summary>
    /// JsonProperty lets the serializer fill these internal fields, and CharacterDB reads them for
    /// skills and the diary.
    /// </summary>
    [JsonProperty] internal List<int> skillIds = new List<int>();
    [JsonProperty] internal CharacterDiaryData diary;

    public string Name { get { return Text("Name"); } }
    public string FullName { get { return Text("FullName"); } }
    public string Title { get { return Text("Title"); } }
    public string Profile { get { return Text("Profile"); } }
    public string Story { get { return Text("Story"); } }
    /// <summary>
    /// The localized text is split on newlines, one array entry per line.
    /// </summary>
    public string[] Guide_play { get { return LocalizationDB.FindKey(Key("Guide_play")).Split('\n'); } }
    public Texture2D DefaultSkin { get { return GameDB.character.GetSkinTexture(defaultSkinCode); } }
    public Texture2D ProfileTexture { get { return GameDB.character.GetSkinProfileTexture(defaultSkinCode); } }

    private string Key(string name)
    {
        return string.Format("Character/{0}/{1}", characterNum, name);
    }

    private string Text(string name)
    {
        return LocalizationDB.Dynamic(Key(name));
    }

    public CharacterStat GetSelectLevelAbilityData(int grade)
    {
        // A grade outside the list falls back to the shared entry; grade 7 with six entries
        // returns ability[0].
        return grade < ability.Count ? ability[grade] : ability[0];
    }

    /// <summary>주 무기들: 전 등급 공통 능력치에 숙련도가 있는 무기와 그 숙련도.</summary>
    public Dictionary<AcE_WEAPON_TYPE, float> FindMainFamiliarities()
    {
        CharacterStat stat = ability[0];
        Dictionary<AcE_WEAPON_TYPE, float> familiarities = new Dictionary<AcE_WEAPON_TYPE, float>
        {
            { AcE_WEAPON_TYPE.PUNCH, stat.punchFamiliarity }, { AcE_WEAPON_TYPE.BLADE, stat.bladeFamiliarity },
            { AcE_WEAPON_TYPE.STAB, stat.stabFamiliarity }, { AcE_WEAPON_TYPE.BLUNT, stat.bluntFamiliarity },
            { AcE_WEAPON_TYPE.THROW, stat.throwFamiliarity }, { AcE_WEAPON_TYPE.BOW, stat.bowFamiliarity },
            { AcE_WEAPON_TYPE.GUN, stat.gunFamiliarity }
        };
        // Iterates over a copy of the keys because removing entries while enumerating the
        // dictionary's own Keys would throw. Weapons at zero or below are removed.
        foreach (AcE_WEAPON_TYPE weaponType in new List<AcE_WEAPON_TYPE>(familiarities.Keys))
            if (familiarities[weaponType] <= 0f)
                familiarities.Remove(weaponType);
        return familiarities;
    }

    public List<SkillData> FindSkillData()
    {
        return GameDB.character.FindSkillData(characterNum);
    }
}
