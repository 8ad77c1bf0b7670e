/*
 * Non-blocking command that sets the pooled texture's depth at once and tweens its local position
 * with DOTween to a named target's position offset by x and y. It finishes once the duration has
 * passed.
 */
using DG.Tweening;
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class ImgMove : ScenarioMethod
    {
        float endTime;

        public override string GetID()
        {
            return "imgMove";
        }

        protected override bool IsBlockMethod()
        {
            return false;
        }

        public override void Start(JobContext context)
        {
            UITexture uITexture = MonoBehaviourInstance<UITexturePool>.inst.GetTexture(context.GetValue("id"));

            uITexture.depth = context.GetValue<int>("z");
            var seconds = context.GetValue<float>("ms") * 0.001f;
            var target = (Vector3)MonoBehaviourInstance<ScenarioManager>.Instance.GetTargetPosition(context.GetValue("target"), true);
            // As in Img, x is added and y subtracted. For example, target (0, 0) with x=30 and
            // y=40 moves to (30, -40), with z at 0.
            uITexture.transform.DOLocalMove(new Vector3(target.x + context.GetValue<float>("x"), target.y - context.GetValue<float>("y")), seconds);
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
