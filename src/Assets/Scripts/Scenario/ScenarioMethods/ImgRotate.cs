/*
 * Non-blocking command that tweens the pooled texture's local z rotation to minus "r" degrees with
 * DOTween and finishes once the duration has passed.
 */
using DG.Tweening;
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class ImgRotate : ScenarioMethod
    {
        float endTime;

        public override string GetID()
        {
            return "imgRotate";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public override void Start(JobContext context)
        {
            UITexture uITexture = MonoBehaviourInstance<UITexturePool>.inst.GetTexture(context.GetValue("id"));
            int angle = context.GetValue<int>("r");
            var seconds = context.GetValue<float>("ms") * 0.001f;

            // The angle is an absolute target, not an offset. For example, r=90 targets z=-90, and
            // RotateMode.Fast takes the shortest way there.
            uITexture.transform.DOLocalRotate(new Vector3(0f, 0f, -angle), seconds,  RotateMode.Fast);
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
