namespace BlackSurvival.Model
{
    // 실행할 시나리오: 스크립트(data, JobQueue 의 XML)와 달성 목표
    public class ScenarioInfo
    {
        public string id;
        public string goal;
        public string desc;
        public string data;
        public bool cleared;

        public void SetClear()
        {
            cleared = true;
        }
    }
}
