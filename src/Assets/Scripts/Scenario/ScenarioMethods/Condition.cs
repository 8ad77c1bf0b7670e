/*
 * Blocking branch command. If the switch named by "switch" holds "true", the job's own node
 * becomes a new queue bound to the manager, and this job keeps its queue waiting until that
 * sub-queue is drained. Otherwise it finishes on its first Update.
 */
using UnityEngine;

namespace Scenario.ScenarioMethods
{
    class Condition : ScenarioMethod
    {
        /// <summary>
        /// The sub-queue; it stays null when the switch was not "true".
        /// </summary>
        private JobQueue queue;

        public override string GetID()
        {
            return "condition";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public override void Start(JobContext context)
        {
            string key = context.GetValue("switch");
            string value = MonoBehaviourInstance<ScenarioManager>.Instance.GetSwitch(key);
            if (value == "true")
            {
                queue = new JobQueue(context.GetJobNode());
                MonoBehaviourInstance<ScenarioManager>.Instance.BindQueue(queue);
            }
        }

        public override bool Update(JobContext context)
        {
            if (queue == null)
                return true;

            // Done only when the sub-queue has neither pending nor active jobs.
            if (queue.Count == 0 && queue.ActiveCount == 0)
                return true;

            return false;
        }
    }
}
