/*
 * Finds scenario info by id, where ids are stored as strings.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// GameDB.scenario: 시나리오들 (번호로 찾는다).
/// </summary>
public class ScenarioDB
{
    private readonly List<ScenarioInfo> _scenarios;

    public ScenarioDB(List<ScenarioInfo> scenarios)
    {
        _scenarios = scenarios;
    }

    public ScenarioInfo GetScenario(string id)
    {
        return _scenarios.Find(x => x.id == id);
    }

    public ScenarioInfo GetScenario(int id)
    {
        // The match is an exact string comparison, so 7 finds only id "7", not "07".
        return GetScenario(id.ToString());
    }
}
