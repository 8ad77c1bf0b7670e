/*
 * Non-blocking command that tweens the fog alpha to "a" over "ms" milliseconds and finishes once
 * that time has passed.
 */
using UnityEngine;
using ScenarioUI;

namespace Scenario.ScenarioMethods
{
    class FogAlpha : ScenarioMethod
    {
        private FogUI fogUI;
        private float endTime;

        public override string GetID()
        {
            return "fogAlpha";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public FogAlpha()
        {
            fogUI = MonoBehaviourInstance<ScenarioManager>.Instance.transform.FindComponent<FogUI>("Fog");
        }

        public override void Start(JobContext context)
        {
            float seconds = context.GetValue<float>("ms") * 0.001f;

            fogUI.FogAlpha(context.GetValue<float>("a"), seconds);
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
