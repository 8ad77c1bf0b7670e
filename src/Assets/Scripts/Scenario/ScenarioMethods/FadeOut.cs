/*
 * Non-blocking fade-out command. Type "eye" runs the eye fade-in over the duration, and any other
 * type fades the plain fade to 1. When the time is up, Update sets both effects to their end
 * values with zero duration, whichever type ran.
 */
using UnityEngine;
using ScenarioUI;

namespace Scenario.ScenarioMethods
{
    class FadeOut : ScenarioMethod
    {
        private FadeUI fadeUI;
        private float endTime;

        public override string GetID()
        {
            return "fadeOut";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public FadeOut()
        {
            fadeUI = MonoBehaviourInstance<ScenarioManager>.Instance.transform.FindComponent<FadeUI>("Fade");
        }

        public override void Start(JobContext context)
        {
            // ms becomes seconds; for example, 1500 gives 1.5.
            float seconds = context.GetValue<float>("ms") * 0.001f;
            switch (context.GetValue("type"))
            {
                case "eye":
                    fadeUI.EyeFadeIn(seconds);
                    break;
                case "nomal":
                default:
                    fadeUI.Fade(1, seconds);
                    break;
            }
            endTime = Time.time + seconds;
        }

        public override bool Update(JobContext context)
        {
            if (endTime <= Time.time)
            {
                // Both effects are forced, so the result no longer depends on which one was
                // animated.
                fadeUI.Fade(1, 0);
                fadeUI.EyeFadeIn(0);
                return true;
            }
            return false;
        }
    }
}
