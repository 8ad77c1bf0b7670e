/*
 * One area row, identified by code. Its name and backgrounds are resolved on each read.
 * Backgrounds load from Resources as "Field_" plus MapCode, with "_Night" appended for the night
 * variant, and a missing asset comes back null.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using UnityEngine;

/// <summary>
/// 지역 (GameDB fieldType 테이블의 한 행).
/// </summary>
public class FieldTypeData
{
    public int code;
    public MapType mapType;
    public string MapCode;
    public bool EnableFishing;
    public float SkillPanelPositionX;
    public float SkillPanelPositionY;
    public List<int> nearField = new List<int>();
    /// <summary>이 지역에 놓인 아이템: 아이템 코드 -> 개수.</summary>
    public Dictionary<int, int> fixedItems = new Dictionary<int, int>();

    public bool IsPowCamp
    {
        // Compares code with the numeric value of FieldType.POWCAMP.
        get { return code == (int)FieldType.POWCAMP; }
    }

    public string Name
    {
        get { return LocalizationDB.FieldName(code); }
    }

    public Texture2D Background
    {
        get { return Resources.Load<Texture2D>("Field_" + MapCode); }
    }

    public Texture2D NightBackground
    {
        get { return Resources.Load<Texture2D>("Field_" + MapCode + "_Night"); }
    }
}
