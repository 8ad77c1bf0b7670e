/*
 * Non-blocking fade-in command. Type "eye" runs the eye fade-out over the duration and sets the
 * plain fade to 0 instantly. Any other type, including "nomal", fades the plain fade to 0 over the
 * duration and resets the eye effect instantly. The job finishes once the duration has passed.
 */
using UnityEngine;
using ScenarioUI;

namespace Scenario.ScenarioMethods
{
    class FadeIn : ScenarioMethod
    {
        private FadeUI fadeUI;
        private float endTime;

        public override string GetID()
        {
            return "fadeIn";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public FadeIn()
        {
            fadeUI = MonoBehaviourInstance<ScenarioManager>.Instance.transform.FindComponent<FadeUI>("Fade");
        }

        public override void Start(JobContext context)
        {
            // ms becomes seconds; for example, 500 gives 0.5.
            float seconds = context.GetValue<float>("ms") * 0.001f;
            switch (context.GetValue("type"))
            {
                case "eye":
                    fadeUI.EyeFadeOut(seconds);
                    fadeUI.Fade(0, 0);
                    break;
                case "nomal":
                default:
                    fadeUI.Fade(0, seconds);
                    fadeUI.EyeFadeOut(0);
                    break;
            }
            // An ms of 0 makes the job finish on its first Update.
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
