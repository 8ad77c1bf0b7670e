/*
 * A speech box with a name, a portrait and typewriter text, advanced by clicks through a state
 * machine, with an optional callback when it closes. Init must run first, because it looks up the
 * child components and sets state to Disable. SetDialogue localizes and shows a line and enters
 * Typing. Update moves to TypeFinished when the reveal ends, and OnClick either skips the reveal
 * or moves to Idle, after which Update fades the panel out, returns to Disable and invokes the
 * callback. Clear puts the box into Died, where SetDialogue is ignored until Close or Init resets
 * the state.
 */
using UnityEngine;

namespace ScenarioUI
{
    public class DialogueUI : MonoBehaviour {
        private UIPanel dialoguePanel;
        private UILabel nameLable;
        private UISprite faceSprite;
        private UITexture faceTexture;
        private UILabel textLabel;

        private TypewriterEffect typewriter;

        private static readonly float FadeOutInterval = 0.1f;
        private float fadeOutTime;

        private System.Action _endCall;
        /// <summary>
        /// Time of the last accepted click. Its default value lets the first click through.
        /// </summary>
        private System.DateTime _delayTime;

        public enum State {
            Disable,
            Typing,
            TypeFinished,
            Idle,
            Died
        }

        public State state;

        public void Init() {
            dialoguePanel = GetComponent<UIPanel>();
            nameLable = AcGameObject.FindComponent<UILabel>(transform, "Label_Name");
            faceSprite = AcGameObject.FindComponent<UISprite>(transform, "Spr_CharProfile");
            faceTexture = AcGameObject.FindComponent<UITexture>(transform, "Tex_CharProfile");
            textLabel = AcGameObject.FindComponent<UILabel>(transform, "Scroll View/Label_Text");

            typewriter = textLabel.GetComponent<TypewriterEffect>();
            typewriter.enabled = false;

            dialoguePanel.alpha = 0;

            state = State.Disable;
        }

        private void Update() {
            switch (state) {
                case State.Typing:

                    if (!typewriter.isActive) {
                        state = State.TypeFinished;
                    }
                    break;

                case State.TypeFinished:
                    typewriter.enabled = false;
                    break;

                case State.Idle:
                    if (fadeOutTime < Time.time) {
                        EffectControl.Play_Alpha(dialoguePanel.gameObject, 0.3f, 0, UITweener.Style.Once);
                        state = State.Disable;

                        // The callback runs once, because the state leaves Idle in the same step.
                        if (null != _endCall)
                            _endCall();
                    }
                    break;

                default:
                    break;
            }
        }

        public void OnClick() {
            // Clicks less than one second after the last accepted click are dropped, and a dropped
            // click does not restart the wait.
            if ((System.DateTime.Now - _delayTime).TotalSeconds < 1d)
                return;

            _delayTime = System.DateTime.Now;

            switch (state) {
                case State.Typing:
                    typewriter.Finish();
                    state = State.TypeFinished;
                    break;

                case State.TypeFinished:
                    state = State.Idle;
                    fadeOutTime = Time.time + DialogueUI.FadeOutInterval;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// callback replaces any earlier one, even when it is null, so only the most recent line's
        /// callback fires.
        /// </summary>
        public void SetDialogue(string name, string text, System.Action callback = null) {
            if (state == State.Died)
                return;

            _endCall = callback;
            typewriter.enabled = false;
            nameLable.text = LocalizationDB.Dynamic(name);
            textLabel.text = LocalizationDB.Dynamic(text);

            if (nameLable.text.Trim() != "") {
                nameLable.gameObject.SetActive(true);
                EffectControl.Play_Alpha(nameLable.gameObject, 0.3f, 1f, UITweener.Style.Once);
            }
            else
                nameLable.gameObject.SetActive(false);

            typewriter.enabled = true;
            typewriter.ResetToBeginning();
            EffectControl.Play_Alpha(dialoguePanel.gameObject, DialogueUI.FadeOutInterval, 1, UITweener.Style.Once);
            state = State.Typing;
        }

        /// <summary>
        /// name is split on '_'. "CharProfile_..." shows the sprite with the full name, while
        /// "Resource_..." loads the texture "Resource_" plus only the second token, so Resource_A_B
        /// loads Resource_A. Whichever portrait is chosen, the other is hidden by alpha.
        /// </summary>
        public void SetFace(string name) {
            string[] token = name.Split('_');

            switch (token[0]) {
                case "CharProfile":
                    faceSprite.spriteName = name;
                    faceTexture.alpha = 0;
                    faceSprite.alpha = 1;
                    break;

                case "Resource":
                    AcLogger.Log("Character/Resource_"+token[1]);
                    faceTexture.mainTexture = AcSingleton<AcResourceManager>.Instance.LoadTexture("Resource_" + token[1], true);
                    faceTexture.alpha = 1;
                    faceSprite.alpha = 0;
                    break;

                default:
                    AcLogger.LogError("[DialogueUI] 유효하지 않은 face 이름입니다.");
                    break;
            }
        }

        public void SetPosition(Vector2 position) {
            transform.localPosition = position;
            // The collider offset is set to the negative of the new local position, so when the
            // object is unscaled its click area stays centred on the parent's origin.
            GetComponent<BoxCollider2D>().offset = new Vector2(-transform.localPosition.x, -transform.localPosition.y);
        }

        /// <summary>
        /// Unlike Close, this fades over FadeOutInterval, hides both portraits and stops the
        /// typewriter.
        /// </summary>
        public void Clear() {
            EffectControl.Play_Alpha(dialoguePanel.gameObject, DialogueUI.FadeOutInterval, 0, UITweener.Style.Once);
            faceTexture.alpha = 0;
            faceSprite.alpha = 0;
            typewriter.enabled = false;
            nameLable.text = "";
            textLabel.text = "";
            state = State.Died;
        }

        public void Close() {
            EffectControl.Play_Alpha(dialoguePanel.gameObject, 0f, 0f, UITweener.Style.Once);
            state = State.Disable;
        }

        public State GetState() {
            return state;
        }
    }
}
