/*
 * Builds lookups from raw JSON rows. Mastery rank rows go into a list in table order, each tagged
 * with its weapon type and minimum familiarity. Stance rows go into a dictionary keyed by stance
 * number, where a later duplicate replaces an earlier one. The elements are value tuples, so a
 * failed Find or FindLast gives the default tuple, whose data is null, instead of throwing.
 */
using System.Collections.Generic;
using BlackSurvival.Model;
using Newtonsoft.Json.Linq;

/// <summary>
/// GameDB.battle: 무기 숙련 등급과 태세.
/// </summary>
public class BattleDB
{
    private readonly List<(AcE_WEAPON_TYPE weaponType, float minFamiliarity, CharacterMasteryRankData data)> _masteryRanks = new List<(AcE_WEAPON_TYPE, float, CharacterMasteryRankData)>();
    private readonly Dictionary<int, CharacterStanceData> _stances = new Dictionary<int, CharacterStanceData>();

    /// <summary>masteryRank 행: 무기 종류(weaponType), 필요 숙련도(minFamiliarity) 와 등급 데이터. stance 행: 태세(stance) 와 그 데이터.</summary>
    public BattleDB(List<JObject> masteryRanks, List<JObject> stances)
    {
        foreach (JObject row in masteryRanks)
            _masteryRanks.Add((row["weaponType"].ToObject<AcE_WEAPON_TYPE>(), (float)row["minFamiliarity"], row.ToObject<CharacterMasteryRankData>()));
        foreach (JObject row in stances)
            _stances[(int)row["stance"]] = row.ToObject<CharacterStanceData>();
    }

    public CharacterMasteryRankData GetMasteryRankData(int masteryId)
    {
        return _masteryRanks.Find(x => x.data.masteryId == masteryId).data;
    }

    /// <summary>그 무기의 숙련도가 닿은 가장 높은 등급.</summary>
    public CharacterMasteryRankData GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE weaponType, float familiarity)
    {
        // FindLast depends on each weapon's rows rising in minFamiliarity. With ranks at 0, 100
        // and 200, a familiarity of 150 picks the 100 row.
        return _masteryRanks.FindLast(x => x.weaponType == weaponType && x.minFamiliarity <= familiarity).data;
    }

    public CharacterMasteryRankData GetMasteryRankDataByWeaponType(AcE_WEAPON_TYPE weaponType, VeteranGrade grade)
    {
        return _masteryRanks.Find(x => x.weaponType == weaponType && x.data.grade == grade).data;
    }

    public CharacterStanceData GetStanceData(int stance)
    {
        CharacterStanceData data;
        return _stances.TryGetValue(stance, out data) ? data : null;
    }
}
