/*
 * Blocking command that shows up to three options and waits for a pick. Option n fills from textN
 * only when idN is present, and the number of present ids goes to Show. When the UI reports a
 * result, the value of that option's id is used as a switch name and set to "true" for Condition
 * to read.
 */
using UnityEngine;
using ScenarioUI;

namespace Scenario.ScenarioMethods
{
    class Choice : ScenarioMethod
    {
        /// <summary>
        /// Static, so all Choice instances share one UI, found once under the manager's "Choices"
        /// child.
        /// </summary>
        private static ChoiceUI choiceUI;

        public override string GetID()
        {
            return "choice";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public Choice()
        {
            if (choiceUI == null)
                choiceUI = MonoBehaviourInstance<ScenarioManager>.Instance.transform.FindComponent<ChoiceUI>("Choices");
        }

        public override void Start(JobContext context)
        {
            // Slots are filled by fixed index. With id1 and id3 but no id2, slots 0 and 2 get text
            // while Show receives a count of 2.
            int count = 0;
            if (context.IsContainsValue("id1"))
            {
                choiceUI.SetText(context.GetValue("text1"), 0);
                count++;
            }
            if (context.IsContainsValue("id2"))
            {
                choiceUI.SetText(context.GetValue("text2"), 1);
                count++;
            }
            if (context.IsContainsValue("id3"))
            {
                choiceUI.SetText(context.GetValue("text3"), 2);
                count++;
            }
            choiceUI.Show(count);
        }

        public override bool Update(JobContext context)
        {
            // A result of 0 means nothing is picked yet. Example: result 2 reads the value of
            // "id2" and sets the switch with that name to "true".
            if (choiceUI.result != 0)
            {
                MonoBehaviourInstance<ScenarioManager>.Instance.SetSwitch(context.GetValue($"id{choiceUI.result}"), "true");
                return true;
            }
            return false;
        }

        public override void Release()
        {
            // Closes the shared UI, whichever Choice instance is released.
            if (choiceUI != null)
                choiceUI.Close();
        }
    }
}
