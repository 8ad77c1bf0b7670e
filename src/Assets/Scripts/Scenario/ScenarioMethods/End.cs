/*
 * Blocking end command that releases every pooled UI texture when it starts and finishes on its
 * first Update.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class End : ScenarioMethod
    {
        public override string GetID()
        {
            return "end";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }
        public override void Start(JobContext context)
        {
            MonoBehaviourInstance<UITexturePool>.Instance.ReleaseAllTexture();
        }

        public override bool Update(JobContext context)
        {
            return true;
        }
    }
}
