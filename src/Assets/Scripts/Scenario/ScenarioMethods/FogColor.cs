/*
 * Non-blocking command that tweens the fog to an RGB colour over "ms" milliseconds and finishes
 * once that time has passed.
 */
using UnityEngine;
using ScenarioUI;
namespace Scenario.ScenarioMethods
{
    class FogColor : ScenarioMethod
    {
        private FogUI fogUI;
        private float endTime;

        public override string GetID()
        {
            return "fogColor";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public FogColor()
        {
            fogUI = MonoBehaviourInstance<ScenarioManager>.Instance.transform.FindComponent<FogUI>("Fog");
        }

        public override void Start(JobContext context)
        {
            float seconds = context.GetValue<float>("ms") * 0.001f;
            // Channels are given as 0–255 integers and scaled to 0–1; for example, 255 gives 1.0
            // and 128 gives about 0.502. The three-argument Color sets alpha to 1.
            float r = context.GetValue<int>("r") / 255f;
            float g = context.GetValue<int>("g") / 255f;
            float b = context.GetValue<int>("b") / 255f;

            fogUI.FogColor(new Color(r, g, b), seconds);
            endTime = Time.time + seconds;
        }

        public override bool Update(JobContext context)
        {
            if (endTime <= Time.time)
                return true;
            return false;
        }
    }
}
