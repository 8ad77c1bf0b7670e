/*
 * Non-blocking command that fades the pooled texture named by "id" to alpha "a" over "ms"
 * milliseconds and finishes once that time has passed.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class ImgAlpha : ScenarioMethod
    {
        float endTime;

        public override string GetID()
        {
            return "imgAlpha";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public override void Start(JobContext context)
        {
            var uITexture = MonoBehaviourInstance<UITexturePool>.inst.GetTexture(context.GetValue("id"));
            var seconds = context.GetValue<float>("ms") * 0.001f;
            EffectControl.Play_Alpha(uITexture.gameObject, seconds, context.GetValue<float>("a"));
            endTime = Time.time + seconds;
        }

        public override bool Update(JobContext context)
        {
            if (endTime <= Time.time)
            {
                return true;
            }
            return false;
        }
    }
}
