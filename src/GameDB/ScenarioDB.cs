using System.Collections.Generic;

/// <summary>
/// GameDB.scenario: 시나리오 스크립트들 (번호는 테이블의 순서).
/// </summary>
public class ScenarioDB
{
    private readonly List<string> _scenarios;

    public ScenarioDB(List<string> scenarios)
    {
        _scenarios = scenarios;
    }

    public string GetScenario(int id)
    {
        return id < _scenarios.Count ? _scenarios[id] : string.Empty;
    }
}
