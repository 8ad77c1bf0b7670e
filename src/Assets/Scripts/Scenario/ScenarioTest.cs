/*
 * Test component that wraps textXml in a <c> root element, loads it into a new JobQueue and binds
 * it to the scenario manager. It runs from the inspector context menu or when run is set. run is
 * cleared after one test, so each toggle binds exactly one queue.
 */
using UnityEngine;

namespace Scenario
{
    public class ScenarioTest : MonoBehaviour
    {
        public string textXml;
        public bool run = false;

        private void Update()
        {
            if (run)
            {
                test();
                run = false;
            }
        }

        [ContextMenu("Run Test")]
        void test()
        {
            JobQueue jobQueue = new JobQueue();
            jobQueue.LoadString("<c>" + textXml + "</c>");

            MonoBehaviourInstance<ScenarioManager>.Instance.BindQueue(jobQueue);
        }
    }
}
