/*
 * Blocking command that passes name and text to the conversation UI and waits for the UI to
 * settle. The UI reference is static, so all instances share it. Release closes that shared UI.
 */
using UnityEngine;
using ScenarioUI;

namespace Scenario.ScenarioMethods
{
    class Conversation : ScenarioMethod
    {
        private static ConversationUI conversationUI;

        public override string GetID()
        {
            return "conversation";
        }

        protected override bool IsBlockMethod()
        {
            return true;
        }

        public Conversation()
        {
            if (conversationUI == null)
                conversationUI = MonoBehaviourInstance<ScenarioManager>.Instance.transform.FindComponent<ConversationUI>("Conversation");
        }

        public override void Start(JobContext context)
        {
            conversationUI.SetConversation(context.GetValue("name"), context.GetValue("text"));
        }

        public override bool Update(JobContext context)
        {
            // Either Idle or the state enum's zero value counts as finished.
            if (conversationUI.GetState() == ConversationUI.State.Idle || conversationUI.GetState() == default(ConversationUI.State))
                return true;

            return false;
        }

        public override void Release()
        {
            if (conversationUI != null)
                conversationUI.Close();
        }
    }
}
