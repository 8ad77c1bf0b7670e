/*
 * Drives a speech box whose text is revealed by a TypewriterEffect and advanced through a small
 * state machine. SetConversation fills the name and text, fades the panel in and enters Typing.
 * Update moves to TypeFinished once the typewriter stops, and OnClick either skips the reveal or,
 * once it has finished, enters Idle. In Idle, Update blanks the box each frame and, after
 * FadeOutInterval, fades the panel out and returns to Disable. Close does the same teardown at
 * once.
 */
using UnityEngine;

namespace ScenarioUI
{
    public class ConversationUI : MonoBehaviour {
        private UIPanel conversationPanel;
        private UILabel nameLable;
        private UISprite nameSprite;
        private UILabel textLabel;
        private UISprite nextArrow;

        private TypewriterEffect typewriter;

        /// <summary>
        /// Seconds used both for the fade-in in SetConversation and for the wait between the
        /// closing click and the fade-out.
        /// </summary>
        private static readonly float FadeOutInterval = 0.1f;
        private float fadeOutTime;

        public enum State {
            Disable,
            Typing,
            TypeFinished,
            Idle
        }

        public State state;

        private void Awake()
        {
            conversationPanel = GetComponent<UIPanel>();
            nameLable = AcGameObject.FindComponent<UILabel>(transform, "Label_Name");
            nameSprite = AcGameObject.FindComponent<UISprite>(transform, "Spr_NameLine");
            textLabel = AcGameObject.FindComponent<UILabel>(transform, "Scroll View/Label_Text");
            nextArrow = AcGameObject.FindComponent<UISprite>(transform, "Spr_Arrow");
            // The arrow appears only once typing has finished.
            nextArrow.gameObject.SetActive(false);

            typewriter = textLabel.GetComponent<TypewriterEffect>();

            // The panel starts invisible, and SetConversation fades it in.
            conversationPanel.alpha = 0;
        }

        private void Update() {
            switch (state) {
                case State.Typing:
                    if (nextArrow.gameObject.activeSelf) {
                        nextArrow.gameObject.SetActive(false);
                    }

                    if (!typewriter.isActive) {
                        state = State.TypeFinished;
                    }
                    break;

                // The activeSelf check makes the arrow and typewriter changes run once per entry
                // into this state rather than every frame.
                case State.TypeFinished:
                    if (!nextArrow.gameObject.activeSelf) {
                        nextArrow.gameObject.SetActive(true);
                        typewriter.enabled = false;
                    }
                    break;

                case State.Idle:
                    nameLable.text = "";
                    nameSprite.alpha = 0;
                    textLabel.text = "";
                    nextArrow.gameObject.SetActive(false);

                    // For example, a click at Time.time 10.0 sets fadeOutTime to 10.1, so the fade
                    // starts on the first frame after 10.1 seconds.
                    if (fadeOutTime < Time.time) {
                        EffectControl.Play_Alpha(conversationPanel.gameObject, 0.3f, 0, UITweener.Style.Once);
                        state = State.Disable;
                    }
                    break;

                default:
                    break;
            }
        }

        public void Close() {
            nameLable.text = "";
            nameSprite.alpha = 0;
            textLabel.text = "";
            nextArrow.gameObject.SetActive(false);
            EffectControl.Play_Alpha(conversationPanel.gameObject, 0.3f, 0, UITweener.Style.Once);
            state = State.Disable;
        }

        /// <summary>
        /// Clicks in Disable or Idle do nothing, so one click skips the typing and a second click
        /// closes the box.
        /// </summary>
        public void OnClick() {
            switch (state) {
                case State.Typing:
                    typewriter.Finish();
                    state = State.TypeFinished;
                    break;

                case State.TypeFinished:
                    state = State.Idle;
                    fadeOutTime = Time.time + ConversationUI.FadeOutInterval;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Unlike DialogueUI, the name and text are shown as given, without localization. A blank
        /// or whitespace-only name hides the name label and its line sprite; otherwise both fade in
        /// over 0.3 seconds.
        /// </summary>
        public void SetConversation(string name, string text) {
            nameLable.text = name;
            textLabel.text = text;
            if (nameLable.text.Trim() != "") {
                nameLable.gameObject.SetActive(true);
                nameSprite.gameObject.SetActive(true);
                EffectControl.Play_Alpha(nameLable.gameObject, 0.3f, 1f, UITweener.Style.Once);
                EffectControl.Play_Alpha(nameSprite.gameObject, 0.3f, 1f, UITweener.Style.Once);
            }
            else {
                nameLable.gameObject.SetActive(false);
                nameSprite.gameObject.SetActive(false);
            }

            // Re-enabling and resetting the typewriter restarts the reveal from the first
            // character, since TypeFinished disabled it.
            typewriter.enabled = true;
            typewriter.ResetToBeginning();
            EffectControl.Play_Alpha(conversationPanel.gameObject, ConversationUI.FadeOutInterval, 1, UITweener.Style.Once);
            state = State.Typing;
        }

        public State GetState() {
            return state;
        }
    }
}
