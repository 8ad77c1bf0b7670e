/*
 * A lazily created single instance that keeps a list of scenario infos to run. Callers add entries
 * by object or by id through the game DB, read them back with GetScenarioData, and empty the list
 * with Clear.
 */
using System.Collections.Generic;
using BlackSurvival.Model;

namespace Scenario
{
    /// <summary>
    /// 다음 인게임/스토리 씬에서 실행할 시나리오 목록
    /// </summary>
    public class ScenarioLoader
    {
        private static ScenarioLoader _instance;

        public static ScenarioLoader Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ScenarioLoader();
                return _instance;
            }
        }

        private List<ScenarioInfo> _scenarios = new List<ScenarioInfo>();

        public void AddScenario(ScenarioInfo scenario)
        {
            // A null scenario is logged and dropped. The id overload passes its lookup result
            // straight here, so whatever that lookup returns for an unknown id goes through the
            // same check.
            if (scenario == null)
            {
                AcLogger.LogError("[ScenarioLoader.AddScenario] scenario is null");
                return;
            }
            _scenarios.Add(scenario);
        }

        public void AddScenario(int scenarioId)
        {
            AddScenario(GameDB.scenario.GetScenario(scenarioId));
        }

        public List<ScenarioInfo> GetScenarioData()
        {
            // Returns the field itself, so changes a caller makes to this list change the loader's
            // contents.
            return _scenarios;
        }

        public void Clear()
        {
            _scenarios.Clear();
        }
    }
}
