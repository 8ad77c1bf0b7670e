/*
 * Static holders for every data table, all replaced together by Load from a JSON object that maps
 * table names to row arrays. The fields stay null until the first Load. Rows turns an absent table
 * name into an empty list, so a missing table gives an empty lookup rather than a null field.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// 게임 데이터 테이블들. GameDBLoader 가 서버에서 받은 테이블(이름 -> 행 목록)로 채운다.
/// </summary>
public static class GameDB
{
    public static CharacterDB character;
    public static ItemDB item;
    public static SkillDB skill;
    public static ProductDB product;
    public static LeagueDB league;
    public static FieldTypeDB fieldType;
    public static MonsterDB monster;
    public static PerkDB perk;
    public static ResearcherLevelDB researcherLevel;
    public static BattleDB battle;
    public static QuestDB quest;
    public static AglaiaPassDB aglaiaPass;
    public static ScenarioDB scenario;
    public static RadarChartDB radarChart;
    public static bool isSpeedMode;

    public static void Load(JObject tables)
    {
        skill = new SkillDB(Rows<SkillData>(tables, "skill"));
        item = new ItemDB(Rows<ItemData>(tables, "item"));
        character = new CharacterDB(Rows<CharacterClassData>(tables, "character"), Rows<CharacterSkinData>(tables, "characterSkin"), Rows<CharacterGradeData>(tables, "characterGrade"));
        // ProductDB receives the whole object and picks out its own tables.
        product = new ProductDB(tables);
        league = new LeagueDB(Rows<LeagueData>(tables, "league"));
        fieldType = new FieldTypeDB(Rows<FieldTypeData>(tables, "fieldType"), Rows<FieldRestrictionData>(tables, "fieldRestriction"));
        monster = new MonsterDB(Rows<MonsterData>(tables, "monster"));
        perk = new PerkDB(Rows<PerkData>(tables, "perk"));
        researcherLevel = new ResearcherLevelDB(Rows<ResearcherLevelData>(tables, "researcherLevel"));
        // Battle rows stay raw JObjects because BattleDB reads weaponType, minFamiliarity and
        // stance from each row alongside the typed conversion.
        battle = new BattleDB(Rows<JObject>(tables, "masteryRank"), Rows<JObject>(tables, "stance"));
        quest = new QuestDB(Rows<QuestData>(tables, "quest"));
        aglaiaPass = new AglaiaPassDB(Rows<AglaiaPassData>(tables, "aglaiaPass"));
        scenario = new ScenarioDB(Rows<BlackSurvival.Model.ScenarioInfo>(tables, "scenario"));
        radarChart = new RadarChartDB(Rows<RadarChartData>(tables, "radarChart"));
    }

    /// <summary>테이블 이름의 행들, 없으면 빈 목록.</summary>
    public static List<T> Rows<T>(JObject tables, string name)
    {
        JToken rows = tables[name];
        return rows == null ? new List<T>() : rows.ToObject<List<T>>();
    }
}
