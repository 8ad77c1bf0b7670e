using System.Collections.Generic;
using BlackSurvival.Model;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 캐릭터 (GameDB character 테이블의 한 행). 이름과 소개 글은 LocalizationDB 의 Character/{번호}/... 키.
/// </summary>
public class CharacterClassData
{
    public int characterNum;
    public int defaultSkinCode;
    public string Code;
    public string GuideLink;
    public List<CharacterStat> ability = new List<CharacterStat>();
    public List<AcE_WEAPON_TYPE> randomMasteryType = new List<AcE_WEAPON_TYPE>();
    [JsonProperty] internal List<int> skillIds = new List<int>();
    [JsonProperty] internal CharacterDiaryData diary;

    public string Name { get { return Text("Name"); } }
    public string FullName { get { return Text("FullName"); } }
    public string Title { get { return Text("Title"); } }
    public string Profile { get { return Text("Profile"); } }
    public string Story { get { return Text("Story"); } }
    public string[] Guide_play { get { return LocalizationDB.FindKey(Key("Guide_play")).Split('\n'); } }
    public Texture2D DefaultSkin { get { return GameDB.character.GetSkinTexture(defaultSkinCode); } }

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
        return grade < ability.Count ? ability[grade] : ability[0];
    }

    public List<SkillData> FindSkillData()
    {
        return GameDB.character.FindSkillData(characterNum);
    }
}
