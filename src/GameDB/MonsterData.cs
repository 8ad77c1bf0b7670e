/*
 * A wild animal row with stats, spawn fields and drop lists. Its text comes from
 * "Monster/{class}/{part}" keys, which fall back to the key itself when no text exists. Textures
 * are loaded from Resources by the class number padded to three digits.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 야생 동물 (GameDB monster 테이블의 한 행). 이름과 설명은 LocalizationDB 의 Monster/{번호}/... 키.
/// </summary>
public class MonsterData
{
    public int monsterClass;
    public MapType mapType;
    public int attack;
    public int defence;
    public int health;
    public List<int> appearFieldTypes = new List<int>();
    public List<int> fixedDropItem = new List<int>();
    public List<SupplyBoxType> supplyBoxTypes = new List<SupplyBoxType>();

    public string monsterPlaceDesc
    {
        get { return Text("Place"); }
    }

    private string Text(string name)
    {
        // For example, class 12 with "Name" reads "Monster/12/Name".
        return LocalizationDB.Dynamic(string.Format("Monster/{0}/{1}", monsterClass, name));
    }

    public string GetName() { return Text("Name"); }
    public string GetDesc() { return Text("Desc"); }
    public string GetWatchword() { return Text("Watchword"); }

    public Texture2D GetFullTexture()
    {
        // The {0:000} format pads to at least three digits: 7 gives "MobFull_007" and 1234 gives
        // "MobFull_1234". The result is null if no such asset exists.
        return Resources.Load<Texture2D>(string.Format("MobFull_{0:000}", monsterClass));
    }

    public Texture2D GetProfileTexture()
    {
        return Resources.Load<Texture2D>(string.Format("MobProfile_{0:000}", monsterClass));
    }

    public Texture2D GetEventStatTexture()
    {
        return Resources.Load<Texture2D>(string.Format("MobEvent_{0:000}", monsterClass));
    }

    /// <summary>전신 텍스처에서 보여 줄 영역: 텍스처 전체.</summary>
    public Rect GetTextureUVRect()
    {
        // The rect covers the full 0 to 1 range on both axes, so the whole texture is shown.
        return new Rect(0f, 0f, 1f, 1f);
    }
}
