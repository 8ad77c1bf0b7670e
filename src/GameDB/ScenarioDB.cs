using System.Collections.Generic;
using BlackSurvival.Model;

/// <summary>
/// GameDB.scenario: 시나리오 스크립트들 (번호는 테이블의 순서).
/// </summary>
public class ScenarioDB
{
    private readonly List<ScenarioInfo> _scenarios;

    public ScenarioDB(List<ScenarioInfo> scenarios)
    {
        _scenarios = scenarios;
    }

    public ScenarioInfo GetScenario(int id)
    {
        return id < _scenarios.Count ? _scenarios[id] : null;
    }
}
