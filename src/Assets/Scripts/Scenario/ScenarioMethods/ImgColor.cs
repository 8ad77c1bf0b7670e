/*
 * Non-blocking command that tweens the pooled texture named by "id" to an RGB colour over "ms"
 * milliseconds and finishes once that time has passed.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class ImgColor : ScenarioMethod
    {
        float endTime;

        public override string GetID()
        {
            return "imgColor";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public override void Start(JobContext context)
        {
            UITexture uITexture = MonoBehaviourInstance<UITexturePool>.inst.GetTexture(context.GetValue("id"));
            var seconds = context.GetValue<float>("ms") * 0.001f;

            // Channels are 0–255 integers scaled to 0–1; for example, 51 gives 0.2.
            float r = context.GetValue<int>("r") / 255f;
            float g = context.GetValue<int>("g") / 255f;
            float b = context.GetValue<int>("b") / 255f;

            Color color = new Color(r, g, b);
            EffectControl.Play_Color(uITexture.gameObject, seconds, color);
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
