/*
 * Shows an introduction UI and holds the scenario until that UI finishes. A single prefab instance
 * and its IntroduceUI are kept in static fields, shared by every Introduce object. The first
 * constructor loads the prefab, parents it under the ScenarioManager and adds it to the manager's
 * managed list. Start passes "type" and "target" to the UI, Update returns the UI's Finished flag,
 * and Release destroys the prefab.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods.Tutorial
{
    class Introduce : ScenarioMethod
    {
        static GameObject prefab;
        static IntroduceUI introduceUI;
        public override string GetID()
        {
            return "introduce";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public Introduce()
        {
            // Once the destroyed prefab compares as null, a later constructor builds a fresh
            // instance.
            if ( prefab == null)
            {
                prefab = UnityEngine.Object.Instantiate(AcSingleton<AcResourceManager>.Instance.LoadPrefab("Introduce"));
                prefab.transform.parent = MonoBehaviourInstance<ScenarioManager>.Instance.transform;
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localPosition = new Vector3(0, 0, 0);
                prefab.name = "Introduce";
                introduceUI = prefab.GetComponent<IntroduceUI>();
                AcLogger.Debug("{0}", introduceUI);
                MonoBehaviourInstance<ScenarioManager>.inst.managed.Add(prefab);
            }
        }

        public override void Start(JobContext context)
        {
            introduceUI.ShowType(context.GetValue("type"), context.GetValue("target"));
        }

        public override bool Update(JobContext context)
        {

            // Returns false until the UI reports Finished.
            return introduceUI.Finished;
        }

        public override void Release()
        {
            if(prefab != null)
                Object.Destroy(prefab);
        }
    }
}
