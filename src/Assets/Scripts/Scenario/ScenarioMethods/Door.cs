/*
 * Non-blocking door command. It optionally relabels the door with localised text, then plays the
 * door animation named by "type" with the "ms" value, and finishes on the first Update without
 * waiting for the animation.
 */
using UnityEngine;
using ScenarioUI;

namespace Scenario.ScenarioMethods
{
    class Door : ScenarioMethod
    {
        private float endTime;
        private DoorAnimationManager doorAnimation;

        public override string GetID()
        {
            return "door";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public Door()
        {
            // Each instance looks up its own door manager under the parent's "Ingame_Door", while
            // the label change goes through the static DoorAnimationManager.inst set in
            // ScenarioManager.Awake.
            doorAnimation = MonoBehaviourInstance<ScenarioManager>.Instance.transform.parent.FindComponent<DoorAnimationManager>("Ingame_Door");
        }

        public override void Start(JobContext context)
        {
            string text = context.GetValue<string>("text");
            if (!string.IsNullOrEmpty(text))
                DoorAnimationManager.inst.ChangeLabel(LocalizationDB.Dynamic(text));

            doorAnimation.PlayAnimation(context.GetValue("type"), context.GetValue<float>("ms"));

        }

        public override bool Update(JobContext context)
        {
            return true;
        }
    }
}
