/*
 * Blocking command that shows a dialogue line. It optionally moves the box to x,y and sets a face,
 * then sets name and text, and waits until the UI state is Idle or the enum's zero value. The UI
 * is found and initialised only while the static reference is null.
 */
using UnityEngine;
using ScenarioUI;

namespace Scenario.ScenarioMethods
{
    class Dialogue : ScenarioMethod
    {
        private static DialogueUI dialogueUI;

        public override string GetID()
        {
            return "dialogue";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public Dialogue()
        {
            if (dialogueUI == null)
            {
                dialogueUI = MonoBehaviourInstance<ScenarioManager>.Instance.transform.FindComponent<DialogueUI>("Dialogue");
                dialogueUI.Init();
            }
        }

        public override void Start(JobContext context)
        {
            // Both x and y must be present; one of them alone is ignored.
            if (context.GetValue("x") != null && context.GetValue("y") != null)
                dialogueUI.SetPosition(new Vector2(context.GetValue<float>("x"), context.GetValue<float>("y")));
            if (context.GetValue("face") != null)
                dialogueUI.SetFace(context.GetValue("face"));
            dialogueUI.SetDialogue(context.GetValue("name"), context.GetValue("text"));
        }

        public override bool Update(JobContext context)
        {
            if (dialogueUI.GetState() == DialogueUI.State.Idle || dialogueUI.GetState() == default(DialogueUI.State))
                return true;

            return false;
        }

        public override void Release()
        {
            if (dialogueUI != null)
            {
                dialogueUI.Clear();
                // Clearing the static reference makes the next Dialogue constructor look the UI up
                // and call Init again.
                dialogueUI = null;
            }
        }
    }
}
